/*
 * Eases this object toward a target on the Y axis only, once per physics step, keeping the
 * vertical gap measured at Start; X and Z stay where they are.
 */
using UnityEngine;

//Follow an object over Y axis with smooth curve
[System.Serializable]
public class OffsetTrackingY : MonoBehaviour 
{
	public Transform target;
	
	private Transform thisTransform;
    public Vector3 myStartPos;
	public Vector3 myOffsetPos;
		
	public float smoothTime = 0.3f;
	public Vector2 velocity;
	
	public virtual void Start()
	{
		thisTransform = transform;
        myStartPos = thisTransform.position;
		// Offset is target minus start, so a target starting 2 units above keeps this object 2
		// below it.
		myOffsetPos = target.position - myStartPos;
	}
	
	public virtual void StopTracking()
	{
		Destroy(this);
	}
	
	public virtual void FixedUpdate()
	{
		//skip if there is no target
		if (!target) return;
		
			var targetY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y - myOffsetPos.y, ref velocity.y, smoothTime);
			
			var newPos = thisTransform.position;
			newPos.y = targetY;
			transform.position = newPos;
	}
}
