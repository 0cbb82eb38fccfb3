/*
 * Collects a rivet when the Player touches it. It counts the rivet in Director.STATICrivetCount,
 * adds 100 points, spawns a score popup reading 100 one unit above, plays a sound and destroys
 * itself. Unity runs this IEnumerator OnTriggerEnter as a coroutine, which allows the key rivet's
 * wait.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class pickupRivet : MonoBehaviour
{
	public GameObject player;
	public bool keyRivet;
	public Transform scorePopup;
	public AudioClip[] sounds = new AudioClip[0];

	public virtual void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual IEnumerator OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			// A key rivet is ignored, and stays collectable, until 8 rivets are counted. At a
			// count of 7 nothing happens; at 8 it is taken and the count becomes 9.
			if (keyRivet && Director.STATICrivetCount < 8)
			{
				yield break;
			}
			Director.STATICrivetCount++;
			ScoreManager.STATICaddPoints(100);
			Transform scoreOBJ;
			scoreOBJ = (Transform)UnityEngine.Object.Instantiate(scorePopup, new Vector3(transform.position.x, transform.position.y + 1f, transform.position.z), Quaternion.identity);
			((TextMesh)scoreOBJ.gameObject.GetComponent(typeof(TextMesh))).text = "100";
			AudioSource.PlayClipAtPoint(sounds[0], transform.position, 0.7f);
			if (keyRivet)
			{
				// A key rivet stays in the scene 3 s before it is destroyed, its trigger off so it
				// is not collected again.
				collider.enabled = false;
				yield return new WaitForSeconds(3f);
			}
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
	}
}
