using System;
using UnityEngine;

/// <summary>
/// The jumping settings and state of a PlatformerController. Holding the button after take-off
/// carries the jump up to extraHeight above the start.
/// </summary>
[Serializable]
public class PlatformerControllerJumping
{
	public bool enabled = true;
	public float height = 1f;
	public float extraHeight = 4.1f;
	/// <summary>Seconds between two jumps.</summary>
	public float repeatTime = 0.05f;
	/// <summary>Seconds a press before landing still counts as a jump.</summary>
	public float timeout = 0.15f;

	[NonSerialized]
	public bool jumping;
	[NonSerialized]
	public bool reachedApex;
	[NonSerialized]
	public float lastButtonTime = -10f;
	[NonSerialized]
	public float lastTime = -1f;
	[NonSerialized]
	public float lastStartHeight = 10000f;
}
