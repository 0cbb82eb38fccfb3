/*
 * Each frame casts a ray from the main camera through the mouse position, up to 1000 units, and
 * moves objectToFollowMe to the hit point's x and z while keeping its own height; when nothing is
 * hit it stays where it is.
 */
using UnityEngine;

[System.Serializable]
public class MouseFollow : MonoBehaviour{
	public Vector3 mousePos;
	public Transform objectToFollowMe;
	private Vector3 targetLoc;

	 public virtual void  Start (){

	}
	
	 public virtual void  Update (){
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		RaycastHit hit = new RaycastHit ();
		if (Physics.Raycast (ray,out hit, 1000.0f)) {
			targetLoc = hit.point;
			Vector3 followPos = objectToFollowMe.transform.position;
		 	followPos.x = targetLoc.x;
		 	objectToFollowMe.transform.position = followPos;
		 	followPos = objectToFollowMe.transform.position;
		 	followPos.z = targetLoc.z;
		 	objectToFollowMe.transform.position = followPos;
		 }
	}
	
	public virtual void Main (){
		
	}
}
