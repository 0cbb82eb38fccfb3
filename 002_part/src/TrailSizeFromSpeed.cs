/*
 * Fades the trail material's tint alpha with the player's vertical move force each frame.
 */
using UnityEngine;

[System.Serializable]
public class TrailSizeFromSpeed : MonoBehaviour 
{
	public TrailRenderer myTrail;
	public float myStartWidth;
	public float myEndWidth;
	public float mySpeed;
	public Material myMaterial;
	
	public void Start()
	{
		myTrail = (TrailRenderer) gameObject.GetComponent(typeof(TrailRenderer));
		myStartWidth = myTrail.startWidth;
		myEndWidth = myTrail.endWidth;
		myMaterial = myTrail.renderer.material;
	}
	
	public void Update()
	{
		// A force of 8 gives 0 and 72 gives 1; the alpha set below is half of that.
		mySpeed = (PlayerCharacter.use.moveYForce-8)/64;
		myMaterial.SetColor("_TintColor", new Color(1,1,1,mySpeed/2));
	}
}
