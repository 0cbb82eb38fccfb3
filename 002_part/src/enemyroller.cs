/*
 * Drives an enemy ball that wanders: every turnTimer seconds it rotates a navNeedle by a random
 * angle with iTween and pushes along the needle's forward. When the director's repel mode is on,
 * it runs a repel cycle instead, pointing the needle at the player and pushing away with a force
 * that drops with distance. Hitting enemyBounds turns it round. The Respawn coroutine reports the
 * loss to the spawn manager, adds time to the countdown, shows a time label and destroys the
 * parent object.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class enemyroller : MonoBehaviour {
	
	public GameObject enemySpawnManager;
	public GameObject countdownTimer;

	public bool turning = false;
	public float turnTimer = 2;
	float INITturnTimer = 2;
	public float turningTime = 1;
	public float turnAgainDelay = 1;

	/// <summary>
	/// Accumulated target yaw in degrees; each turn adds to or subtracts from it, and the needle is
	/// tweened to it.
	/// </summary>
	public float nuDirection;
	public float nuDirectionDiff = 45;
	public float nuDirectionDiffMin = 16;
	public float nuDirectionDiffMax = 32;

	public Transform navNeedle;
	public Transform timeAddOn;
	public Transform follower;
	
	public Transform[] ventParticles;
	public Transform ventLight;
	
	public Transform dustParticleSystem;
	public bool isGrounded = false;
	
	public float speed = 8.0f;
	public float speedMultiplier = 8.0f;
	public  float breakSpeed = 10.0f;
	
	public float smoothTime = 0.3f;
	public Vector2 velocity;
	
	public Vector3 mySpeed;
	
	public float distance;

	public Vector3 startPos;

	public AudioClip[] sounds = new AudioClip[0];
	
	Vector3 dir;
	GameObject targetObject;
	Transform tr;
	
	/// <summary>
	/// Repel cycle step: 0 brakes with drag 4, 1 clears drag, 2 pushes until delayRepelStateSwitch
	/// runs out.
	/// </summary>
	public int repelState = 0;
	public float delayRepelStateSwitch = 3;
	public bool repelling = false;
	public float repelSpeed = 15;

	public float seekPrecision = 1.3f;

	public virtual void Start () {
		
		INITturnTimer = turnTimer;
		ventLight.gameObject.SetActive (false);
		startPos = transform.position;

		// Respawn sends messages to both objects, so objects with these tags must exist when the
		// enemy starts.
		enemySpawnManager = GameObject.FindGameObjectWithTag ("enemySpawnManager");
		countdownTimer = GameObject.FindGameObjectWithTag ("countdownTimer");
	}

	public virtual void Update () {
		RollingControls ();
		
		mySpeed = transform.rigidbody.velocity;
		
		if (isGrounded){
			if(Mathf.Abs (mySpeed.x) > 1 || Mathf.Abs(mySpeed.z) > 1){
				dustParticleSystem.particleEmitter.Emit();
			}
		}
	}
	
	
	public virtual void RollingControls () {
		
		// Once control is lost, the enemy coasts under drag 1 and no force is applied.
		if (!director.canControl){
			rigidbody.drag = 1;
			speed = 0;
		}else{
		
      	 // Repel mode is checked only while not repelling. While repelling, wandering is skipped
      	 // until the cycle ends; if the mode is still on, the next frame starts a new cycle.
      	 if (repelling == false){
			if (director.STATICrepelMode){
				ActivateRepel ();
				repelling = true;
			}
		  }else{
			Repel (); 
			return;
		  }
		
	  
		if (turning == false) {
			if (turnTimer > 0){
				turnTimer -= 1 * Time.deltaTime;
			}else{
				// The float arguments pick the turn angle from 16 to 32 degrees. controlRand runs
				// 0 to 9, so values 6 to 9 (four in ten) turn one way and 0 to 5 the other.
				nuDirectionDiff = Random.Range (nuDirectionDiffMin, nuDirectionDiffMax);
				int controlRand = Random.Range (0,10);
				if (controlRand > 5) {
					nuDirection -= nuDirectionDiff;
				}else{
					nuDirection += nuDirectionDiff;
				}
			
				iTween.RotateTo (navNeedle.gameObject, iTween.Hash("y", nuDirection,
	    						"time", turningTime,
	    						"delay", 0.0f,
	    						"space", "self",
	    						"easetype", "easeInOutSine",
	    						"looptype", "none"));
			
				turnAgainDelay = 1.0f;
				turning = true;
				turnTimer = INITturnTimer;
			}
		}
		
		// This decrement runs every frame, so the delay goes negative and turning clears on the
		// frame after it expires.
		if (turnAgainDelay > 0){
			turnAgainDelay -= 1 * Time.deltaTime;
		}else{
			turning = false;
		}
		//set drag to slow us while turning
		if(isGrounded){
			rigidbody.drag = 0;
			if(turning){
				rigidbody.drag = 2;
			}else{
				rigidbody.drag = 0;
			}
		}
		
		// Speed is re-read from the director each frame. An exact value of 0.1 also brakes with
		// drag 2.
		speed = director.STATICenemySpeed;
		if(speed == 0.1f)
			rigidbody.drag = 2;
		
		//handle the acceleration
		rigidbody.AddForce (navNeedle.transform.forward * speed);
		}
	}

	public virtual void ActivateRepel () {
		repelState = 0;
		tr = transform;
		dir = transform.forward;
		targetObject = GameObject.FindWithTag("Player");
	}
	
	/// <summary>
	/// repelSpeed is 128 minus 16 times the distance to the player. At 3 units it is 80; at 8 units
	/// or more it clamps to 0. The first cycle lasts 3 seconds in state 2 and later ones 2 seconds.
	/// </summary>
	public virtual void Repel () {
		navNeedle.gameObject.transform.LookAt (targetObject.transform);
		
		if(repelState == 0){
			rigidbody.drag = 4;
			repelState ++;
		}else if (repelState == 1){
			rigidbody.drag = 0;
			repelState ++;
		}else if (repelState == 2){
		  repelSpeed = 128 - ((tr.position - targetObject.transform.position).magnitude * 16);
		  if(repelSpeed < 0) repelSpeed = 0;
		  rigidbody.AddForce (navNeedle.transform.forward * -repelSpeed);
		  if (delayRepelStateSwitch > 0){
			  delayRepelStateSwitch -= Time.deltaTime * 1;
		  }else{
			  delayRepelStateSwitch = 2;
			  repelState = 0;
			  repelling = false;
		  }
		}
	}

	public virtual void FinishedTurning () {
		turning = false;
	}

	public virtual void OnCollisionEnter (Collision collision) {
		// isGrounded is never cleared in this class, so after the first ground contact it stays
		// true.
		if(collision.transform.CompareTag("Ground"))
			isGrounded = true;
		
		// Reverses the heading within 0.1 s. A turnAgainDelay of 4 keeps the turning flag and its
		// drag for 4 seconds.
		if(collision.transform.CompareTag("enemyBounds")){
			turnAgainDelay = 4.0f;
			nuDirection -= 180;
			
			iTween.RotateTo (navNeedle.gameObject, iTween.Hash("y", nuDirection,
	    						"time", 0.1f,
	    						"delay", 0.0f,
	    						"space", "self",
	    						"easetype", "easeInOutSine",
	    						"looptype", "none"));
			turning = true;
			turnTimer = INITturnTimer;
		}
	}
	
	
	/// <summary>
	/// As a coroutine, this must be started with StartCoroutine. With a chain total of 3 the pitch
	/// is 0.7.
	/// </summary>
	public virtual System.Collections.IEnumerator Respawn () {
		enemySpawnManager.SendMessage ("SubtractEnemy", SendMessageOptions.DontRequireReceiver);
		rigidbody.drag = 4;
		
		if(director.STATICteleporterMode){
			audio.pitch = 0.4f + (ScoreManager.STATICpointsChainTotal * 0.1f);
			audio.Play();
		}
		
		yield return new WaitForSeconds (0.75f);
		
		
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
		countdownTimer.SendMessage ("AddOnSeconds", director.STATICAddOnSecondsFromEnemy);
		
		// The label is placed at the fixed world position (520, 42, 0). An add-on of 5 seconds
		// with a chain of 3 reads "+15secs".
		if(ScoreManager.STATICpointsChainTotal > 0){
			Transform textOBJ = (Transform)Instantiate (timeAddOn, 
				new Vector3 (
					520, //left on screen
					42, //down on screen
					0), //z plane
				Quaternion.Euler(0, 0, 0) //rotation
			);
		  (textOBJ.gameObject.GetComponent(typeof(TextMesh)) as TextMesh).text =
				"+" + (director.STATICAddOnSecondsFromEnemy * ScoreManager.STATICpointsChainTotal).ToString () + "secs";
		}		
		
		// Destroys the parent 0.25 s later, so the whole enemy rig is removed, not just this ball.
		Destroy (transform.parent.gameObject, 0.25f);
	}
	
	
}
