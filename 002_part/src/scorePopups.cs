/*
 * Pops a score object up to ScaleOnTo with easeInOutCubic, keeps it for onDurationTime seconds,
 * then scales it to ScaleOffTo and destroys it. iTween calls fullyOn when the first tween ends,
 * which starts the countdown in Update. After the second tween it calls allComplete, which removes
 * the object.
 */
using UnityEngine;

[System.Serializable]
public class scorePopups : MonoBehaviour{
	public Vector3 ScaleOnTo = new Vector3(1, 1, 1);
	public Vector3 OriginalScale = new Vector3(0, 0, 0);
	public Vector3 ScaleOffTo = new Vector3(1, 1, 1);
	public float onTime;
	public float offTime;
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
			// With onDurationTime at zero or less, the shrink starts on the first frame after
			// fullyOn.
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
		 iTween.Stop(gameObject);
		 iTween.ScaleTo(gameObject, iTween.Hash("scale", ScaleOnTo, "time", onTime, "oncomplete", "fullyOn", "easetype", iTween.EaseType.easeInOutCubic));
	}
	
	 public virtual void  iTweenOff (){
		 iTween.Stop(gameObject);
		 iTween.ScaleTo(gameObject, iTween.Hash("scale", ScaleOffTo, "time", offTime, "oncomplete", "allComplete"));
	}
	
	 public virtual void  fullyOn (){
		canTweenOff = true;
	}
	
	 public virtual void  allComplete (){
		Destroy(gameObject);
	}
	
	public virtual void Main (){
		
	}
}
