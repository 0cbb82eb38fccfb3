/*
 * Nine animation states numbered 0 to 8 by order, from Idle at 0 to Fall at 8.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
public enum anims
{
	Idle,
	Run,
	Stop,
	Turn,
	Crouch,
	UnCrouch,
	Jump,
	Land,
	Fall
};
