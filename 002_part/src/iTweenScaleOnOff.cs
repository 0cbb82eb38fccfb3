using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class iTweenScaleOnOff : MonoBehaviour {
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
	public bool 		autoKill = false; //should the object delete itself once the itween action is complete (good for when you are using objects instead of actions)

	
	// use this for initialization
	public virtual void Start (){
		reset();
		// The original scale must be captured before the next line overwrites it; swapping the two
		// would make the grow tween target the zero scale.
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
		iTweenArgs["delay"] = iTweenOnDelay;
		iTweenArgs["space"] = "self";
		iTweenArgs["easetype"] = iTweenScaleOnEasetype;
		iTweenArgs["looptype"] = "none";
		// iTween calls halfComplete by name via SendMessage when the grow ends, which chains into
		// TweenOff; renaming that method breaks the chain.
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
		// Called by name when the shrink ends; with autoKill off the object stays at zero scale.
		iTweenArgs["oncomplete"] = "Complete";	
	
		iTween.ScaleTo(gameObject, iTweenArgs);
	}

	public virtual void reset (){
		
	}

	public virtual void kill (){
		
	}


	
	public virtual void halfComplete (){
		TweenOff();
	}
	
	/// <summary>
	/// Destroy only runs after the full grow and shrink sequence, roughly on delay plus time plus
	/// off delay plus off time, 10 seconds with the defaults.
	/// </summary>
	public virtual void Complete (){
		if( autoKill )
			Destroy( gameObject );
	}
	
	public virtual void Main (){
		
	}
}
