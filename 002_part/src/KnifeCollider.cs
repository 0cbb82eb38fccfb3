/*
 * Scores a thrown knife by the trigger it enters: it tells the knife's parent object what happened
 * through messages, and for target rings it works out a point value, waits, then adds points and
 * spawns a floating text popup. Start fills the ring table by scene object name, OnTriggerEnter
 * runs as a coroutine per trigger, and Update counts down the cooldown that stops a second award
 * soon after the first. The deflected flag is shared state: once a restraint or apprentice trigger
 * sets it, later ring hits give nothing.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KnifeCollider : MonoBehaviour {

	public Transform scorePopup;
	public float popupDelay = 0.2f;
	/// <summary>
	/// Cooldown in seconds after an award; the Inspector value is the reset length and the live
	/// value starts at zero.
	/// </summary>
	public float canScoreAgainTimer;
	float INITcanScoreAgainTimer;
	public bool deflected;
	public GameObject[] targetRings;
	public int pointsToAward;
	public int bonusPoints;

	public virtual void  Awake (){
		
	}
	
	public virtual void  Start (){
		// Keep the Inspector length before zeroing, so the first landing can score at once.
		INITcanScoreAgainTimer = canScoreAgainTimer;
		canScoreAgainTimer = 0;
		
		// Index equals ring rank: index 0 is worth 1 point and index 9 is worth 1000, matching the
		// chain in OnTriggerEnter.
		targetRings[0] = GameObject.Find("Cylinder0");
		targetRings[1] = GameObject.Find("Cylinder1");
		targetRings[2] = GameObject.Find("Cylinder2");
		targetRings[3] = GameObject.Find("Cylinder3");
		targetRings[4] = GameObject.Find("Cylinder4");
		targetRings[5] = GameObject.Find("Cylinder5");
		targetRings[6] = GameObject.Find("Cylinder6");
		targetRings[7] = GameObject.Find("Cylinder7");
		targetRings[8] = GameObject.Find("Cylinder8");
		targetRings[9] = GameObject.Find("Cylinder9");
	}
	
	public virtual IEnumerator  OnTriggerEnter ( Collider other  ){
		
		if (other.transform.CompareTag ("targetBalloon")) {
			// The bonus is drag scaled and truncated, e.g. drag 25 gives 2.5, stored as 2; bottles
			// below use drag unscaled.
			bonusPoints = (int)(other.rigidbody.drag * 0.1f);
		   other.transform.parent.SendMessage ("OnDeath", SendMessageOptions.RequireReceiver);
		   yield break;
		}
		if (other.transform.CompareTag ("targetBottle")) {
			bonusPoints = (int)other.rigidbody.drag;
		   other.transform.parent.SendMessage ("OnDeath", SendMessageOptions.RequireReceiver);
		   yield break;
		}
		if (other.transform.CompareTag ("targetApprenticeRestraint")) {
		   // No yield break here, so a trigger with several tags can still reach the checks below,
		   // but a deflected knife never scores on a ring.
		   this.transform.parent.SendMessage ("OnDeflected", SendMessageOptions.RequireReceiver);
		   deflected = true;
		}
		if (other.transform.CompareTag ("targetApprenticeCollider")) {
		   this.transform.parent.SendMessage ("OnDeflected", SendMessageOptions.RequireReceiver);
		   deflected = true;
		}
	
		if (other.transform.CompareTag ("targetMiss")) {
		   this.transform.parent.SendMessage ("OnMissed", SendMessageOptions.RequireReceiver);
		   // Reparent the knife to the hit object's parent so it sticks and moves with it.
		   this.transform.parent.parent = other.transform.parent;
		   this.transform.collider.enabled = false;
		   if (!audio.isPlaying) audio.Play ();
		}
		if (other.transform.CompareTag ("targetCollider")) {
			if (deflected) yield break;
			this.transform.parent.SendMessage ("OnLanded", SendMessageOptions.RequireReceiver);
			this.transform.parent.parent = other.transform.parent;
			this.transform.collider.enabled = false;
			if (!audio.isPlaying) audio.Play ();

			// pointsToAward persists between triggers, so a lower ring never lowers an earlier
			// value: with 500 already set, hitting ring 7 (100) still awards 500.
			int oldPointsToAward = pointsToAward;
			if (other.gameObject == targetRings[9]) pointsToAward = 1000;
			else if (other.gameObject == targetRings[8]) pointsToAward = 500;
			else if (other.gameObject == targetRings[7]) pointsToAward = 100;
			else if (other.gameObject == targetRings[6]) pointsToAward = 50;
			else if (other.gameObject == targetRings[5]) pointsToAward = 20;
			else if (other.gameObject == targetRings[4]) pointsToAward = 15;
			else if (other.gameObject == targetRings[3]) pointsToAward = 10;
			else if (other.gameObject == targetRings[2]) pointsToAward = 5;
			else if (other.gameObject == targetRings[1]) pointsToAward = 2;
			else if (other.gameObject == targetRings[0]) pointsToAward = 1;
			else pointsToAward = 0;
			if (pointsToAward < oldPointsToAward) pointsToAward = oldPointsToAward;

			// The cooldown is checked only after this delay, so a hit within the cooldown of the
			// last award adds no points.
			yield return new WaitForSeconds (popupDelay);
			if (canScoreAgainTimer <= 0) {
				//award points
				ScoreManager.STATICaddPoints (pointsToAward + bonusPoints);

				// The popup appears 4 units above the knife.
				Transform scoreOBJ = Instantiate(this.scorePopup, new Vector3(transform.position.x, transform.position.y + 4, transform.position.z), Quaternion.identity) as Transform;
				// E.g. 100 points with bonus 2 reads "$100 +$2!"; with no bonus just "$100".
				if (bonusPoints > 0) (scoreOBJ.gameObject.GetComponent(typeof(TextMesh)) as TextMesh).text = "$" + pointsToAward + " +" + "$" + bonusPoints + "!";
				else (scoreOBJ.gameObject.GetComponent(typeof(TextMesh)) as TextMesh).text = "$" + pointsToAward;

				// Child text meshes get the same text.
				Component[] textMeshes = scoreOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
				for (int i = 0; i<textMeshes.Length; i++) {
					if (bonusPoints > 0) (textMeshes[i].GetComponent(typeof(TextMesh)) as TextMesh).text = "$" + pointsToAward + " +" + "$" + bonusPoints + "!";
					else (textMeshes[i].GetComponent(typeof(TextMesh)) as TextMesh).text = "$" + pointsToAward;
				}

				canScoreAgainTimer = INITcanScoreAgainTimer;
				// Parent the popup to the target's parent so it follows the target.
				scoreOBJ.transform.parent = other.transform.parent;
			}
		}
	}
	
	public virtual void Update () {
		if (canScoreAgainTimer > 0) canScoreAgainTimer -= 1.0f * Time.deltaTime;
	}
	
}
