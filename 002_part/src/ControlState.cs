/*
 * Serializable enum of seven touch-control states; values follow declaration order, so inserting
 * or reordering members changes the numbers Unity stores.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
};
