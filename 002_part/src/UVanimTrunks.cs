/*
 * Scrolls the shared main texture in steps while this renderer is enabled and visible, like a
 * plain UV scroller. Each step's size follows the player's vertical force from
 * PlayerCharacter.use, so the scroll speeds up or slows with it.
 */
using System;
using UnityEngine;

[Serializable]
public class UVanimTrunks : MonoBehaviour
{
	public float scrollSpeed = 0.5f;
	private float init_scrollSpeed = 0.5f;
	public bool u;
	public bool v;
	public float offset;
	public float frameDelay = 1f;
	private float INITframeDelay = 1f;
	public bool visible;

	public virtual void Start()
	{
		init_scrollSpeed = scrollSpeed;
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
			// Speed scales with moveYForce over 64. For example, a force of 64 keeps the inspector
			// speed and 32 halves it.
			scrollSpeed = init_scrollSpeed * (PlayerCharacter.use.moveYForce / 64);
			offset += scrollSpeed * Time.timeScale;
			frameDelay = INITframeDelay;
		}
		offset %= 1;
		if (u == true && v == true)
		{
			// sharedMaterial changes the material asset itself, so every renderer using it scrolls
			// together.
			renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, offset));
		}
		else if (u == true)
		{
			renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(offset, 0));
		}
		else if (v == true)
		{
			renderer.sharedMaterial.SetTextureOffset("_MainTex", new Vector2(0, offset));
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
