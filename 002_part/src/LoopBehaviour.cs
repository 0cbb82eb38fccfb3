/*
 * Internal serializable enum of four loop modes, numbered 0 to 3 by order.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
enum LoopBehaviour
{
	Loop,
	PingPong,
	OnceAndHold,
	OnceAndChange
};
