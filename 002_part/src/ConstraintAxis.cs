/*
 * Serializable enum of three axes, with X, Y and Z fixed at 0, 1 and 2.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
public enum ConstraintAxis
{
	X = 0,
	Y = 1,
	Z = 2
};
