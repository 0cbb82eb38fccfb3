/*
 * Makes this object sway back and forth around its starting rotation with looping iTween
 * rotations, one for each axis whose amount is nonzero. Awake first turns the object back by half
 * of each amount, and Tween then adds the full amount with pingPong looping, so the motion is
 * centred on the start pose. EaseType picks the curve: 0 easeInOutCubic, 1 easeOutCubic, 2
 * easeInCubic, 3 Bounce.
 */
using UnityEngine;

[System.Serializable]
public class iTweenAngleSway : MonoBehaviour{
	/// <summary>
	/// RotX, RotY and RotZ are the full sway range in degrees for each axis.
	/// </summary>
	public float RotX;
	public float RotY;
	public float RotZ;
	public float myStartRotX;
	public float myStartRotY;
	public float myStartRotZ;
	public int mySpace;
	public float TweenTime = 1.0f;
	public int EaseType;
	
	
	
	 public virtual void  Awake (){
		
		myStartRotX = transform.rotation.x;
		myStartRotY = transform.rotation.y;
		myStartRotZ = transform.rotation.z;
		
		// For RotY 30 the object starts at -15 degrees on its own y axis, swings to +15 and back,
		// forever.
		transform.Rotate (-(RotX*0.5f),-(RotY*0.5f),-(RotZ*0.5f),Space.Self);
		Tween ();
	}
	
	 public virtual void  Tween (){

		// Any other EaseType starts no tween, leaving the object turned back by half the amounts.
		if (EaseType == 0){
			if (RotX != 0){
				// All axes share TweenTime and zero delay, so they move in step.
				iTween.RotateAdd(gameObject, iTween.Hash("x", RotX, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic", "looptype", "pingPong"));
			}
			if (RotY != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("y", RotY, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic", "looptype", "pingPong"));
			}
			if (RotZ != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("z", RotZ, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic", "looptype", "pingPong"));
			}
		}
		else if(EaseType == 1){
			if (RotX != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("x", RotX, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeOutCubic", "looptype", "pingPong"));
			}
			if (RotY != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("y", RotY, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeOutCubic", "looptype", "pingPong"));
			}
			if (RotZ != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("z", RotZ, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeOutCubic", "looptype", "pingPong"));
			}			
		}
		else if(EaseType == 2){
			if (RotX != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("x", RotX, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInCubic", "looptype", "pingPong"));
			}
			if (RotY != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("y", RotY, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInCubic", "looptype", "pingPong"));
			}
			if (RotZ != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("z", RotZ, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInCubic", "looptype", "pingPong"));
			}
		}
		else if(EaseType == 3){
			if (RotX != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("x", RotX, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "Bounce", "looptype", "pingPong"));
			}
			if (RotY != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("y", RotY, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "Bounce", "looptype", "pingPong"));
			}
			if (RotZ != 0){
				iTween.RotateAdd(gameObject, iTween.Hash("z", RotZ, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "Bounce", "looptype", "pingPong"));
			}
		}
	}
	
	/// <summary>
	/// These visibility callbacks switch this component's enabled flag on when any camera sees the
	/// renderer and off when none does.
	/// </summary>
	public virtual void  OnBecameVisible (){
		enabled = true;
	}
	
	public virtual void  OnBecameInvisible (){
		enabled = false;
	}
	
	
	
	public virtual void Main (){
		
	}
}
