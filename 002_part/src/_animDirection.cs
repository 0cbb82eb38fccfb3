/*
 * Two directions: backwards is 0 and forwards is set to 2, leaving 1 unnamed.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
public enum _animDirection
{
	backwards,
	forwards = 2
};
