/*
 * Scrolls a texture offset on one renderer material at a fixed rate while any camera sees the
 * object.
 */
using UnityEngine;

[System.Serializable]
public class UVanim : MonoBehaviour 
{
	public bool visible;
	
	public int materialIndex = 0;
	public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
	public string textureName = "_MainTex";
	
	public Vector2 uvOffset = Vector2.zero;
	
	public void Update()
	{
		if(visible == false)return;
		uvOffset += (uvAnimationRate * Time.deltaTime);
		// Modulo keeps each component within (-1, 1) so the accumulated offset never grows without
		// bound.
		uvOffset.x = uvOffset.x % 1;
		uvOffset.y = uvOffset.y % 1;
		
		if(renderer.enabled)
			renderer.materials[materialIndex].SetTextureOffset(textureName, uvOffset);
	}
	
	public void OnBecameVisible() 
	{
		visible = true;
	}
	
	public void OnBecameInvisible() 
	{
		visible = false;
	}
	
}
