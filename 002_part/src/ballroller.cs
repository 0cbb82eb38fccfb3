/*
 * Drives the player ball. Update turns raw axis input into forces, and grows a breach cylinder
 * while the ball is grounded and controllable. On Fire1 it jumps and turns the breach width into a
 * teleport cylinder twice as wide, which appears at the next landing. OnCollisionEnter sets
 * isGrounded again, spawns landing effects and shakes the camera in proportion to teleportSize.
 * Jumping clears isGrounded, so landing, breach growth, dust and teleport display all hinge on
 * that one flag. The inspector must fill every Transform reference and at least nine sounds, since
 * indices up to 8 are read.
 */
using UnityEngine;
 
[System.Serializable]
public class ballroller : MonoBehaviour {
	public Transform follower;
	public Transform breachCylinder;
	public float breachSize;
	public float breachSizeMin = 0.03f;
	public float breachSizeMax = 20.0f;
	public float breachSizeIncSpeed = 1.0f;
	public float breachRestartDelay = 2.0f;
	public Transform teleportCylinder;
	public float teleportSize;

	public bool teleporterActivated = false;

	public Transform[] ventParticles;
	public Transform ventLight;

	public Transform dustParticleSystem;

	public Transform[] gameoverParticles;

	public Transform gameoverBlastLight;

	public Transform[] landingParticles;

	public Transform[] explosionParticles;
	public float explosionGrowTime = 5.0f;

	public bool isGrounded = false;

	public bool canControl = true;
	public bool canJump = true;
	public float canJumpDelay = 4.0f;
	/// <summary>
	/// Holds the configured jump cooldown. Start copies canJumpDelay here and zeroes the live
	/// value, so the first jump is allowed at once.
	/// </summary>
	float INITcanJumpDelay = 4.0f;
	public float jumpSpeed = 20000.0f;
	public float speed = 8.0f;
	public float speedMultiplier = 8.0f;
	public  float breakSpeed = 10.0f;
	
	public float speedread;
	public Vector3 lastPosition = Vector3.zero;
	
	public float smoothTime = 0.3f;
	public Vector2 velocity;
	
	public Vector3 mySpeed;
	
	public float distance;

	public float camShakeAmount = 0.5f;
	public float camShakeTime = 0.5f;
	
	public Transform breachSound;
	
	public AudioClip[] sounds = new AudioClip[0];

	Transform myTransform;

	public virtual void Start () {
		
		myTransform = transform;

		ResetBreachSize();
		ResetTeleportSize();
		
		INITcanJumpDelay = canJumpDelay;
		canJumpDelay = 0;
	}

	/// <summary>
	/// Only x and z are set, so the cylinder keeps its height and collapses to zero width.
	/// </summary>
	public virtual void ResetBreachSize () {
		
		breachSize = 0;
		Vector3 breachScale = breachCylinder.localScale;
		breachScale.x = breachSize;
		breachScale.z = breachSize;
		breachCylinder.localScale = breachScale;
	}

	public virtual void ResetTeleportSize () {
		
		teleportCylinder.gameObject.SetActive (false);
		teleportSize = 0;
		Vector3 teleportScale = teleportCylinder.localScale;
		teleportScale.x = teleportSize;
		teleportScale.z = teleportSize;
		teleportCylinder.localScale = teleportScale;

		// Baseline vent glow; VentBreachEnergy raises it to 1.0 and the game-over vent to 3.0.
		ventLight.gameObject.light.intensity = 0.4f;
	}
	
	public virtual void FixedUpdate () {
		// Distance moved in one physics step, later scaled by 10 as the rolling sound volume: a
		// move of 0.05 units gives volume 0.5.
		speedread = (myTransform.position - lastPosition).magnitude;
		lastPosition = myTransform.position;
	}

	public virtual void Update () {
		
		// Nothing in this class sets canControl back to true, so losing control here lasts for the
		// rest of the object's life.
		if (!director.canControl)
			canControl = false;
		
		RollingControls ();
		
		// A countdown in seconds. The else branch snaps any negative overshoot to exactly 0, which
		// the equality test in the jump condition relies on.
		if (canJumpDelay > 0){
			canJumpDelay -= 1 * Time.deltaTime;
		}else{
			canJumpDelay = 0;
		}
		
		// The jump is gated by the cooldown, not by isGrounded.
		if (Input.GetButtonDown("Fire1") && canControl && canJumpDelay == 0) {
			AudioSource.PlayClipAtPoint (sounds[6], transform.position, 1.0f);
			isGrounded = false;
			rigidbody.drag = 0;
			
			// The inspector value is replaced on every jump, so the upward force is always 800.
			jumpSpeed = 800;
			rigidbody.AddForce (Vector3.up * jumpSpeed);
			canJumpDelay = INITcanJumpDelay;
			
			// A breach at or below the minimum gives no teleport. Otherwise a breachSize of 3
			// gives a teleport cylinder 6 wide.
			if (breachSize <= breachSizeMin) {
				//do nothing
			}else{
				teleportSize = breachSize * 2;
				Vector3 teleportScale = teleportCylinder.localScale;
				teleportScale.x = teleportSize;
				teleportScale.z = teleportSize;
				teleportCylinder.localScale = teleportScale;
				
				// This only raises a flag after 0.1 s. The cylinder itself is shown by Update once
				// the ball is grounded again.
				this.Invoke("ActivateTeleporter", 0.1f);
				VentBreachEnergy();
			}
			
			if(breachCylinder.audio.isPlaying)
				breachCylinder.audio.Stop();
			
			if(breachSound.audio.isPlaying)
				breachSound.audio.Stop();

			// Blocks breach regrowth for 2 seconds after the jump. The teleport cylinder is hidden
			// and the vent light restored 2 seconds later.
			breachRestartDelay = 2;
			ResetBreachSize();
			Invoke ("ResetTeleportSize", 2);
		}
		
		BreachUpdate ();
		
		mySpeed = transform.rigidbody.velocity;
		
		// Dust is emitted only on the ground when horizontal speed on x or z exceeds 1 unit per
		// second.
		if (isGrounded){
			if(Mathf.Abs (mySpeed.x) > 1 || Mathf.Abs(mySpeed.z) > 1){
				dustParticleSystem.particleEmitter.Emit();
				
			}
		}
		
		// The flag is consumed so the cylinder is activated once per jump.
		if (teleporterActivated && isGrounded){
			teleportCylinder.gameObject.SetActive (true);
			teleporterActivated = false;
		}
	}

	public virtual void VentBreachEnergy () {
		ventLight.gameObject.light.intensity = 1.0f;
		foreach (Transform obj in ventParticles){
			if(!obj.particleSystem.isPlaying){
				obj.particleSystem.Play();
			}
		}
		AudioSource.PlayClipAtPoint (sounds[5], transform.position, 1.0f);
	}
	
	/// <summary>
	/// Handles both effect kinds: a child with a ParticleSystem is played, and one with a legacy
	/// ParticleEmitter gets a single burst.
	/// </summary>
	public virtual void VentBreachEnergyGameOver () {
		ventLight.gameObject.light.intensity = 3.0f;
		Explode ();
		foreach (Transform obj in gameoverParticles){
			obj.gameObject.SetActive (true);
			if(obj.particleSystem){
				if(!obj.particleSystem.isPlaying){
					obj.particleSystem.Play();
				}
			}
			if(obj.particleEmitter)
				obj.particleEmitter.Emit();
		}
		
		AudioSource.PlayClipAtPoint (sounds[5], transform.position, 2.0f);
		AudioSource.PlayClipAtPoint (sounds[8], transform.position, 2.0f);
	}
	
	public virtual void Explode () {
		
		// Tweens a value from 0 to 8 over explosionGrowTime after a 1 s delay. UpdateBlastLight
		// receives each step and CompleteBlastLight pins the final intensity at 8.
		iTween.ValueTo (gameObject, iTween.Hash(
			"time",explosionGrowTime,
			"delay",1.0f,
			"from", (float)0,
		"to", (float)8,
		"easetype", "easeInOutSine",
		"onupdate", "UpdateBlastLight",
		"oncomplete", "CompleteBlastLight"));

	
		// Each prefab is cloned at the ball's position, rotated 90 degrees about x, and started if
		// it is not already playing.
		foreach (Transform obj in explosionParticles){
			Transform particleOBJ = (Transform)Instantiate (obj, 
				new Vector3 (transform.position.x, transform.position.y +0, transform.position.z), //position
				Quaternion.Euler(90, 0, 0) //rotation
			);
			if(!particleOBJ.particleSystem.isPlaying)
				particleOBJ.particleSystem.Play
			();
		}
	}

	public virtual void UpdateBlastLight (float newVal) {
		gameoverBlastLight.gameObject.light.intensity = newVal;
	}
	public virtual void CompleteBlastLight () {
		gameoverBlastLight.gameObject.light.intensity = 8.0f;
	}

	public virtual void BreachUpdate () {
		
		// Growth pauses in the air and after control is lost, so the breach keeps its current
		// width.
		if(!isGrounded)
			return;
		
		if(!canControl)
			return;
		
		if (breachRestartDelay > 0){
			breachRestartDelay -= 1 * Time.deltaTime;
		}else{
			breachRestartDelay = 0;
			
			// The isPlaying check keeps Play and the delayed breachSound call from firing every
			// frame; they are scheduled only when the loop starts.
			if(!breachCylinder.audio.isPlaying){
				breachCylinder.audio.Play();
				Invoke ("PlayBreachSoundDelayed", 4.0f);
			}
		}
		
		// During the restart delay the size stays at the 0 set by ResetBreachSize.
		if (breachRestartDelay > 0)
			return;
		
		if (breachSize >= breachSizeMax) {
			breachSize = breachSizeMax;
		}else{
			// At the default 1 unit per second it takes about 20 seconds to reach breachSizeMax of
			// 20.
			breachSize += breachSizeIncSpeed * Time.deltaTime;
		}
		
		
		Vector3 breachScale = breachCylinder.localScale;
		breachScale.x = breachSize;
		breachScale.z = breachSize;
		breachCylinder.localScale = breachScale;
	}
	
	public virtual void PlayBreachSoundDelayed () {
		if(!breachSound.audio.isPlaying)
			breachSound.audio.Play();
		
	}
	
	public virtual void RollingControls () {
		float h = Input.GetAxisRaw("Horizontal");
		float v = Input.GetAxisRaw("Vertical");

		if (!canControl){
			h = 0;
			v = 0;
		}
		
		//set drag to slow us based on user input
		if(isGrounded){
			rigidbody.drag = 0;
			if(h == 0 && v == 0)
				rigidbody.drag = 4;
			
			if(speedread != 0){
				// The rolling clip is played only on every fifth frame, so sounds do not stack up
				// each frame.
				if(Time.frameCount % 5 == 0){
					AudioSource.PlayClipAtPoint (sounds[7], transform.position, speedread * 10);
				}
			}
		}
		
		//handle the acceleration
		if (h < 0) {
			rigidbody.AddForce (Vector3.left * speed);
		}else if (h > 0) {
			rigidbody.AddForce (Vector3.right * speed);
		}
		
		if (v < 0) {
			rigidbody.AddForce (-Vector3.forward * speed);
		}else if (v > 0) {
			rigidbody.AddForce (Vector3.forward * speed);
		}
		
	}

	public virtual void ActivateTeleporter () {
		teleporterActivated = true;
	}

	public virtual void OnCollisionEnter (Collision collision) {
      // Requiring isGrounded to be false means only the first Ground contact after a jump counts
      // as a landing.
      if(collision.transform.CompareTag("Ground") && isGrounded == false){
		  foreach (Transform obj in landingParticles){
				Transform particleOBJ = (Transform)Instantiate (obj, 
					new Vector3 (transform.position.x, transform.position.y +0, transform.position.z), //position
					Quaternion.Euler(90, 0, 0) //rotation
				);
				if(!particleOBJ.particleSystem.isPlaying)
					particleOBJ.particleSystem.Play();
			}
			
			// Shake depth is 0.1 plus camShakeAmount times teleportSize times 10. With no breach
			// it is 0.1; with teleportSize 6 and amount 0.5 it is 30.1. teleportSize returns to 0
			// two seconds after the jump.
			iTween.ShakePosition(Camera.main.gameObject, iTween.Hash("z", 0.1f + camShakeAmount * (teleportSize * 10),
			"time", 0.1f + camShakeTime * (teleportSize* 10),
			"delay", 0.0f,
			"onstart", "segmentStarted",
			"onstartparams","Shake started...",
			"onstarttarget", Camera.main.gameObject,
			"onupdate", "segmentUpdated",
			"onupdateparams", "shake",
			"onupdatetarget", Camera.main.gameObject,
			"oncomplete", "segmentComplete",
			"oncompleteparams", "shake stopped."));
			
			// The integer Random.Range excludes its upper bound, so these pick clips 1 to 3.
			AudioSource.PlayClipAtPoint (sounds[Random.Range(1, 4)], transform.position, 2.0f);
			AudioSource.PlayClipAtPoint (sounds[Random.Range(1, 4)], transform.position, 2.0f);

            isGrounded = true;
		}
	}
	
	
}
