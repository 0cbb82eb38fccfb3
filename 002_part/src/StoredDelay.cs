/*
 * Keeps a delay value and copies its inspector setting into INITdelay at Start.
 */
using System;
using UnityEngine;

[Serializable]
public class StoredDelay : MonoBehaviour
{
	public float delay = 4f;
	private float INITdelay;

	public virtual void Start()
	{
		INITdelay = delay;
	}

	public virtual void Update()
	{
	}
}
