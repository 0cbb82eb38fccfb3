/*
 * Runs a falling player character: each frame it reads touch, keyboard or console input and turns
 * it into a steering angle from -5 to 5, and that angle picks the sprite animation, the body
 * rotation and the sideways and downward forces. Update reads input, advances the animation and
 * looks up values for the current angle; FixedUpdate steps the angle on timers, applies the
 * forces, clamps the position and counts distance. Touching a "Rocks" object runs KillMe and
 * stores the branch position and speed in static fields, so Start can respawn the player above
 * that branch when play continues. The static use field and the static position and button fields
 * expose this instance's state to other classes.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PlayerCharacter : MonoBehaviour {
	public GameObject spriteQuadObj;
	
	[System.NonSerialized]
	public static PlayerCharacter use;

	public bool gameHasStarted = false;
	public bool flipControls = false;
	
	[System.NonSerialized]
	public static bool freezeControls;
	
	public bool canControl = true;
	
	// My Controls
	public bool touchControls;
	/// <summary>
	/// hAxis and vAxis are only zeroed here, when canControl is false; steering uses moveX and
	/// moveY instead.
	/// </summary>
	public float hAxis;
	public float vAxis;
	public bool touchButt1 = false;
	public bool touchButt2 = false;
	
	[System.NonSerialized]
	public static bool static_touchButt1;
	
	[System.NonSerialized]
	public static bool static_touchButt2;
	
	public GameObject guiJoyButtA;
	public GameObject guiJoyButtB;
	
	public bool fButt1;
	public bool fButt2;
	public GameObject HUDPlayerMessage;
	public GameObject theMainCamera;
	
	// Controls
	public GameObject fgCamera;
	public float moveForce = 10;
	public float moveYForce = 10;
	public float moveYForceTarget = 10;
	public float fallAccelSpeedup = 8;
	/// <summary>
	/// Indexed by the absolute steering angle 0..5, so this array and ySpeed need at least six
	/// entries. The sign of the angle sets the direction of moveForce.
	/// </summary>
	public int[] xSpeed;
	public int[] ySpeed;
	public float tilt = 20;
	public float rocking;
	
	public GameObject objCamera;
	public GameObject objCamera2;
	public GameObject objCamera3;
	
	public GameObject objCollisionCube;
	/// <summary>
	/// Froggy_Angle_Int is the steering step. FixedUpdate keeps it within -5..5, and Update maps
	/// each step to a rotation, an animation state and a force.
	/// </summary>
	public float Froggy_Angle;
	public int Froggy_Angle_Int;
	/// <summary>
	/// Countdown between steering steps. init_turningDelay keeps the Inspector value, and the
	/// countdown is refilled from it.
	/// </summary>
	public float turningDelay = 1;
	public float init_turningDelay = 1;
	public float iRate = 0.5f;
	/// <summary>
	/// Grows with distance travelled and is capped at speedUp_MAX. It scales the forces and
	/// shortens the turning delay.
	/// </summary>
	public float speedUp;
	public int speedUp_MAX = 30;
	public int speedUpTurning_MAX = 30;
	
	[System.NonSerialized]
	public static float static_previousSpeedUpVal;
	
	public float timeSpeed = 0.2f;
	
	[System.NonSerialized]
	public static float myBoost;
	public float myBoostMAX = 20;
	public int Boosting;
	
	/// <summary>
	/// Boost recorder state: 0 idle, 1 boost seen, 2 timing, 3 stopped, 4 ready to report.
	/// </summary>
	public int myBoostRecord_State;
	public float myBoostRecord_Start;
	public float myBoostRecord_End;
	public float myBoostRecord_Result;
	public int int_myBoostRecord_Result;
	public GameObject obj_showtimer;
	
	[System.NonSerialized]
	public static float mPlayerPosX;
	
	[System.NonSerialized]
	public static float mPlayerPosY;
	
	[System.NonSerialized]
	public static float mPlayerPosZ;
	
	public float distanceTravelled;
	public int distanceClick;
	public int distanceFell;
	
	public int CheckpointCounter;
	public Transform prefabShot;
	public Transform prefabExplosion;
	public Transform prefabToSpawn;
	
	/// <summary>
	/// Assigned in Awake but not read in the shown code.
	/// </summary>
	private float originalX;
	
	public AudioClip[] sounds = new AudioClip[0];
	public AudioClip[] characterSounds = new AudioClip[0];
	
	public float soundFrequency = 1;
	public float swooshSoundDelay = 1;
	float init_swooshSoundDelay = 1;
	public bool canPlaySwooshSound;
	
	/// <summary>
	/// Assigned their initial values only; nothing shown reads them.
	/// </summary>
	int CanPlaySoundA = 1;
	int CanPlaySoundB = 1;
	int CanPlaySoundC = 1;
	int CanChangePlayStatus = 1;
	
	public float timeUntilCanPlayAgain = 4;
	float Init_timeUntilCanPlayAgain;
	
	Transform myTransform;
	
	public bool canDie = true;
	public BoxCollider myCollider;
	public Rigidbody myRigidbody;
	public float myBaseDrag = 10;
	public Rigidbody myRigidbodyTarget;
	
	/// <summary>
	/// Half-width of the play area. FixedUpdate clamps x to the range
	/// -gameAreaWidth..gameAreaWidth.
	/// </summary>
	public float gameAreaWidth = 6.6f;
	
	/// <summary>
	/// Animation states: 0-5 loop frame ranges chosen by steering angle, 6 plays the blink
	/// sequence, 7 plays the death sequence, and 8 (reached after death) matches no branch, so
	/// animation and steering stop.
	/// </summary>
	public int myAnimState = 5;
	public int graphicToShow = 20;

	public float animTimer = 1;
	public float animSpeed = 1;
	public int animFrameStart;
	public int animFrameEnd = 3;
	/// <summary>
	/// These arrays hold sprite-sheet frame indices played in order, not times.
	/// </summary>
	public int[] animArray_Blinking = new int[7];
	public int[] animArray_OnDeath = new int[4];
	public int theAnimFrame;
	public float offsetU;
	public float offsetV;
	/// <summary>
	/// Sprite-sheet grid size. frameWidth and frameHeight are recomputed from it on each SetSprite
	/// call.
	/// </summary>
	public int framesWide = 5;
	public int framesHigh = 5;
	public float frameWidth = 0.2f;
	public float frameHeight = 0.2f;
	public float moveX;
	public float moveY;

	public GameObject speedStreaksObj;
	
	public Vector3 deathBranchPosition;
	
	[System.NonSerialized]
	public static Vector3 static_deathBranchPosition;
	
	public bool hideParticles;
	/// <summary>
	/// Awake and KillMe index entries 0 to 3, so the array needs at least four entries. Entries 2
	/// and 3 are detached on death, and entry 2 is also cloned by SoulEscape.
	/// </summary>
	public Transform[] particleSystems = new Transform[0];





	public virtual void Awake() {
		use = this;
		myTransform = transform;
		// Keeps the Inspector delay, because turningDelay itself is counted down and overwritten.
		init_turningDelay = turningDelay;
		// Console builds use a gamepad, while phone builds use the on-screen buttons in place of
		// the axes.
		if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA) {
			touchControls = false;
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			touchControls = true;
		}
		else {
			touchControls = false;
		}
		originalX = transform.position.x;
		// Resets any slow motion left from a previous death. fixedDeltaTime is kept at 0.02 times
		// timeScale, so physics steps per real second stay the same when time is slowed.
		Time.timeScale = 1;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		objCollisionCube = GameObject.FindWithTag("PlayerCollisionCube");
		Init_timeUntilCanPlayAgain = timeUntilCanPlayAgain;
		// The death particle systems start hidden and are only switched on by KillMe.
		particleSystems[0].gameObject.SetActive(false);
		particleSystems[1].gameObject.SetActive(false);
		particleSystems[2].gameObject.SetActive(false);
		particleSystems[3].gameObject.SetActive(false);
	}

	public virtual void Start() {
		freezeControls = false;
		init_swooshSoundDelay = swooshSoundDelay;
		theMainCamera = Camera.main.gameObject;
		guiJoyButtA = GameObject.FindWithTag("GuiButtA");
		guiJoyButtB = GameObject.FindWithTag("GuiButtB");
		myCollider = (BoxCollider) gameObject.GetComponent(typeof(BoxCollider));
		myRigidbody = transform.rigidbody;
		// Continue after death: the player reappears 4 units above the stored branch with controls
		// frozen and time at half speed. Update unfreezes the controls once the level has run
		// between 3 and 4 seconds.
		if (gameplayDirector.static_ContinueWhereLeftOff) {
			freezeControls = true;
			transform.position = static_deathBranchPosition;
			Vector3 respawnPos = transform.position;
			respawnPos.y = static_deathBranchPosition.y + 4;
			transform.position = respawnPos;
			Time.timeScale = 0.5f;
			gameplayDirector.use.returnTimeToNormalSpeed = true;
		}
		else {
			// A fresh run clears the carried-over speed, so speedUp starts from distance alone.
			static_previousSpeedUpVal = 0;
			speedUp = 0;
		}
	}

	public virtual void UpdateSpriteGraphics() {
		int oldGraphicToShow = graphicToShow;
		// States 0-5 each pick a looping range of frames and a seconds-per-frame speed; a smaller
		// animSpeed plays faster.
		if (myAnimState == 0) {
			animFrameStart = 0;
			animFrameEnd = 4;
			animSpeed = 0.02f;
		}
		else if (myAnimState == 1) {
			animFrameStart = 5;
			animFrameEnd = 9;
			animSpeed = 0.05f;
		}
		else if (myAnimState == 2) {
			animFrameStart = 10;
			animFrameEnd = 11;
			animSpeed = 0.088f;
		}
		else if (myAnimState == 3) {
			animFrameStart = 15;
			animFrameEnd = 16;
			animSpeed = 0.075f;
		}
		else if (myAnimState == 4) {
			animFrameStart = 20;
			animFrameEnd = 21;
			animSpeed = 0.05f;
			// Each call has a 10-in-200 (5%) chance to start a blink; state 5 below uses 10 in 400
			// (2.5%), so a fully level player blinks less often.
			if (Random.Range(0, 200) < 10) {
				myAnimState = 6;
			}
		}
		else if (myAnimState == 5) {
			animFrameStart = 20;
			animFrameEnd = 21;
			animSpeed = 0.015f;
			if (Random.Range(0, 400) < 10) {
				myAnimState = 6;
			}
		}
		else if (myAnimState == 6) {
		}
		else if (myAnimState == 7) {
			animSpeed = 0.12f;
		}
		if (myAnimState < 6) {
			// A frame outside the new range, left over from a previous state, restarts the loop at
			// its first frame.
			if (graphicToShow > animFrameEnd || graphicToShow < animFrameStart) {
				graphicToShow = animFrameStart;
			}
			// animTimer counts down in scaled seconds and reloads from animSpeed whenever a frame
			// advances.
			if (!(animTimer <= 0)) {
				animTimer -= 1 * Time.deltaTime;
			}
			else {
				animTimer = animSpeed;
				if (graphicToShow < animFrameEnd) {
					graphicToShow++;
				}
				else {
					graphicToShow = animFrameStart;
				}
			}
		}
		else if (myAnimState == 6) {
			if (!(animTimer <= 0)) {
				animTimer -= 1 * Time.deltaTime;
			}
			else {
				animTimer = animSpeed;
				// The blink plays its array once, then drops back to state 5. Entry 0 is only
				// shown when the sequence is entered with theAnimFrame already 0.
				if (theAnimFrame < animArray_Blinking.Length - 1) {
					theAnimFrame++;
				}
				else {
					theAnimFrame = 0;
					myAnimState = 5;
				}
				graphicToShow = animArray_Blinking[theAnimFrame];
			}
		}
		else if (myAnimState == 7) {
			if (!(animTimer <= 0)) {
				animTimer -= 1 * Time.deltaTime;
			}
			else {
				animTimer = animSpeed;
				// When the death array runs out, the state moves to 8 and the last death frame
				// stays on screen.
				if (theAnimFrame < animArray_OnDeath.Length - 1) {
					theAnimFrame++;
				}
				else {
					myAnimState++;
				}
				graphicToShow = animArray_OnDeath[theAnimFrame];
			}
		}
		// The material offset only changes when the frame index changes.
		if (graphicToShow != oldGraphicToShow) {
			SetSprite(graphicToShow);
		}
	}

	/// <summary>
	/// Converts a frame index to a texture offset, with rows counted from the top of the sheet. For
	/// example, frame 7 on a 5x5 sheet gives width 0.2, column 7%5=2 so U=0.4, row 7/5=1 so
	/// offsetV=0.2, and V = 1-0.2-0.2 = 0.6, because texture V runs upward.
	/// </summary>
	public virtual void SetSprite(int frame) {
		frameWidth = 1f / framesWide;
		frameHeight = 1f / framesHigh;
		offsetU = (frame % framesWide) * frameWidth;
		offsetV = ((frame / framesWide) % framesHigh) * frameHeight;
		spriteQuadObj.renderer.material.SetTextureOffset("_MainTex", new Vector2(offsetU, 1 - frameHeight - offsetV));
	}

	public virtual void UpdateControls() {
		if (guiJoyButtA) {
			// An on-screen button counts as held while its thisIsActive component is enabled.
			if (((thisIsActive) guiJoyButtA.GetComponent(typeof(thisIsActive))).enabled) {
				touchButt1 = true;
			}
			else {
				touchButt1 = false;
			}
		}
		if (guiJoyButtB) {
			if (((thisIsActive) guiJoyButtB.GetComponent(typeof(thisIsActive))).enabled) {
				touchButt2 = true;
			}
			else {
				touchButt2 = false;
			}
		}
		// In touch mode button A steers right and B steers left. moveY is never set here, so the
		// straighten-up branch in FixedUpdate only reacts to the vertical axis.
		if (touchControls) {
			if (touchButt1) {
				moveX = 1;
			}
			else if (touchButt2) {
				moveX = -1;
			}
			else {
				moveX = 0;
			}
		}
		else {
			if (!freezeControls) {
				moveX = Input.GetAxis("Horizontal");
				moveY = Input.GetAxis("Vertical");
			}
		}
		if (flipControls) {
			moveX = -moveX;
		}
		// Gamepad fire buttons set the same flags as the on-screen buttons, so the code below
		// treats both alike.
		if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA) {
			if (Input.GetButton("Fire1")) {
				touchButt1 = true;
			}
			if (Input.GetButton("Fire2")) {
				touchButt2 = true;
			}
		}
		static_touchButt1 = touchButt1;
		static_touchButt2 = touchButt2;
		// Clearing the flags after they are published keeps a dead player from starting or
		// steering, while moveX is left as read.
		if (!canControl) {
			hAxis = 0;
			vAxis = 0;
			touchButt1 = false;
			touchButt2 = false;
		}
		// On consoles only button 1 starts play; elsewhere any steering or either button does.
		// Starting raises drag to 16 and saves the old drag, which FixedUpdate then eases back to.
		if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA) {
			if (touchButt1 && !gameHasStarted) {
				StartCoroutine(gameplayDirector.use.PlayHasBegun());
				myBaseDrag = myRigidbody.drag;
				myRigidbody.drag = 16;
				gameHasStarted = true;
			}
		}
		else {
			if (moveX > 0 || moveX < 0 || touchButt1 || touchButt2) {
				if (!gameHasStarted) {
					StartCoroutine(gameplayDirector.use.PlayHasBegun());
					myBaseDrag = myRigidbody.drag;
					myRigidbody.drag = 16;
					gameHasStarted = true;
				}
			}
		}
	}

	public virtual void Update() {
		UpdateSpriteGraphics();
		UpdateControls();
		if (gameplayDirector.static_ContinueWhereLeftOff) {
			// Runs only while scene time since load is strictly between 3 and 4 seconds. If no
			// frame lands in that window, the controls stay frozen.
			if (!(Time.timeSinceLevelLoad <= 3) && !(Time.timeSinceLevelLoad >= 4)) {
				if (freezeControls) {
					freezeControls = false;
					gameplayDirector.static_ContinueWhereLeftOff = false;
					if (!gameHasStarted) {
						StartCoroutine(gameplayDirector.use.PlayHasBegun());
						gameHasStarted = true;
					}
				}
			}
		}
		// After death (state 8) the body is left to physics, so rotation and forces stop being
		// set.
		if (myAnimState > 6) {
			return;
		}
		// Mirrors the sprite so it faces the steering direction; angle 0 faces the same way as
		// negative angles.
		if (Froggy_Angle_Int > 0) {
			Vector3 spriteScale = spriteQuadObj.transform.localScale;
			spriteScale.x = 3;
			spriteQuadObj.transform.localScale = spriteScale;
		}
		else {
			Vector3 spriteScale = spriteQuadObj.transform.localScale;
			spriteScale.x = -3;
			spriteQuadObj.transform.localScale = spriteScale;
		}
		int angle = Froggy_Angle_Int;
		// Each step turns z by 5 degrees around 270: angle -5 gives 245 and 5 gives 295. A larger
		// |angle| picks a lower animation state, so a harder turn plays a faster frame loop.
		if (angle == (-5)) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 245;
			transform.eulerAngles = angles;
			myAnimState = 0;
		}
		else if (angle == (-4)) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 250;
			transform.eulerAngles = angles;
			myAnimState = 1;
		}
		else if (angle == (-3)) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 255;
			transform.eulerAngles = angles;
			myAnimState = 2;
		}
		else if (angle == (-2)) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 260;
			transform.eulerAngles = angles;
			myAnimState = 3;
		}
		else if (angle == (-1)) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 265;
			transform.eulerAngles = angles;
			// At +-1 and 0 the state is only lowered to 4 or 5 from the turning states, so an idle
			// state 5 or a blink in progress is not cut off.
			if (myAnimState < 5) {
				myAnimState = 4;
			}
		}
		else if (angle == 0) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 270;
			transform.eulerAngles = angles;
			if (myAnimState < 5) {
				myAnimState = 5;
			}
		}
		else if (angle == 1) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 275;
			transform.eulerAngles = angles;
			if (myAnimState < 5) {
				myAnimState = 4;
			}
		}
		else if (angle == 2) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 280;
			transform.eulerAngles = angles;
			myAnimState = 3;
		}
		else if (angle == 3) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 285;
			transform.eulerAngles = angles;
			myAnimState = 2;
		}
		else if (angle == 4) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 290;
			transform.eulerAngles = angles;
			myAnimState = 1;
		}
		else if (angle == 5) {
			Vector3 angles = transform.eulerAngles;
			angles.z = 295;
			transform.eulerAngles = angles;
			myAnimState = 0;
		}
		else {
			// An angle outside -5..5 falls back to level flight.
			Vector3 angles = transform.eulerAngles;
			angles.z = 270;
			transform.eulerAngles = angles;
			myAnimState = 5;
		}
		int forceStep = Froggy_Angle_Int;
		// Example: with xSpeed = {0,1,2,3,4,5}, angle -3 gives moveForce -3 and angle 3 gives +3.
		if (forceStep == (-5)) {
			moveForce = -xSpeed[5];
		}
		else if (forceStep == (-4)) {
			moveForce = -xSpeed[4];
		}
		else if (forceStep == (-3)) {
			moveForce = -xSpeed[3];
		}
		else if (forceStep == (-2)) {
			moveForce = -xSpeed[2];
		}
		else if (forceStep == (-1)) {
			moveForce = -xSpeed[1];
		}
		else if (forceStep == 0) {
			moveForce = xSpeed[0];
		}
		else if (forceStep == 1) {
			moveForce = xSpeed[1];
		}
		else if (forceStep == 2) {
			moveForce = xSpeed[2];
		}
		else if (forceStep == 3) {
			moveForce = xSpeed[3];
		}
		else if (forceStep == 4) {
			moveForce = xSpeed[4];
		}
		else if (forceStep == 5) {
			moveForce = xSpeed[5];
		}
		else {
			moveForce = xSpeed[0];
		}
		int fallStep = Froggy_Angle_Int;
		// The fall speed target depends only on the size of the angle, so mirrored angles fall
		// alike.
		if (fallStep == (-5)) {
			moveYForceTarget = ySpeed[5];
		}
		else if (fallStep == (-4)) {
			moveYForceTarget = ySpeed[4];
		}
		else if (fallStep == (-3)) {
			moveYForceTarget = ySpeed[3];
		}
		else if (fallStep == (-2)) {
			moveYForceTarget = ySpeed[2];
		}
		else if (fallStep == (-1)) {
			moveYForceTarget = ySpeed[1];
		}
		else if (fallStep == 0) {
			moveYForceTarget = ySpeed[0];
		}
		else if (fallStep == 1) {
			moveYForceTarget = ySpeed[1];
		}
		else if (fallStep == 2) {
			moveYForceTarget = ySpeed[2];
		}
		else if (fallStep == 3) {
			moveYForceTarget = ySpeed[3];
		}
		else if (fallStep == 4) {
			moveYForceTarget = ySpeed[4];
		}
		else if (fallStep == 5) {
			moveYForceTarget = ySpeed[5];
		}
		else {
			moveYForceTarget = ySpeed[0];
		}
		// Since moveForce has the angle's sign, both branches give the same positive x tilt for
		// mirrored angles. For example, xSpeed[2]=3 and tilt 20 give 60 degrees at angle 2 and at
		// -2.
		if (Froggy_Angle_Int > 0) {
			Vector3 angles = transform.eulerAngles;
			angles.x = moveForce * tilt;
			transform.eulerAngles = angles;
		}
		else if (Froggy_Angle_Int < 0) {
			Vector3 angles = transform.eulerAngles;
			angles.x = -moveForce * tilt;
			transform.eulerAngles = angles;
		}
		else {
			Vector3 angles = transform.eulerAngles;
			angles.x = -moveForce * tilt;
			transform.eulerAngles = angles;
		}
		Vector3 rockAngles = transform.eulerAngles;
		// Yaws the body against sideways velocity, so sideways motion shows as rocking.
		rockAngles.y = -transform.rigidbody.velocity.x * tilt;
		transform.eulerAngles = rockAngles;
		// speedUp is rebuilt from the carried-over value plus distance/50 until it reaches the
		// cap. For example, a carried value of 0 and a distance of 100 give 2. Once it is at or
		// over the cap it stays at speedUp_MAX.
		if (!(speedUp >= speedUp_MAX)) {
			speedUp = static_previousSpeedUpVal + distanceTravelled / 50;
		}
		else {
			speedUp = speedUp_MAX;
		}
		// Keeps the player on the z=0 plane, which physics could otherwise drift from.
		Vector3 planePos = transform.position;
		planePos.z = 0;
		transform.position = planePos;
		PlayerAudio();
	}

	public virtual void FixedUpdate() {
		if (freezeControls) {
			return;
		}
		if (gameHasStarted && canDie) {
			// Eases the raised starting drag back to the saved base. Lerp moves only
			// 0.25*deltaTime of the gap per step, then snaps to the base once within 0.01.
			if (myRigidbody.drag != myBaseDrag) {
				if (!(myRigidbody.drag <= myBaseDrag + 0.01f)) {
					myRigidbody.drag = Mathf.Lerp(myRigidbody.drag, myBaseDrag, 0.25f * Time.deltaTime);
				}
				else {
					myRigidbody.drag = myBaseDrag;
				}
			}
		}
		// Limits the swoosh sound to at most once per swooshSoundDelay seconds.
		if (!canPlaySwooshSound) {
			if (!(swooshSoundDelay <= 0)) {
				swooshSoundDelay -= Time.deltaTime;
			}
			else {
				swooshSoundDelay = init_swooshSoundDelay;
				canPlaySwooshSound = true;
			}
		}
		// Pushing the vertical axis down past -0.8 walks the angle one step toward 0 per quarter
		// delay. This check comes first, so it wins over any horizontal input.
		if (!(moveY >= -0.8f)) {
			if (!(turningDelay <= 0)) {
				turningDelay -= 1 * Time.deltaTime;
			}
			else {
				if (Froggy_Angle_Int > 0) {
					Froggy_Angle_Int--;
				}
				if (Froggy_Angle_Int < 0) {
					Froggy_Angle_Int++;
				}
				turningDelay = init_turningDelay * 0.25f;
			}
		}
		else if (!(moveX <= 0)) {
			if (Froggy_Angle_Int < 5) {
				if (!(turningDelay <= 0)) {
					turningDelay -= 1 * Time.deltaTime;
				}
				else {
					Froggy_Angle_Int++;
					// The delay shrinks by up to a third as speedUp grows. For example, with a
					// delay of 1 and speedUp at half the cap, 1 - 1*0.5/3 = 0.83 s.
					turningDelay = init_turningDelay - init_turningDelay * (speedUp / speedUp_MAX) / 3;
					if (canPlaySwooshSound) {
						// The swoosh plays only on sharp turns: above 3 to the right, below -2 to
						// the left.
						if (Froggy_Angle_Int > 3) {
							AudioSource.PlayClipAtPoint(sounds[Random.Range(4, 5)], transform.position, 1);
							canPlaySwooshSound = false;
						}
					}
				}
			}
			else {
				Froggy_Angle_Int = 5;
			}
		}
		else if (!(moveX >= 0)) {
			if (Froggy_Angle_Int > -5) {
				if (!(turningDelay <= 0)) {
					turningDelay -= 1 * Time.deltaTime;
				}
				else {
					Froggy_Angle_Int--;
					turningDelay = init_turningDelay - init_turningDelay * (speedUp / speedUp_MAX) / 3;
					if (canPlaySwooshSound) {
						if (Froggy_Angle_Int < -2) {
							AudioSource.PlayClipAtPoint(sounds[Random.Range(4, 5)], transform.position, 1);
							canPlaySwooshSound = false;
						}
					}
				}
			}
			else {
				Froggy_Angle_Int = -5;
			}
		}
		else {
			// With no horizontal input the delay is zeroed, so the next press turns on the next
			// physics step.
			turningDelay = 0;
		}
		Vector3 planePos = transform.position;
		planePos.z = 0;
		transform.position = planePos;
		// Fall speed eases up toward a larger target but drops at once to a smaller one.
		if (!(moveYForce >= moveYForceTarget)) {
			moveYForce = Mathf.Lerp(moveYForce, moveYForceTarget, fallAccelSpeedup * Time.deltaTime);
		}
		else {
			moveYForce = moveYForceTarget;
		}
		// Sideways force grows with speedUp. For example, moveForce 3 and speedUp 8 give (3 +
		// 3*10/40)*120 = 450, times deltaTime.
		myRigidbody.AddForce(Vector3.right * ((moveForce + moveForce * (speedUp * 1.25f) / 40) * 120) * Time.deltaTime);
		// A downward acceleration proportional to moveYForce plus speedUp, scaled by 140 and
		// deltaTime, so gameplay speed-up also quickens the fall.
		myRigidbody.AddForce(Vector3.up * ((-moveYForce - speedUp) * 70) * 2 * Time.deltaTime, ForceMode.Acceleration);
		planePos = transform.position;
		planePos.z = 0;
		transform.position = planePos;
		// Hard clamps x to the play area rather than bouncing, so velocity is kept as it was.
		if (!(myRigidbody.gameObject.transform.position.x >= -gameAreaWidth)) {
			Vector3 clampedPos = myRigidbody.gameObject.transform.position;
			clampedPos.x = -gameAreaWidth;
			myRigidbody.gameObject.transform.position = clampedPos;
		}
		if (!(myRigidbody.gameObject.transform.position.x <= gameAreaWidth)) {
			Vector3 clampedPos = myRigidbody.gameObject.transform.position;
			clampedPos.x = gameAreaWidth;
			myRigidbody.gameObject.transform.position = clampedPos;
		}
		// After death the streaks fade to a stop. While alive their speed is |vy|/2 - 4, floored
		// at 0: vy -20 gives 6, and vy -6 gives 0.
		if (!canDie) {
			speedStreaksObj.particleSystem.startSpeed = Mathf.Lerp(speedStreaksObj.particleSystem.startSpeed, 0, 8 * Time.deltaTime);
		}
		else {
			speedStreaksObj.particleSystem.startSpeed = (Mathf.Abs(rigidbody.velocity.y / 2) -4);
			if (!(speedStreaksObj.particleSystem.startSpeed >= 0)) {
				speedStreaksObj.particleSystem.startSpeed = 0;
			}
		}
		if (gameHasStarted) {
			// Distance only counts once play has begun, so speedUp stays at its carried-over value
			// until the first input.
			myDistanceClicker();
		}
		// Published each physics step for readers of the static position fields.
		mPlayerPosX = transform.position.x;
		mPlayerPosY = transform.position.y;
		mPlayerPosZ = transform.position.z;
	}

	public virtual void OnCollisionEnter(Collision other) {
		// The branch position comes from the rock's parent and is stored even when canDie is
		// false. Together with the current speed it is where Start respawns on a continue.
		if (other.transform.CompareTag("Rocks")) {
			if (canDie) {
				KillMe();
			}
			static_deathBranchPosition = other.transform.parent.transform.position;
			deathBranchPosition = static_deathBranchPosition;
			static_previousSpeedUpVal = speedUp;
		}
	}

	public virtual void PlaySoundDeath() {
		AudioSource.PlayClipAtPoint(characterSounds[3], transform.position, 0.75f);
	}

	/// <summary>
	/// Random.Range with ints excludes the max, so this picks characterSounds[0] or [1].
	/// </summary>
	public virtual void PlaySoundDeath2() {
		AudioSource.PlayClipAtPoint(characterSounds[Random.Range(0, 2)], transform.position, 1);
	}

	public virtual void PlaySoundDeath3() {
		AudioSource.PlayClipAtPoint(sounds[Random.Range(1, 3)], transform.position, 0.8f);
	}

	/// <summary>
	/// Death sequence: disables control, slows time to a quarter with physics stepping matched,
	/// shakes both cameras through iTween, plays staggered sounds, flings the body with gravity,
	/// switches to the death animation and destroys the object after 3 seconds.
	/// </summary>
	public virtual void KillMe() {
		canDie = false;
		canControl = false;
		StartCoroutine(gameplayDirector.use.PlayerDied());
		Time.timeScale = 0.25f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		GameObject mainCamObj = Camera.main.gameObject;
		Hashtable mainCamShake = new Hashtable();
		mainCamShake.Add("y", 1.5f);
		mainCamShake.Add("time", 0.4f);
		mainCamShake.Add("delay", 0f);
		mainCamShake.Add("onstart", "segmentStarted");
		mainCamShake.Add("onstartparams", "Shake started...");
		mainCamShake.Add("onstarttarget", Camera.main.gameObject);
		mainCamShake.Add("onupdate", "segmentUpdated");
		mainCamShake.Add("onupdateparams", "shake");
		mainCamShake.Add("onupdatetarget", Camera.main.gameObject);
		mainCamShake.Add("oncomplete", "segmentComplete");
		mainCamShake.Add("oncompleteparams", "shake stopped.");
		iTween.ShakePosition(mainCamObj, mainCamShake);
		Hashtable fgCamShake = new Hashtable();
		fgCamShake.Add("y", 0.5f);
		fgCamShake.Add("time", 0.4f);
		fgCamShake.Add("delay", 0f);
		fgCamShake.Add("onstart", "segmentStarted");
		fgCamShake.Add("onstartparams", "Shake started...");
		fgCamShake.Add("onstarttarget", fgCamera);
		fgCamShake.Add("onupdate", "segmentUpdated");
		fgCamShake.Add("onupdateparams", "shake");
		fgCamShake.Add("onupdatetarget", fgCamera);
		fgCamShake.Add("oncomplete", "segmentComplete");
		fgCamShake.Add("oncompleteparams", "shake stopped.");
		iTween.ShakePosition(fgCamera, fgCamShake);
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1);
		// Invoke and the delayed Destroy run on scaled time, so at timeScale 0.25 these delays
		// last four times longer in real time.
		Invoke("PlaySoundDeath3", 0.05f);
		Invoke("PlaySoundDeath2", 0.25f);
		Invoke("PlaySoundDeath", 0.5f);
		if (!Application.isEditor) {
			transitionsManager.use.canQuickFlashScreen = true;
		}
		spriteQuadObj.transform.parent.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		spriteQuadObj.transform.rigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		// Starts the death frames from the first entry and reloads the timer so the first frame
		// gets a full step.
		myAnimState = 7;
		theAnimFrame = 0;
		animTimer = animSpeed;
		theMainCamera.SendMessageUpwards("StopFollowingTarget", SendMessageOptions.DontRequireReceiver);
		// With the collider off, further rock contacts are not reported after death.
		myCollider.enabled = false;
		myRigidbody.constraints = RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
		// Random.Range(-6, 6) yields -6..5, so the sideways push runs from -200 to 350 with a
		// fixed upward push of 500.
		Vector3 forceV = new Vector3((Random.Range(-6, 6) * 50) + 100, 500, 0);
		myRigidbody.useGravity = true;
		myRigidbody.mass = 1;
		myRigidbody.drag = 0;
		myRigidbody.AddForceAtPosition(forceV, transform.position);
		spriteQuadObj.transform.rigidbody.AddTorque(0, 0, Random.Range(-3000, 3000));
		if (!hideParticles) {
			particleSystems[0].gameObject.SetActive(true);
			particleSystems[1].gameObject.SetActive(true);
			particleSystems[2].gameObject.SetActive(true);
			particleSystems[3].gameObject.SetActive(true);
			// Unparenting 2 and 3 keeps them alive when this object is destroyed below.
			particleSystems[2].transform.parent = null;
			particleSystems[3].transform.parent = null;
		}
		// CameraMan.playerDied is set 0.8 scaled seconds after death.
		Invoke("FreeTheCamera", 0.8f);
		Object.Destroy(gameObject, 3);
	}

	public virtual void FreeTheCamera() {
		CameraMan.use.playerDied = true;
	}

	public virtual void SetGameAreaWidth(int theWidth) {
		gameAreaWidth = theWidth;
	}

	public virtual void SoulEscape() {
		Transform SoulClone;
		// The clone sits 2 units further along z than the player's local position and is turned 90
		// degrees on x.
		SoulClone = (Transform) Instantiate(particleSystems[2], new Vector3(myTransform.localPosition.x + 0, myTransform.localPosition.y, myTransform.localPosition.z + 2), Quaternion.Euler(90, 0, 0));
		if (!SoulClone.particleSystem.isPlaying) {
			SoulClone.particleSystem.Play();
		}
	}

	public virtual void PlayerAudio() {
	}

	/// <summary>
	/// Each call moves the boost record at most one step through states 0-4, so a complete report
	/// takes several calls. While timing, a HUD timer near the "Distance Fell" object shows elapsed
	/// whole seconds. On reporting, a result above the stored best shows green with "!" and becomes
	/// the new best; otherwise it shows red. Example: start 10.0 and end 13.7 give 3.7, shown as 3;
	/// against a best of 2.5 it shows green and stores 3.7.
	/// </summary>
	public virtual void myBoostRecorder() {
		GameObject GUI_Distance = GameObject.Find("Distance Fell");
		if (Boosting == 1 && myBoostRecord_State == 0) {
			myBoostRecord_State = 1;
		}
		if (myBoostRecord_State == 1) {
			myBoostRecord_Start = Time.time;
			myBoostRecord_State = 2;
		}
		else {
			GameObject obj;
			if (myBoostRecord_State == 2) {
				if (Boosting == 0) {
					myBoostRecord_End = Time.time;
					myBoostRecord_State = 3;
					if (obj_showtimer != null) {
						obj_showtimer.SendMessage("Killme");
					}
				}
				else {
					if (obj_showtimer == null) {
						// The first call while boosting only creates the timer; later calls move
						// it and update its text.
						obj_showtimer = (GameObject) Instantiate(HUDPlayerMessage, GUI_Distance.transform.position, Quaternion.identity);
						Vector3 scale = obj_showtimer.transform.localScale;
						scale.x = 0.02f;
						obj_showtimer.transform.localScale = scale;
						scale = obj_showtimer.transform.localScale;
						scale.y = 0.02f;
						obj_showtimer.transform.localScale = scale;
						scale = obj_showtimer.transform.localScale;
						scale.z = 0.02f;
						obj_showtimer.transform.localScale = scale;
					}
					else {
						obj_showtimer.transform.position = GUI_Distance.transform.position;
						int_myBoostRecord_Result = (int) (Time.time - myBoostRecord_Start);
						obj_showtimer.SendMessage("SetText", ((("Boost: " + int_myBoostRecord_Result) + " seconds!")));
						obj_showtimer.SendMessage("SetRise", 0);
						obj_showtimer.SendMessage("SetType", 2);
					}
				}
			}
			else if (myBoostRecord_State == 3) {
				myBoostRecord_Result = myBoostRecord_End - myBoostRecord_Start;
				myBoostRecord_State = 4;
			}
			else if (myBoostRecord_State == 4) {
				int_myBoostRecord_Result = (int) myBoostRecord_Result;
				if (!(myBoostRecord_Result <= GameDirectorScript.myBoostRecord_PreviousResult)) {
					// Whole-second results of 0 show no message, but a better time is still stored
					// as the record.
					if (int_myBoostRecord_Result > 0) {
						obj = (GameObject) Instantiate(HUDPlayerMessage, GUI_Distance.transform.position, Quaternion.identity);
						Vector3 scale = obj.transform.localScale;
						scale.x = 0.02f;
						obj.transform.localScale = scale;
						scale = obj.transform.localScale;
						scale.y = 0.02f;
						obj.transform.localScale = scale;
						scale = obj.transform.localScale;
						scale.z = 0.02f;
						obj.transform.localScale = scale;
						obj.transform.position = GUI_Distance.transform.position;
						obj.renderer.material.color = Color.green;
						obj.SendMessage("SetText", ((("Boost: " + int_myBoostRecord_Result) + " seconds!")));
						obj.SendMessage("SetRise", 0);
						obj.SendMessage("SetType", 1);
					}
					GameDirectorScript.myBoostRecord_PreviousResult = myBoostRecord_Result;
					myBoostRecord_Result = 0;
					myBoostRecord_State = 0;
				}
				else {
					if (int_myBoostRecord_Result > 0) {
						obj = (GameObject) Instantiate(HUDPlayerMessage, GUI_Distance.transform.position, Quaternion.identity);
						Vector3 scale = obj.transform.localScale;
						scale.x = 0.02f;
						obj.transform.localScale = scale;
						scale = obj.transform.localScale;
						scale.y = 0.02f;
						obj.transform.localScale = scale;
						scale = obj.transform.localScale;
						scale.z = 0.02f;
						obj.transform.localScale = scale;
						obj.transform.position = GUI_Distance.transform.position;
						obj.renderer.material.color = Color.red;
						obj.SendMessage("SetText", (((("Boost: " + int_myBoostRecord_Result) + " seconds"))));
						obj.SendMessage("SetRise", 0);
						obj.SendMessage("SetType", 1);
					}
					myBoostRecord_Result = 0;
					myBoostRecord_State = 0;
				}
			}
		}
	}

	/// <summary>
	/// Takes the same one-step transitions as myBoostRecorder, but without waiting for Boosting to
	/// drop. The state moves at most once per call, and the coroutine ends after one frame.
	/// </summary>
	public virtual IEnumerator myBoostRecorder_ForceEnd(float waitTime) {
		GameObject GUI_Distance = GameObject.Find("Distance Fell");
		if (myBoostRecord_State == 2) {
			myBoostRecord_End = Time.time;
			myBoostRecord_State = 3;
			obj_showtimer.SendMessage("Killme");
		}
		else if (myBoostRecord_State == 3) {
			myBoostRecord_Result = myBoostRecord_End - myBoostRecord_Start;
			myBoostRecord_State = 4;
		}
		else if (myBoostRecord_State == 4) {
			int_myBoostRecord_Result = (int) myBoostRecord_Result;
			GameObject obj;
			if (!(myBoostRecord_Result <= GameDirectorScript.myBoostRecord_PreviousResult)) {
				if (int_myBoostRecord_Result > 0) {
					obj = (GameObject) Instantiate(HUDPlayerMessage, GUI_Distance.transform.position, Quaternion.identity);
					Vector3 scale = obj.transform.localScale;
					scale.x = 0.02f;
					obj.transform.localScale = scale;
					scale = obj.transform.localScale;
					scale.y = 0.02f;
					obj.transform.localScale = scale;
					scale = obj.transform.localScale;
					scale.z = 0.02f;
					obj.transform.localScale = scale;
					obj.transform.position = GUI_Distance.transform.position;
					obj.renderer.material.color = Color.green;
					obj.SendMessage("SetText", ((("Boost: " + int_myBoostRecord_Result) + " seconds!")));
					obj.SendMessage("SetRise", 0);
					obj.SendMessage("SetType", 1);
				}
				GameDirectorScript.myBoostRecord_PreviousResult = myBoostRecord_Result;
				myBoostRecord_Result = 0;
				myBoostRecord_State = 0;
			}
			else {
				if (int_myBoostRecord_Result > 0) {
					obj = (GameObject) Instantiate(HUDPlayerMessage, GUI_Distance.transform.position, Quaternion.identity);
					Vector3 scale = obj.transform.localScale;
					scale.x = 0.02f;
					obj.transform.localScale = scale;
					scale = obj.transform.localScale;
					scale.y = 0.02f;
					obj.transform.localScale = scale;
					scale = obj.transform.localScale;
					scale.z = 0.02f;
					obj.transform.localScale = scale;
					obj.transform.position = GUI_Distance.transform.position;
					obj.renderer.material.color = Color.red;
					obj.SendMessage("SetText", (((("Boost: " + int_myBoostRecord_Result) + " seconds"))));
					obj.SendMessage("SetRise", 0);
					obj.SendMessage("SetType", 1);
				}
				myBoostRecord_Result = 0;
				myBoostRecord_State = 0;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Adds 0.1 per physics step. distanceFell tracks the whole-number part, updated whenever
	/// distanceTravelled reaches distanceFell + 1.
	/// </summary>
	public virtual void myDistanceClicker() {
		distanceTravelled += 0.1f;
		if (!(distanceTravelled < distanceFell + 1)) {
			distanceFell = (int) distanceTravelled;
		}
	}

	/// <summary>
	/// Slows time and shakes the camera, then waits for the boost record to be forced forward. It
	/// shows an extra message and sound only when myBoost equals myBoostMAX exactly, then spawns
	/// two explosions and prefabToSpawn and destroys the player.
	/// </summary>
	public virtual IEnumerator OnDamage() {
		Time.timeScale = 0.25f;
		Time.fixedDeltaTime = 0.02f * Time.timeScale;
		GameObject mainCamObj = Camera.main.gameObject;
		Hashtable mainCamShake = new Hashtable();
		mainCamShake.Add("y", 0.5f);
		mainCamShake.Add("time", 0.2f);
		mainCamShake.Add("delay", 0f);
		mainCamShake.Add("onstart", "segmentStarted");
		mainCamShake.Add("onstartparams", "Shake started...");
		mainCamShake.Add("onstarttarget", Camera.main.gameObject);
		mainCamShake.Add("onupdate", "segmentUpdated");
		mainCamShake.Add("onupdateparams", "shake");
		mainCamShake.Add("onupdatetarget", Camera.main.gameObject);
		mainCamShake.Add("oncomplete", "segmentComplete");
		mainCamShake.Add("oncompleteparams", "shake stopped.");
		iTween.ShakePosition(mainCamObj, mainCamShake);
		yield return StartCoroutine(myBoostRecorder_ForceEnd(1));
		if (myBoost == myBoostMAX) {
			GameObject message = (GameObject) Instantiate(HUDPlayerMessage, (transform.position + new Vector3(2, -1, 0f)), Quaternion.identity);
			message.SendMessage("SetText", "Wilhelm!");
			message.SendMessage("SetRise", -3);
			message.SendMessage("SetType", 0);
			// Volume is the product of the two static volume factors.
			AudioSource.PlayClipAtPoint(sounds[3], transform.position, 1 * GameDirectorScript.sfxVolume * GameDirectorScript.MasterMusicVolume);
		}
		Instantiate(prefabExplosion, new Vector3(transform.position.x, transform.position.y, transform.position.z), Quaternion.identity);
		// The second explosion is offset 0.1 below the first.
		Instantiate(prefabExplosion, new Vector3(transform.position.x, transform.position.y - 0.1f, transform.position.z), Quaternion.identity);
		Instantiate(prefabToSpawn, transform.position, transform.rotation);
		Destroy(gameObject);
	}
}
