using System;
using UnityEngine;

/// <summary>
/// The walking settings and state of a PlatformerController: speeds, gravity, and what the
/// controller works out each frame. The defaults let a controller with no Inspector values walk.
/// </summary>
[Serializable]
public class PlatformerControllerMovement
{
	public float walkSpeed = 3f;
	public float inAirControlAcceleration = 1f;
	public float gravity = 60f;
	public float maxFallSpeed = 20f;
	public float speedSmoothing = 5f;
	public float rotationSmoothing = 10f;

	[NonSerialized]
	public Vector3 direction = Vector3.zero;
	[NonSerialized]
	public float verticalSpeed;
	[NonSerialized]
	public float speed;
	[NonSerialized]
	public bool isMoving;
	[NonSerialized]
	public CollisionFlags collisionFlags;
	[NonSerialized]
	public Vector3 velocity;
	[NonSerialized]
	public Vector3 inAirVelocity = Vector3.zero;
	[NonSerialized]
	public float hangTime;
}
