/*
 * Sways its object along local axes with ping-pong MoveAdd tweens, one per nonzero offset, only
 * when EaseType is 0.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class iTweenPositionSway : MonoBehaviour {
	
	public float RotX ;
	public float RotY ;
	public float RotZ ;
	public float myStartRotX ;
	public float myStartRotY ;
	public float myStartRotZ ;
	public int mySpace ;
	public float TweenTime= 1.0f;
	
	public int EaseType ;
	
	void  Start (){

		Vector3 startPosition = transform.localPosition;
		// With RotX 2, the start shifts by 0.7, so the sway runs between +0.7 and +2.7 from the
		// placed position.
		startPosition.x = transform.localPosition.x + RotX * 0.35f;
		transform.localPosition = startPosition;
		Tween();
	}
	
	public void  Tween (){

		if (EaseType == 0) {
		// Each nonzero axis gets its own endless pingPong tween, so several axes sway at once.
		if(RotX !=0) iTween.MoveAdd(this.gameObject, iTween.Hash("x", RotX, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic"  ,"looptype", "pingPong") );
		if(RotY !=0) iTween.MoveAdd(this.gameObject, iTween.Hash("y", RotY, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic","looptype", "pingPong"  ) );
		if(RotZ !=0) iTween.MoveAdd(this.gameObject, iTween.Hash("z", RotZ, "time", TweenTime, "delay", 0f, "space", "self", "easetype", "easeInOutCubic","looptype", "pingPong"  ) );
		}
	}
	
	public void  OnBecameVisible (){ }
	
	public void  OnBecameInvisible (){ }

}
