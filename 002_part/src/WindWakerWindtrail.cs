/*
 * Flies this object along the path transforms with iTween, drawing a trail, and then either
 * repeats the flight or destroys its parent. Start places it at path[0], turns the parent to a
 * random heading and starts tween. At the end iTween calls complete, which either loops back
 * through reset and tween or starts kill.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class WindWakerWindtrail : MonoBehaviour{
	public Transform[] path;
	public float iTweenTime = 3.0f;
	public float iTweenLooktime = 0.6f;
	public float iTweenDelay;
	public float initialDelay;
	public bool iTweenOrient = true;
	public bool loop;
	public bool randomAngle = true;
	
	public TrailRenderer myTrail;


	 public virtual void  Start (){
	 	reset();
	 	
	 	StartCoroutine_Auto(tween()); //tween是协程的话后面一定要加这个
	 	
	 	myTrail = (TrailRenderer) gameObject.GetComponent(typeof(TrailRenderer));   
	}
	
	public virtual void OnDrawGizmos (){
		iTween.DrawPath(path);
	}
	
	public virtual IEnumerator tween (){
		yield return new WaitForSeconds(initialDelay);
		
		// Each flight waits a random whole 1 to 9 seconds after initialDelay.
		iTweenDelay = Random.Range(1,10);
		iTween.MoveTo(gameObject, iTween.Hash("path", path, "time", iTweenTime, "delay", iTweenDelay, "orienttopath", iTweenOrient, "looktime", iTweenLooktime, "easetype", "easeInOutSine", "oncomplete", "complete"));
	}

	 public virtual void  reset (){
	 	transform.position = path[0].transform.position;
	 	if (myTrail){myTrail.enabled = true;}
	 	if (randomAngle){
	 		var angle = Random.Range(0,360);
	 		Vector3 parentAngles = transform.parent.transform.localEulerAngles;
	 		parentAngles.y = angle;
	    	transform.parent.transform.localEulerAngles = parentAngles;
	    }
	
	}
	
	 public virtual IEnumerator  kill (){
		yield return new WaitForSeconds(3);
		Destroy(transform.parent.gameObject);
	 }
	
	 public virtual IEnumerator  complete (){
	 	if (loop == true){
	 		
		 	iTweenDelay = Random.Range(1,10);
		 	initialDelay = 0;
		 	
	 		// The trail is switched off before reset jumps back to path[0], and reset turns it on
	 		// again; later flights skip initialDelay.
	 		yield return new WaitForSeconds(2);
	 		myTrail.enabled = false;
	 		reset();
		 	StartCoroutine_Auto(tween());
	 	}
	 	else{
	 		StartCoroutine_Auto(kill());
	 	}
	}
	
	public virtual void Main (){
		
	}
}
