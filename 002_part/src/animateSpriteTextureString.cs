/*
 * Animates another quad by swapping its main texture: every animSpeed seconds it steps through
 * animArray, whose values index mySprites. SetSpeed changes the step interval, and Update eases it
 * back toward the starting speed.
 */
using UnityEngine;

[System.Serializable]
public class animateSpriteTextureString : MonoBehaviour
{
	public GameObject spriteQuadObj;
	public Texture[] mySprites = new Texture[4];
	public float animTimer=1f;
	public float animSpeed=1f;
	public int[] animArray = new int[4];
	public int theAnimFrame;
	public int graphicToShow;
	
	public float originalSpeed;
	public bool returnToOriginalSpeed;

	public void Start()
	{
		spriteQuadObj.renderer.material.mainTexture = mySprites[0];
		originalSpeed = animSpeed;
	}
	
	public void SetSpeed(float newSpeed)
	{
		animSpeed = newSpeed;
	}
	public void ReturnToOriginalSpeed()
	{
		returnToOriginalSpeed = true;
	}
	
	public void Update()
	{
		UpdateSpriteGraphics();
		
		// Update recomputes this flag from the two speeds every frame, so it stays set while the
		// speeds differ.
		if(animSpeed == originalSpeed)
			returnToOriginalSpeed = false;
		else
			returnToOriginalSpeed = true;
		if(returnToOriginalSpeed)
			animSpeed = Mathf.Lerp(animSpeed, originalSpeed, 0.25f * Time.deltaTime);
	}
	
	public void UpdateSpriteGraphics()
	{
		if(animTimer > 0){
			animTimer -= 1 * Time.deltaTime;
		}else{
			animTimer = animSpeed;
			if(theAnimFrame < animArray.Length - 1){
				theAnimFrame ++;
			}else{
				theAnimFrame = 0;
			}
			graphicToShow = animArray[theAnimFrame];
		}
		// Assigned every frame, even when no step happened, so graphicToShow must always index
		// into mySprites.
		spriteQuadObj.renderer.material.mainTexture = mySprites[graphicToShow];
	}
}
