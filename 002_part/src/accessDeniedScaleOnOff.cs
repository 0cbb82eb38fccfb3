/*
 * Pops this object in and out with iTween. Start records the authored scale and shrinks the object
 * to iTweenZeroScale. AccessDeniedFire tweens it back up after iTweenOnDelay, the oncomplete
 * callback halfComplete then tweens it back down after iTweenOffDelay, and Complete destroys the
 * object if autoKill is set.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class accessDeniedScaleOnOff : MonoBehaviour
{
	public Vector3 iTweenZeroScale = Vector3.zero;

	public Vector3 iTweenOriginalScale = Vector3.zero;

	public float iTweenOnTime = 3f;

	public float iTweenOffTime = 3f;

	public float iTweenLooktime;

	public float iTweenOnDelay = 2f;

	public string iTweenScaleOnEasetype = "easeInOutSine";

	public float iTweenOffDelay = 2f;

	public string iTweenScaleOffEasetype = "easeInOutSine";

	public bool loop;

	public bool autoStart;

	public bool autoKill;
	
	public virtual void  Start (){
		
		reset();
		
		// The scale must be captured before shrinking, or the tween target would be zero.
		iTweenOriginalScale = transform.localScale;
		transform.localScale = iTweenZeroScale;
	}
	
	public virtual void  AccessDeniedFire (){
		TweenOn();
	}
	
	public virtual void  TweenOn (){
		
		Hashtable _h = new Hashtable();
		_h.Add("scale", iTweenOriginalScale);
		_h.Add("time", iTweenOnTime);
		_h.Add("delay", iTweenOnDelay);
		_h.Add("space", "self");
		_h.Add("easetype", iTweenScaleOnEasetype);
		_h.Add("looptype", "none");
		// iTween calls oncomplete by name on the tweened gameObject, so these strings must match
		// halfComplete and Complete.
		_h.Add("oncomplete", "halfComplete");
		
		iTween.ScaleTo(gameObject, _h);
	}
	
	public virtual void  TweenOff (){
		Hashtable _h = new Hashtable();
		_h.Add("scale", iTweenZeroScale);
		_h.Add("time", iTweenOffTime);
		_h.Add("delay", iTweenOffDelay);
		_h.Add("space", "self");
		_h.Add("easetype", iTweenScaleOffEasetype);
		_h.Add("looptype", "none");
		_h.Add("oncomplete", "Complete");
		
		iTween.ScaleTo(gameObject, _h);
	}
	
	public virtual void  reset (){
	}
	
	public virtual void  kill (){
	}
	
	
	//  callbacks
	
	public virtual void  halfComplete (){

		TweenOff();
		
	}
	
	public virtual void  Complete (){
		
		// Without autoKill the object stays at zero scale and can be fired again.
		if (autoKill) UnityEngine.Object.Destroy(gameObject);
		
	}
}
