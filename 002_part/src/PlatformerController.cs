/*
 * Drives a 2D platformer character on a CharacterController. Each Update reads input, smooths
 * walking speed, applies gravity and buffered jumps, carries the character along a platform it
 * landed on, moves it, and swaps textures on two quads for walk, idle, jump, climb and hammer
 * frames. Much state is mirrored through static fields so other scripts can read or set it:
 * Director flags decide whether input counts, pickupMop sets STATIChammerMode, and ladder contact
 * comes in through static flags. OnDeath and OnTimeOut spend lives, grant timed invincibility, end
 * hammer mode and reposition the character.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
[AddComponentMenu("2D Platformer/Platformer Controller")]
[Serializable]
public class PlatformerController : MonoBehaviour
{
	/// <summary>
	/// Update recomputes this every frame from the Director flags and the screwdriver, so a value
	/// set through SetControllable lasts only until the next frame.
	/// </summary>
	public bool canControl = true;
	/// <summary>
	/// Index 0 is where the spawn routines park the character first; index 1 is where Spawn places
	/// it after the Invoke delay.
	/// </summary>
	public Transform[] spawnPoint;
	public GameObject extraCollider;
	public Transform deadDoctor;
	public Transform sonicScrewdriver;
	public bool usingSonicScrewdriver;
	public static bool STATICusingSonicScrewdriver;
	public bool spotted;
	public static bool STATICspotted;
	public static float STATICspeed;
	public static bool STATIConLadder;
	public static bool STATIConLadderBottom;
	public static bool STATIConLadderTop;
	public bool onLadder;
	public bool onLadderBottom;
	public bool onLadderTop;
	public bool climbingLadder;
	public float ladderClimbSpeed = 3f;
	/// <summary>
	/// X coordinate that LadderMovement eases the character toward while climbing.
	/// </summary>
	public static float STATICladderPosX;
	public bool isGrounded;
	public static bool STATICisGrounded;
	/// <summary>
	/// Frames by index: 0–3 walking (0 also idle), 3 climbing start, 4–5 climbing, 6–9 hammer
	/// walking, 10–13 hammer idle, 14 jump, 15 hammer jump, 16 screwdriver. The array needs at
	/// least 17 entries.
	/// </summary>
	public Texture[] charTexture = new Texture[0];
	public Transform[] charQuad;
	/// <summary>
	/// Counts down 3, 2, 1, 0 and then wraps to 3, one step every 0.1 s, and offsets the walking
	/// and idle texture indices.
	/// </summary>
	public int animFrame = 1;
	public int animFrame_Climbing = 1;
	public float animTimer = 1f;
	public int lives = 3;
	public Transform[] lifeIcon;
	public bool invincible;
	public static bool STATICinvincible;
	public float invincibleDurationTimer;
	/// <summary>
	/// Inspector value of invincibleDurationTimer captured in Awake and restored each time
	/// invincibility is granted.
	/// </summary>
	private float INITinvincibleDurationTimer;
	public float invincibleFlash;
	public bool hammerMode;
	public static bool STATIChammerMode;
	public float hammerModeDurationTimer = 5f;
	private float INIThammerModeDurationTimer;
	public float hammerModeFlash;
	public Transform[] hammerCollider;
	/// <summary>
	/// Static so the remaining lives outlive this instance; Awake copies it into lives and Update
	/// writes it back each frame.
	/// </summary>
	public static int STATIClives = 3;
	public AudioClip[] sounds = new AudioClip[0];
	public PlatformerControllerMovement movement;
	public PlatformerControllerJumping jump;
	private CharacterController controller;
	/// <summary>
	/// Platform touched from above during the last Move. With the world and local points stored
	/// after Move, it lets the next Update shift the character by however far the platform moved.
	/// </summary>
	private Transform activePlatform;
	private Vector3 activeLocalPlatformPoint;
	private Vector3 activeGlobalPlatformPoint;
	private Vector3 lastPlatformVelocity;
	/// <summary>
	/// Set by UpdateEffects; wereEmittersOn keeps the previous frame's value.
	/// </summary>
	private bool areEmittersOn;
	public bool wereEmittersOn;
	public Vector3 lastPosition;

	public virtual void Awake()
	{
		movement.direction = transform.TransformDirection(Vector3.forward);
		controller = (CharacterController)GetComponent(typeof(CharacterController));
		charQuad[0].renderer.material.mainTexture = charTexture[0];
		INITinvincibleDurationTimer = invincibleDurationTimer;
		INIThammerModeDurationTimer = hammerModeDurationTimer;
		lives = STATIClives;
		hammerCollider[0].gameObject.SetActive(false);
		hammerCollider[1].gameObject.SetActive(false);
		hammerCollider[2].gameObject.SetActive(false);
		StartSpawn();
	}

	/// <summary>
	/// Spawn runs 6 s later and moves the character to spawnPoint[1]. ReSpawn uses 2 s, and
	/// DeadSpawn schedules nothing, leaving the character at spawnPoint[0].
	/// </summary>
	public virtual void StartSpawn()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint[0].position;
		Invoke("Spawn", 6f);
	}

	public virtual void DeadSpawn()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint[0].position;
	}

	public virtual void ReSpawn()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint[0].position;
		Invoke("Spawn", 2f);
	}

	public virtual void Spawn()
	{
		movement.verticalSpeed = 0;
		movement.speed = 0;
		transform.position = spawnPoint[1].position;
	}

	/// <summary>
	/// Called each Update while hammerMode is set. It counts the timer down at 1 per second with
	/// the three hammer colliders on, then switches hammer mode off, restores the timer and leaves
	/// both quads visible. For example, a 5 s timer ends hammer mode about 5 s after it began.
	/// </summary>
	public virtual void HammerTime()
	{
		if (hammerMode)
		{
			if (!(hammerModeDurationTimer <= 0))
			{
				hammerModeDurationTimer -= 1f * Time.deltaTime;
				hammerCollider[0].gameObject.SetActive(true);
				hammerCollider[1].gameObject.SetActive(true);
				hammerCollider[2].gameObject.SetActive(true);
			}
			else
			{
				hammerMode = false;
				STATIChammerMode = false;
				hammerModeFlash = 0;
				hammerModeDurationTimer = INIThammerModeDurationTimer;
				hammerCollider[0].gameObject.SetActive(false);
				hammerCollider[1].gameObject.SetActive(false);
				hammerCollider[2].gameObject.SetActive(false);
				charQuad[0].renderer.enabled = true;
				charQuad[1].renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// invincibleFlash runs down from 2 at 8 per second and restarts at 2, with the quads shown
	/// above 1 and hidden at or below it, so the sprite blinks every 0.25 s. The duration timer
	/// falls at only 0.5 per second, so a stored value of 3 lasts about 6 s; at zero both quads are
	/// left visible.
	/// </summary>
	public virtual void Invincibility()
	{
		if (invincible)
		{
			if (!(invincibleFlash <= 0))
			{
				invincibleFlash -= 8f * Time.deltaTime;
			}
			else
			{
				invincibleFlash = 2f;
			}
			if (!(invincibleFlash <= 1f))
			{
				charQuad[0].renderer.enabled = true;
				charQuad[1].renderer.enabled = true;
			}
			else
			{
				charQuad[0].renderer.enabled = false;
				charQuad[1].renderer.enabled = false;
			}
			if (!(invincibleDurationTimer <= 0))
			{
				invincibleDurationTimer -= 0.5f * Time.deltaTime;
			}
			else
			{
				invincible = false;
				invincibleFlash = 0;
				invincibleDurationTimer = 0;
				charQuad[0].renderer.enabled = true;
				charQuad[1].renderer.enabled = true;
			}
		}
	}

	/// <summary>
	/// Icon i is shown only while lives &gt; i. With 2 lives, icons 0 and 1 show and the rest hide.
	/// </summary>
	public virtual void ManageLifeIcons()
	{
		int i = 0;
		while (i < lifeIcon.Length)
		{
			if (lives > i)
			{
				lifeIcon[i].renderer.enabled = true;
			}
			else
			{
				lifeIcon[i].renderer.enabled = false;
			}
			i += 1;
		}
	}

	/// <summary>
	/// Ignored while invincible. Unlike OnDeath, it moves the character to spawnPoint[0] before
	/// checking lives and schedules no Spawn.
	/// </summary>
	public virtual void OnTimeOut()
	{
		if (!invincible)
		{
			Director.STATICtimeRanOut = true;
			DeadSpawn();
			// A life is spent only while one remains. At 0 the doctor is flagged dead and no
			// invincibility follows, so with 3 lives the fourth loss ends play.
			if (lives > 0)
			{
				lives--;
			}
			else
			{
				Director.STATICdoctorIsDead = true;
				return;
			}
			invincible = true;
			invincibleDurationTimer = INITinvincibleDurationTimer;
			invincibleFlash = 2f;
			killHammerMode();
		}
	}

	/// <summary>
	/// Also reached from pickupMop through SendMessage before a new hammer mode starts.
	/// </summary>
	public virtual void killHammerMode()
	{
		hammerMode = false;
		STATIChammerMode = false;
		hammerModeFlash = 0;
		hammerModeDurationTimer = INIThammerModeDurationTimer;
		hammerCollider[0].gameObject.SetActive(false);
		hammerCollider[1].gameObject.SetActive(false);
		hammerCollider[2].gameObject.SetActive(false);
		// pickupMop plays its clip at z 88, so destroying the AudioSource components found at that
		// depth silences the hammer sound when hammer mode ends.
		AudioSource[] audioSources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		int i = 0;
		int length = audioSources.Length;
		while (i < length)
		{
			if (audioSources[i].transform.position.z == 88)
			{
				UnityEngine.Object.Destroy(audioSources[i]);
			}
			i++;
		}
	}

	/// <summary>
	/// Leaves a deadDoctor copy where the character was. With a life to spend, it grants
	/// invincibility and calls ReSpawn, which returns the character to spawnPoint[1] after 2 s.
	/// With none left, it parks the character at spawnPoint[0] and flags the Director.
	/// </summary>
	public virtual void OnDeath()
	{
		if (!invincible)
		{
			UnityEngine.Object.Instantiate(deadDoctor, transform.position, transform.rotation);
			if (lives > 0)
			{
				lives--;
			}
			else
			{
				DeadSpawn();
				Director.STATICdoctorIsDead = true;
				return;
			}
			invincible = true;
			invincibleDurationTimer = INITinvincibleDurationTimer;
			invincibleFlash = 2f;
			killHammerMode();
			ReSpawn();
		}
	}

	public virtual void UpdateSmoothedMovementDirection()
	{
		float axis = Input.GetAxisRaw("Horizontal");
		if (!canControl)
		{
			axis = 0;
		}
		// Input under 0.1 in size counts as no movement and keeps the previous direction, so the
		// character keeps facing the same way when idle.
		movement.isMoving = Mathf.Abs(axis) > 0.1f;
		if (movement.isMoving)
		{
			movement.direction = new Vector3(axis, 0, 0);
		}
		if (controller.isGrounded)
		{
			float smoothing = movement.speedSmoothing * Time.deltaTime;
			float targetSpeed = Mathf.Min(Mathf.Abs(axis), 1f);
			targetSpeed *= movement.walkSpeed;
			// Speed eases toward |axis|·walkSpeed by a Lerp factor of speedSmoothing·deltaTime.
			// For example, speed 0, target 6 and factor 0.2 give 1.2 this frame.
			movement.speed = Mathf.Lerp(movement.speed, targetSpeed, smoothing);
			movement.hangTime = 0;
			if (movement.isMoving)
			{
				if (!(animTimer <= 0))
				{
					animTimer -= 1f * Time.deltaTime;
				}
				else
				{
					if (animFrame > 0)
					{
						animFrame--;
					}
					else
					{
						animFrame = 3;
					}
					animTimer = 0.1f;
				}
				if (hammerMode)
				{
					charQuad[0].renderer.material.mainTexture = charTexture[6 + animFrame];
				}
				else
				{
					charQuad[0].renderer.material.mainTexture = charTexture[0 + animFrame];
				}
			}
			else
			{
				if (!(animTimer <= 0))
				{
					animTimer -= 1f * Time.deltaTime;
				}
				else
				{
					if (animFrame > 0)
					{
						animFrame--;
					}
					else
					{
						animFrame = 3;
					}
					animTimer = 0.1f;
				}
				if (hammerMode)
				{
					charQuad[0].renderer.material.mainTexture = charTexture[10 + animFrame];
				}
				else
				{
					charQuad[0].renderer.material.mainTexture = charTexture[0];
				}
			}
		}
		else
		{
			// hangTime accumulates airborne time and is zeroed on any grounded frame.
			movement.hangTime = movement.hangTime + Time.deltaTime;
			if (movement.isMoving)
			{
				// Only the sign of the input is used, so a partial tilt pushes as hard as a full
				// one. inAirVelocity is cleared on landing in Update.
				movement.inAirVelocity = movement.inAirVelocity + new Vector3(Mathf.Sign(axis), 0, 0) * Time.deltaTime * movement.inAirControlAcceleration;
			}
		}
		STATICspeed = movement.speed;
	}

	public virtual void FixedUpdate()
	{
		// Pins z to 0 every physics step so the character stays on the 2D plane.
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}

	/// <summary>
	/// No new jump starts until repeatTime has passed since the last one. A press buffered in
	/// jump.lastButtonTime by Update is taken if the character is grounded within timeout seconds
	/// of it. DidJump, reached through SendMessage on this object, consumes the buffer by setting
	/// it to -10.
	/// </summary>
	public virtual void ApplyJumping()
	{
		if (!(jump.lastTime + jump.repeatTime <= Time.time))
		{
			return;
		}
		if (controller.isGrounded && jump.enabled && !(Time.time >= jump.lastButtonTime + jump.timeout))
		{
			// v = sqrt(2·h·g) is the launch speed that gravity g brings to zero after rising h.
			// For example, h 2 and g 20 give sqrt(80) ≈ 8.94.
			movement.verticalSpeed = CalculateJumpVerticalSpeed(jump.height);
			// Starting the air velocity from the platform's velocity keeps a moving platform's
			// motion through the jump.
			movement.inAirVelocity = lastPlatformVelocity;
			SendMessage("DidJump", SendMessageOptions.DontRequireReceiver);
			AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1f);
		}
		if (jump.jumping)
		{
			if (hammerMode)
			{
				charQuad[0].renderer.material.mainTexture = charTexture[15];
			}
			else
			{
				charQuad[0].renderer.material.mainTexture = charTexture[14];
			}
		}
	}

	public virtual void ApplyGravity()
	{
		bool jumpHeld = Input.GetButton("Jump");
		if (!canControl)
		{
			jumpHeld = false;
		}
		if (jump.jumping && !jump.reachedApex && !(movement.verticalSpeed > 0))
		{
			jump.reachedApex = true;
			SendMessage("DidJumpReachApex", SendMessageOptions.DontRequireReceiver);
		}
		// Gravity is skipped while the jump is rising, the button is held, the character is below
		// lastStartHeight + extraHeight and nothing is above it. This makes a held jump go higher
		// than a tapped one.
		if (!(jump.jumping && movement.verticalSpeed > 0 && jumpHeld && transform.position.y < jump.lastStartHeight + jump.extraHeight && !IsTouchingCeiling()))
		{
			if (controller.isGrounded)
			{
				// On the ground, one frame's worth of downward speed keeps the controller pressed
				// onto the floor so isGrounded stays true.
				movement.verticalSpeed = -movement.gravity * Time.deltaTime;
			}
			else
			{
				movement.verticalSpeed = movement.verticalSpeed - movement.gravity * Time.deltaTime;
			}
			// Falling speed is capped at maxFallSpeed.
			movement.verticalSpeed = Mathf.Max(movement.verticalSpeed, -movement.maxFallSpeed);
		}
	}

	public virtual float CalculateJumpVerticalSpeed(float targetJumpHeight)
	{
		return Mathf.Sqrt(2 * targetJumpHeight * movement.gravity);
	}

	public virtual void DidJump()
	{
		jump.jumping = true;
		jump.reachedApex = false;
		jump.lastTime = Time.time;
		jump.lastStartHeight = transform.position.y;
		jump.lastButtonTime = -10;
	}

	public virtual void UpdateEffects()
	{
		wereEmittersOn = areEmittersOn;
		// Emitters count as on only while jumping and still rising.
		bool emittersOn = jump.jumping;
		if (emittersOn)
		{
			emittersOn = movement.verticalSpeed > 0;
		}
		areEmittersOn = emittersOn;
	}

	/// <summary>
	/// Skipped while jumping, in hammer mode or after the stage ends. Vertical input starts a
	/// climb. Up moves the character at ladderClimbSpeed unless it is at the top without ladder
	/// contact, and down does the same unless it is at the bottom without contact; in those two
	/// cases the push off the end stops the climb instead.
	/// </summary>
	public virtual void LadderMovement()
	{
		if (jump.jumping)
		{
			return;
		}
		if (hammerMode)
		{
			return;
		}
		if (Director.STATICstageHasEnded)
		{
			return;
		}
		float vertical = Input.GetAxisRaw("Vertical");
		float horizontal = Input.GetAxisRaw("Horizontal");
		if (onLadderTop && !onLadder)
		{
			climbingLadder = false;
		}
		if (onLadderBottom && !onLadder)
		{
			climbingLadder = false;
		}
		if (vertical != 0)
		{
			climbingLadder = true;
		}
		if (climbingLadder)
		{
			charQuad[0].renderer.material.mainTexture = charTexture[3];
			if (onLadderTop)
			{
				if (onLadder)
				{
					if (!(vertical <= 0))
					{
						float newY = transform.position.y + ladderClimbSpeed * Time.deltaTime;
						Vector3 position = transform.position;
						position.y = newY;
						transform.position = position;
					}
				}
				else if (!(vertical <= 0))
				{
					climbingLadder = false;
				}
			}
			else if (onLadder || onLadderBottom)
			{
				if (!(vertical <= 0))
				{
					float newY = transform.position.y + ladderClimbSpeed * Time.deltaTime;
					Vector3 position = transform.position;
					position.y = newY;
					transform.position = position;
				}
			}
			if (onLadderBottom)
			{
				if (onLadder)
				{
					if (!(vertical >= 0))
					{
						float newY = transform.position.y - ladderClimbSpeed * Time.deltaTime;
						Vector3 position = transform.position;
						position.y = newY;
						transform.position = position;
					}
				}
				else if (!(vertical >= 0))
				{
					climbingLadder = false;
				}
			}
			else if (onLadder || onLadderTop)
			{
				if (!(vertical >= 0))
				{
					float newY = transform.position.y - ladderClimbSpeed * Time.deltaTime;
					Vector3 position = transform.position;
					position.y = newY;
					transform.position = position;
				}
			}
			charQuad[0].renderer.material.mainTexture = charTexture[4 + animFrame_Climbing];
			if (vertical != 0)
			{
				// X is eased toward STATICladderPosX by 3·deltaTime of the gap each frame. For
				// example, a gap of 0.5 at deltaTime 0.02 closes by 0.03.
				if (!(transform.position.x >= STATICladderPosX))
				{
					float newX = transform.position.x + (STATICladderPosX - transform.position.x) * 3f * Time.deltaTime;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
				}
				if (!(transform.position.x <= STATICladderPosX))
				{
					float newX = transform.position.x - (transform.position.x - STATICladderPosX) * 3f * Time.deltaTime;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
				}
				if (!(animTimer <= 0))
				{
					animTimer -= 1f * Time.deltaTime;
				}
				else
				{
					// The climbing frame toggles between 1 and 0 every 0.2 s, so textures 5 and 4
					// alternate.
					if (animFrame_Climbing > 0)
					{
						animFrame_Climbing--;
					}
					else
					{
						animFrame_Climbing = 1;
					}
					animTimer = 0.2f;
				}
				charQuad[0].renderer.material.mainTexture = charTexture[4 + animFrame_Climbing];
			}
			// At the bottom, horizontal input walks off the ladder at 6 units per second by moving
			// the transform directly.
			if (onLadderBottom)
			{
				if (!(horizontal <= 0))
				{
					float newX = transform.position.x + 6f * Time.deltaTime;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
				}
				if (!(horizontal >= 0))
				{
					float newX = transform.position.x - 6f * Time.deltaTime;
					Vector3 position = transform.position;
					position.x = newX;
					transform.position = position;
				}
			}
		}
		// Touching the ground ends the climb unless vertical input is held.
		if (controller.isGrounded)
		{
			climbingLadder = false;
			if (vertical != 0)
			{
				climbingLadder = true;
			}
		}
	}

	public virtual void Update()
	{
		// Control is recomputed from the Director flags every frame. A stage that has ended, or
		// the sonic screwdriver in use, overrides one that has begun.
		STATICisGrounded = isGrounded;
		usingSonicScrewdriver = STATICusingSonicScrewdriver;
		if (!Director.STATICstageHasBegun)
		{
			canControl = false;
		}
		else
		{
			canControl = true;
		}
		if (Director.STATICstageHasEnded || usingSonicScrewdriver)
		{
			canControl = false;
		}
		if (Input.GetButtonDown("Jump") && canControl)
		{
			jump.lastButtonTime = Time.time;
		}
		UpdateSmoothedMovementDirection();
		// While the screwdriver is in use, UseSonicScrewdriver runs gravity and jumping instead.
		if (!climbingLadder && !usingSonicScrewdriver)
		{
			ApplyGravity();
		}
		if (!climbingLadder && !usingSonicScrewdriver)
		{
			ApplyJumping();
		}
		Vector3 platformPoint;
		Vector3 platformMove;
		// The platform's stored local point is turned back into world space. Its shift since last
		// frame moves the character, and that shift over deltaTime becomes lastPlatformVelocity
		// for jumps.
		if (activePlatform != null)
		{
			platformPoint = activePlatform.TransformPoint(activeLocalPlatformPoint);
			platformMove = platformPoint - activeGlobalPlatformPoint;
			transform.position = transform.position + platformMove;
			lastPlatformVelocity = (platformPoint - activeGlobalPlatformPoint) / Time.deltaTime;
		}
		else
		{
			lastPlatformVelocity = Vector3.zero;
		}
		// Cleared before Move so only a platform hit during this frame's Move, through
		// OnControllerColliderHit, is carried next frame.
		activePlatform = null;
		// Taken after the platform carry, so movement.velocity leaves out the platform's shift.
		lastPosition = transform.position;
		Vector3 motion = default(Vector3);
		// While climbing, motion stays zero because LadderMovement moves the transform itself.
		// Move still runs, so collisionFlags and isGrounded are updated.
		if (!climbingLadder)
		{
			motion = movement.direction * movement.speed + new Vector3(0, movement.verticalSpeed, 0) + movement.inAirVelocity;
			motion *= Time.deltaTime;
		}
		movement.collisionFlags = controller.Move(motion);
		movement.velocity = (transform.position - lastPosition) / Time.deltaTime;
		if (activePlatform != null)
		{
			activeGlobalPlatformPoint = transform.position;
			activeLocalPlatformPoint = activePlatform.InverseTransformPoint(transform.position);
		}
		// direction has only an x part, so the character turns smoothly to face left or right.
		if (!(movement.direction.sqrMagnitude <= 0.01f))
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(movement.direction), Time.deltaTime * movement.rotationSmoothing);
		}
		if (controller.isGrounded)
		{
			movement.inAirVelocity = Vector3.zero;
			if (jump.jumping)
			{
				jump.jumping = false;
				SendMessage("DidLand", SendMessageOptions.DontRequireReceiver);
				Vector3 landingDirection = movement.direction * 0 + movement.inAirVelocity;
				if (!(landingDirection.sqrMagnitude <= 0.01f))
				{
					movement.direction = landingDirection.normalized;
				}
			}
		}
		UpdateEffects();
		spotted = STATICspotted;
		if (invincible)
		{
			Invincibility();
		}
		STATICinvincible = invincible;
		// hammerMode follows the static flag, so a pickup that sets STATIChammerMode turns hammer
		// mode on this frame.
		hammerMode = STATIChammerMode;
		if (hammerMode)
		{
			HammerTime();
		}
		onLadder = STATIConLadder;
		onLadderBottom = STATIConLadderBottom;
		onLadderTop = STATIConLadderTop;
		// Leaving all three ladder zones ends any climb.
		if (onLadder || onLadderBottom || onLadderTop)
		{
			LadderMovement();
		}
		else
		{
			climbingLadder = false;
		}
		// The second quad always shows the first quad's texture.
		charQuad[1].renderer.material.mainTexture = charQuad[0].renderer.material.mainTexture;
		isGrounded = controller.isGrounded;
		STATIClives = lives;
		ManageLifeIcons();
		// Runs last, so its texture and facing override whatever this frame set before.
		if (usingSonicScrewdriver)
		{
			UseSonicScrewdriver();
			canControl = false;
		}
	}

	public virtual void UseSonicScrewdriver()
	{
		sonicScrewdriver.gameObject.SetActive(true);
		charQuad[0].renderer.material.mainTexture = charTexture[16];
		charQuad[1].renderer.material.mainTexture = charQuad[0].renderer.material.mainTexture;
		Vector3 angles = transform.localEulerAngles;
		angles.y = 270f;
		transform.localEulerAngles = angles;
		ApplyGravity();
		ApplyJumping();
	}

	/// <summary>
	/// Called during controller.Move. Hits while moving up are ignored. A platform is taken only
	/// when moving almost straight down (moveDirection.y &lt; -0.9) onto a near-flat top (normal.y
	/// &gt; 0.9).
	/// </summary>
	public virtual void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (!(hit.moveDirection.y <= 0.01f))
		{
			return;
		}
		if (!(hit.moveDirection.y >= -0.9f) && !(hit.normal.y <= 0.9f))
		{
			activePlatform = hit.collider.transform;
		}
	}

	public virtual float GetSpeed()
	{
		return movement.speed;
	}

	public virtual Vector3 GetVelocity()
	{
		return movement.velocity;
	}

	public virtual bool IsMoving()
	{
		return movement.isMoving;
	}

	public virtual bool IsJumping()
	{
		return jump.jumping;
	}

	/// <summary>
	/// Reads flags from the latest Move, which is the previous frame's when ApplyGravity calls it.
	/// </summary>
	public virtual bool IsTouchingCeiling()
	{
		return (movement.collisionFlags & CollisionFlags.Above) != 0;
	}

	public virtual Vector3 GetDirection()
	{
		return movement.direction;
	}

	public virtual float GetHangTime()
	{
		return movement.hangTime;
	}

	/// <summary>
	/// Unity calls this when the component is added or reset in the editor. The Player tag is what
	/// pickupMop and pickupRivet look up.
	/// </summary>
	public virtual void Reset()
	{
		gameObject.tag = "Player";
	}

	public virtual void SetControllable(bool controllable)
	{
		canControl = controllable;
	}
}
