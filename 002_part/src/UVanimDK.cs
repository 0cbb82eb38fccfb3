/*
 * Scrolls this renderer's main texture in steps. While the renderer is enabled and on screen,
 * every frameDelay seconds the offset grows by scrollSpeed, wraps into 0–1, and is applied to U, V
 * or both.
 */
using System;
using UnityEngine;

[Serializable]
public class UVanimDK : MonoBehaviour
{
	public float scrollSpeed = 0.5f;
	public bool u;
	public bool v;
	public float offset;
	public float frameDelay = 1f;
	private float INITframeDelay = 1f;
	public bool visible;

	public virtual void Start()
	{
		INITframeDelay = frameDelay;
	}

	public virtual void Update()
	{
		if (!renderer.enabled)
		{
			return;
		}
		if (!visible)
		{
			return;
		}
		if (!(frameDelay <= 0))
		{
			frameDelay -= 1f * Time.deltaTime;
		}
		else
		{
			// The step is scaled by Time.timeScale, so scrolling halts at timeScale 0. scrollSpeed
			// 0.5 at scale 1 alternates offsets 0 and 0.5.
			offset += scrollSpeed * Time.timeScale;
			frameDelay = INITframeDelay;
		}
		offset %= 1;
		if (u == true && v == true)
		{
			// renderer.material works on this renderer's own material instance, so other objects
			// sharing the material are unaffected.
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, offset));
		}
		else if (u == true)
		{
			renderer.material.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		}
		else if (v == true)
		{
			renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
		}
	}

	public virtual void OnBecameVisible()
	{
		visible = true;
	}

	public virtual void OnBecameInvisible()
	{
		visible = false;
	}
}
