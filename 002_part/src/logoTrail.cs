/*
 * Moves an object back and forth along the path transforms with iTween. It waits initialDelay
 * seconds, then tweens ping-pong along the points, optionally orienting to the path. complete
 * starts a coroutine that destroys the parent three seconds later unless loop is set.
 */
using UnityEngine;
using System.Collections;
 
[System.Serializable]
public class logoTrail : MonoBehaviour {
	
	public Transform[] path;
	public float iTweenTime = 3.0f;
	
	public float iTweenLooktime = 0.6f;
	
	public float iTweenDelay;
	public float initialDelay;
	public bool iTweenOrient = true;
	public bool loop;

	public virtual void Start () {
		StartCoroutine(tween ());
	}
	
	/// <summary>
	/// Draws the path in the editor Scene view.
	/// </summary>
	public virtual void OnDrawGizmos () {iTween.DrawPath (path);}
	
	public virtual System.Collections.IEnumerator tween () {
		yield return new WaitForSeconds (initialDelay);
		
		iTween.MoveTo(gameObject, iTween.Hash("path", path,
    						"time", iTweenTime,
    						"delay", iTweenDelay,
    						"orienttopath", iTweenOrient,
    						"looktime", iTweenLooktime,
    						"easetype", "easeInOutSine",
    						"looptype", "pingPong"));
		
	}
	
	public virtual void reset () {
		// Snaps back to the first waypoint; path needs at least one entry.
		transform.position = path[0].transform.position;
	}
	
	public virtual System.Collections.IEnumerator kill () {
		yield return new WaitForSeconds (3);
		Destroy (transform.parent.gameObject);
	}
	
	public virtual void complete () {
		if(loop == false)
			StartCoroutine(kill ());
	}
}
