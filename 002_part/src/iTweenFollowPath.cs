/*
 * Moves its object along path with iTween, starting at the first point. When a run ends, iTween
 * calls complete by name. With loop set, complete waits two seconds and hides the trail. It then
 * snaps the object back, gives the parent a random yaw and tweens again after a random delay.
 * Without loop, the parent is destroyed three seconds later.
 */
using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public class iTweenFollowPath : MonoBehaviour {
	
	public Transform[] path ;
	public float iTweenTime = 3.0f;
	public float iTweenLooktime = 0.6f;
	public float iTweenDelay;
	public float initialDelay;
	public bool iTweenOrient = true;
	public bool loop;
	
	void  Start (){

		this.transform.position = path[0].transform.position;
		
		// The first run starts at once.
		iTweenDelay = 0;
		tween();
	}
	
	void OnDrawGizmos (){

		iTween.DrawPath(path);
	}
	
	
	
	public void  tween (){

		iTween.MoveTo(this.gameObject, iTween.Hash("path", path, "time" , iTweenTime, "delay" , iTweenDelay, "orienttopath" , iTweenOrient,"looktime" , iTweenLooktime, "easetype" , "easeInOutSine", "oncomplete", "complete"));
	}
	
	public void  reset (){

		
		transform.position = path[0].transform.position;
		if(((TrailRenderer)this.gameObject.GetComponent(typeof(TrailRenderer))))
				((TrailRenderer)this.gameObject.GetComponent(typeof(TrailRenderer))).enabled = true;
		// The integer overload excludes the max, so yaw is 0 to 359.
		int parentYaw = Random.Range(0, 360);
		Vector3 parentAngles = transform.parent.transform.localEulerAngles;
		parentAngles.y = parentYaw;
		transform.parent.transform.localEulerAngles = parentAngles;
	}
	
	public IEnumerator kill (){

		
		yield return new WaitForSeconds (3) ;
		Object.Destroy(this.transform.parent.gameObject);
	}
	
	public IEnumerator complete (){

		if (loop) {
			
			// The integer overload gives 1 to 9 seconds.
			iTweenDelay = Random.Range(1, 10);
			initialDelay = 0;
			yield return new WaitForSeconds (2);
			// The trail is off during the jump back, and reset turns it on only after moving, so
			// no streak is drawn.
			if(((TrailRenderer)this.gameObject.GetComponent(typeof(TrailRenderer))))
				((TrailRenderer)this.gameObject.GetComponent(typeof(TrailRenderer))).enabled = false;
			reset();

			tween();
		} else 
			StartCoroutine(kill());
	} 
}
