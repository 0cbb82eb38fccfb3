/*
 * Reacts when a collider tagged enemy enters this trigger while the director allows control. It
 * shakes the main camera along x and, if a messagee is assigned, sends it the configured message
 * with this game object as the argument. canScoreAgainTimer is loaded from the inspector value in
 * Start, zeroed, and counts down in Update.
 */
using UnityEngine;
 
[System.Serializable]
public class breachCollider : MonoBehaviour {
	public Transform scorePopup;
	public float popupDelay = 0.2f;

	public float canScoreAgainTimer;
	float INITcanScoreAgainTimer;

	public bool deflected = false;
	
	public int pointsToAward;
	public int bonusPoints;
	
	public float camShakeAmount = 1.5f;
	public float camShakeTime = 1.5f;
	
	public GameObject messagee;
	public string message = "ButtonPressed";
	
	public virtual void Awake () {
		
	}

	public virtual void Start () {
		INITcanScoreAgainTimer = canScoreAgainTimer;
		canScoreAgainTimer = 0;
	}

	public virtual void OnTriggerEnter (Collider other) {
		if(!director.canControl)
			return;
		
		if(other.transform.CompareTag ("enemy")){
			
			 iTween.ShakePosition(Camera.main.gameObject,
				 iTween.Hash("x", camShakeAmount,
				 	"time", camShakeTime,
							"delay", 0.0f,
							"onstart", "segmentStarted",
							"onstartparams","Shake started...",
							"onstarttarget", Camera.main.gameObject,
							"onupdate", "segmentUpdated",
							"onupdateparams", "shake",
							"onupdatetarget", Camera.main.gameObject,
							"oncomplete", "segmentComplete",
							"oncompleteparams", "shake stopped."));
			
		        if(messagee)
		          messagee.SendMessage(message, gameObject);
		}
	}

	public virtual void Update () {
		
		//count down to allow scoring again.
		if(canScoreAgainTimer > 0){
			// The timer is not clamped, so it can finish slightly below zero.
			canScoreAgainTimer -= 1 * Time.deltaTime;
		}
	}
	
	
}
