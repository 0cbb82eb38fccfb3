/*
 * Sets a collectible's starting x on a sine sway with a random phase when it wakes, and asks any
 * object tagged Player that touches its trigger to run OnDamage; nothing moves it after Awake.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[Serializable]
public class generalCollectibleSelfMover : MonoBehaviour {
	public float speed = 10.0f;
	public float waveMagnitude = 5.0f;
	public float waveSpeed = 2.0f;
	private float wave;
	private float originalX;
	private float pivotCompensation = -1.8f;
	public virtual void Awake() {
		originalX = transform.position.x;
		// Shallow means y of -100 or higher: y = -50 gives 0.5 and is shallow, while y = -150
		// gives 1.5 and takes the deep branch.
		var isShallow = -(transform.position.y / 100) <= 1;
		if (!(isShallow)) {
			wave = Random.Range(0f, 62.831856f) * 0.1f;
			Vector3 startPos = transform.position;
			float startX = pivotCompensation + originalX + Mathf.Sin(wave) * waveMagnitude;
			startPos.x = startX;
			transform.position = startPos;
			wave += Time.deltaTime * waveSpeed;
		} else {
			// Shallow objects draw from a tenth of the deep range, 0 to about 0.63, so they start
			// close to originalX - 1.8.
			wave = Random.Range(0f, 62.831856f) * 0.01f;
			Vector3 startPos = transform.position;
			float startX = pivotCompensation + originalX + Mathf.Sin(wave) * waveMagnitude;
			startPos.x = startX;
			transform.position = startPos;
			wave += Time.deltaTime * waveSpeed;
		}
	}
	public virtual void Update() {
	}
	public virtual void OnDamage() {
	}
	public virtual void OnTriggerEnter(Collider other) {
		var hitPlayer = other.gameObject.CompareTag("Player");
		if (hitPlayer) {
			other.gameObject.SendMessage("OnDamage", null);
		}
	}
	public virtual void Main() {
	}
}
