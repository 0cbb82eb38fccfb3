/*
 * Scales this object up to ScaleOnTo when it wakes, holds it for onDurationTime seconds, then
 * scales it to ScaleOffTo and deactivates it. The chain runs through iTween callbacks: fullyOn
 * arms the countdown in Update, and allComplete ends it. Ease names, times and delays are all set
 * from the inspector.
 */
using UnityEngine;

[System.Serializable]
public class advancedPopOnOff : MonoBehaviour{
	public Vector3 ScaleOnTo = new Vector3(1, 1, 1);
	public Vector3 OriginalScale = new Vector3(0, 0, 0);
	public Vector3 ScaleOffTo = new Vector3(1, 1, 1);
	public float onTime;
	public float offTime;
	public float onDelay;
	public float offDelay;
	public string onEaseType = "easeInOutCubic";
	public string offEaseType = "linear";
	
	public float onDurationTime;
	private float INITonDurationTime;

	
	public bool canTweenOff;
	
	public virtual void Start (){
		OriginalScale = transform.localScale;
	}
	
	public virtual void Awake (){
		INITonDurationTime = onDurationTime;
		iTweenOn();
	}
	
	public virtual void Update (){
		if (canTweenOff == true){
			if (onDurationTime > 0) {
				onDurationTime -= 1 * Time.deltaTime;
			} 
			else {
				iTweenOff();
				canTweenOff = false;
			}
		}
	}
	
	public virtual void  iTweenOn (){
		// Stopping first keeps an earlier scale tween on this object from fighting the new one.
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", ScaleOnTo, "time", onTime, "delay", onDelay, "oncomplete", "fullyOn", "easetype", onEaseType));
	}
	
	public virtual void  iTweenOff (){
		iTween.Stop(gameObject);
		iTween.ScaleTo(gameObject, iTween.Hash("scale", ScaleOffTo, "time", offTime, "delay", offDelay, "easetype", offEaseType, "oncomplete", "allComplete"));
	}
	
	public virtual void  fullyOn (){
		canTweenOff = true;
	}
	
	public virtual void  allComplete (){
   		gameObject.SetActive(false);
	}
	
	public virtual void Main (){
		
	}
}
