/*
 * Scales the object once to iTweenToScale with iTween. Start calls the empty reset, then Tween,
 * which waits iTweenDelay seconds and runs the scale over iTweenTime with the chosen ease and no
 * looping.
 */
using UnityEngine;
 
[System.Serializable]
public class iTweenScaleTo : MonoBehaviour {
	
	public Vector3 iTweenToScale = Vector3.zero;
	public float iTweenTime = 3.0f;
	
	public float iTweenLooktime;
	
	public float iTweenDelay = 2.0f;
	public string iTweenEasetype = "easeInOutSine";
	
	public bool loop;

	public virtual void Start () {
		reset ();
		Tween ();
	}
	
	public virtual void OnDrawGizmos () {}
	
	public virtual void Tween () {
		

	iTween.ScaleTo(gameObject, iTween.Hash("scale", iTweenToScale,
    						"time", iTweenTime,
    						"delay", iTweenDelay,
    						"space", "self",
    						"easetype", iTweenEasetype,
    						"looptype", "none"));
	}
	
	public virtual void reset () {
	}
	
	public virtual void kill () {
	}
	
	public virtual void complete () {

	}
}
