/*
 * When a Player-tagged object touches it, it ends any running hammer mode, starts a new one
 * through the static flag, plays the pickup sound and destroys itself.
 */
using System;
using UnityEngine;

[Serializable]
public class pickupMop : MonoBehaviour
{
	public GameObject player;
	public AudioClip[] sounds = new AudioClip[0];
	private Vector3 soundPos = Vector3.zero;

	public virtual void Awake()
	{
		player = GameObject.FindGameObjectWithTag("Player");
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.CompareTag("Player"))
		{
			player.transform.SendMessage("killHammerMode", SendMessageOptions.DontRequireReceiver);
			PlatformerController.STATIChammerMode = true;
			soundPos = transform.position;
			// z 88 tags this sound. killHammerMode destroys AudioSources at that depth, so the
			// sound stops when hammer mode ends; it is called before the clip is made so the new
			// sound survives.
			soundPos.z = 88;
			AudioSource.PlayClipAtPoint(sounds[0], soundPos, 0.7f);
			UnityEngine.Object.Destroy(gameObject);
		}
	}

	public virtual void Update()
	{
	}
}
