/*
 * When a collider named like triggerObject enters this trigger, it enables the AudioSource fetched
 * from audioObject at Start and plays it if andPlaySound is set. Nothing happens while audioObject
 * is unset or inactive.
 */
using System;
using UnityEngine;

[Serializable]
public class TriggerAudioSource : MonoBehaviour
{
	public GameObject triggerObject;
	public GameObject audioObject;
	public AudioSource audioComp;
	public bool andPlaySound = true;

	public virtual void Start()
	{
		if (audioObject)
		{
			audioComp = (AudioSource)audioObject.GetComponent(typeof(AudioSource));
		}
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (!audioObject)
		{
			return;
		}
		// Objects are matched by name, not by reference, so any object with the same name also
		// triggers it.
		if (other.collider.name == triggerObject.name && audioObject.activeInHierarchy)
		{
			audioComp.enabled = true;
			if (andPlaySound)
			{
				audioComp.Play();
			}
		}
	}

	public virtual void Update()
	{
	}
}
