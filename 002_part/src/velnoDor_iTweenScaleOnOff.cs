/*
 * Hides the object at start by recording its authored local scale and then setting it to
 * iTweenZeroScale, and on Fire grows it back to that recorded scale with an iTween ScaleTo.
 * TweenOff shrinks it to the zero scale again. When each tween ends, iTween calls the method named
 * in oncomplete on this object: halfComplete after growing, Complete after shrinking.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class velnoDor_iTweenScaleOnOff : MonoBehaviour {
	public Vector3		iTweenZeroScale = Vector3.zero;
	public Vector3		iTweenOriginalScale = Vector3.zero;
	public float		iTweenOnTime = 3;
	public float		iTweenOffTime = 3;
	public float		iTweenLooktime = 0f;
	public float		iTweenOnDelay = 2; //delay before morphing
	public string		iTweenScaleOnEasetype = "easeInOutSine";
	public float		iTweenOffDelay = 2; //delay before morphing
	public string		iTweenScaleOffEasetype = "easeInOutSine";
	public bool 		loop = false;
	public bool 		autoStart = false; //should the object start activating it's itween action when the Start() method is called
	public bool 		autoKill = false;
	
	
	// use this for initialization
	public virtual void Start (){
		reset();
		// The scale must be read before the next line overwrites it, or TweenOn would grow the
		// object to the zero scale.
		iTweenOriginalScale = transform.localScale;
		transform.localScale = iTweenZeroScale;
		
		if( autoStart ){
			Fire();
		}
	}

	public virtual void Fire (){
		TweenOn();
	}
	
	public virtual void TweenOn (){
		Hash iTweenArgs = new Hash();


		iTweenArgs["scale"] = iTweenOriginalScale;
		iTweenArgs["time"] = iTweenOnTime;
		// With the defaults of 2 and 3, the object starts growing 2 seconds after the call and
		// reaches full size 5 seconds after it.
		iTweenArgs["delay"] = iTweenOnDelay;
		iTweenArgs["space"] = "self";
		iTweenArgs["easetype"] = iTweenScaleOnEasetype;
		iTweenArgs["looptype"] = "none";
		// iTween looks this method up by name, so renaming halfComplete breaks the callback
		// without a compile error.
		iTweenArgs["oncomplete"] = "halfComplete";	
	
		iTween.ScaleTo(gameObject, iTweenArgs);

	}
	
	public virtual void TweenOff (){
		Hash iTweenArgs = new Hash();
		
		
		iTweenArgs["scale"] = iTweenZeroScale;
		iTweenArgs["time"] = iTweenOffTime;
		iTweenArgs["delay"] = iTweenOffDelay;
		iTweenArgs["space"] = "self";
		iTweenArgs["easetype"] = iTweenScaleOffEasetype;
		iTweenArgs["looptype"] = "none";
		iTweenArgs["oncomplete"] = "Complete";	
	
		iTween.ScaleTo(gameObject, iTweenArgs);
	}

	public virtual void reset (){
		
	}

	public virtual void kill (){
		
	}


	public virtual void halfComplete (){

	}
	
	public virtual void Complete (){

	}
	
	public virtual void Main (){
		
	}
}
