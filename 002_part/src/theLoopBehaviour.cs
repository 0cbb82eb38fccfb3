/*
 * The same four loop modes as LoopBehaviour, as a separate internal enum numbered 0 to 3.
 */
using System;
using System.Timers;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;
using Random = UnityEngine.Random;
[System.Serializable]
enum theLoopBehaviour
{
	Loop,
	PingPong,
	OnceAndHold,
	OnceAndChange
};
