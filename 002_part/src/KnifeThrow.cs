/*
 * Drives a thrown knife: it moves forward each frame until it lands or misses, and reacts to the
 * OnLanded, OnMissed and OnDeflected messages sent by KnifeCollider. Landing or missing freezes
 * the rigidbody and, one second later, removes the knife camera and sets a PlayerControls flag.
 * Deflection turns the knife, enables gravity and slows its forward speed to zero.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class KnifeThrow : MonoBehaviour {

	public Transform grenadeBlast;
	public Transform knifeCam;
	public float bulletSpeed = 4.0f;
	public float lifeTimer = 4.0f;
	public bool hasLanded;
	public bool hasDeflected;
	public bool hasMissed;
	public AudioClip[] sounds = new AudioClip[0];

	public virtual void Start () {}

	public virtual void Update () {
		if (!hasLanded && !hasMissed) transform.position = transform.position + transform.forward * bulletSpeed * Time.deltaTime;

		if (lifeTimer > 0) lifeTimer -= 1.0f * Time.deltaTime;

		if (hasDeflected) {
			// At 100 units/s² the default speed of 4 hits zero in about 0.04 s, then clamps to
			// exactly 0.
			if (bulletSpeed > 0) bulletSpeed -= 100.0f * Time.deltaTime; else bulletSpeed = 0;
		}
	}

	public virtual void OnLanded () {
		// After a deflection a landing is ignored, so the knife stays under gravity.
		if (hasDeflected) return;
		if (!hasLanded) {
			hasLanded = true;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
		StartCoroutine(killKnifeCam());
	}

	public virtual void OnMissed () {
		if (!hasMissed) {
			hasMissed = true;
			rigidbody.useGravity = false;
			rigidbody.isKinematic = true;
		}
		StartCoroutine(killKnifeCam());
	}

	public virtual void OnDeflected () {
		if (hasDeflected) return;
		transform.localEulerAngles = new Vector3( transform.localEulerAngles.x, transform.localEulerAngles.y + 90, transform.localEulerAngles.z );
		// Integer Random.Range gives a pitch from 0 to 359 degrees.
		transform.localEulerAngles = new Vector3( Random.Range(0, 360), transform.localEulerAngles.y, transform.localEulerAngles.z );
		rigidbody.useGravity = true;
		if (!hasDeflected) hasDeflected = true;
		// Integer Random.Range(0, 4) picks index 0 to 3, so sounds needs at least four clips.
		AudioSource.PlayClipAtPoint(sounds[Random.Range(0, 4)], transform.position, 1.0f);
	}
	
	public virtual void OnCollisionEnter ( Collision collision  ){
	}

	public virtual void OnKilled () {
	}

	public virtual void OnDeath () {
	}

	/// <summary>
	/// Waits one second so the knife camera still shows the hit before it is destroyed.
	/// </summary>
	public virtual IEnumerator killKnifeCam () {
		yield return new WaitForSeconds(1.0f);
		Destroy(knifeCam.gameObject);
		PlayerControls.STATICwheelcamOff = true;
	}

}
