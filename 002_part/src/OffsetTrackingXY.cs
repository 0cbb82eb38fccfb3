using UnityEngine;

//Follow an object over X and Y axes with an offset
[System.Serializable]
public class OffsetTrackingXY : MonoBehaviour 
{
	public Transform target; //the target to follow
	
	private Transform thisTransform; //the thing being tracked
    public Vector3 myStartPos;          //the thing's initial position
	public Vector3 myOffsetPos;         //the offset
		
	public float smoothTime = 0.3f;    //time to smooth the movement
	public bool canSmoothX = true;        //yes or no to smoothing movement on the X
	public bool canSmoothY = true;        //yes or no to smoothing movement on the Y
	/// <summary>
	/// SmoothDamp state carried between steps; only x and y are used.
	/// </summary>
	public Vector2 velocity;   //grab the velocity which is auto-called
	
	public bool useGrid;            //use a grid for snapping objects
	/// <summary>
	/// Must not be zero, because x is divided by it.
	/// </summary>
	public float grid_scale = 0.0742f;  //calculates the grid offset
	
	//gather all transform info needed
	public virtual void Start()
	{
		thisTransform = transform;
        myStartPos = thisTransform.position;
		// The offset is fixed here, so target must already be assigned. Example: target at (5,2)
		// and this object at (3,1) give an offset of (2,1), and the object then trails toward the
		// target minus (2,1).
		myOffsetPos = target.position - myStartPos;
	}
	
	//track the target's position at every fixed frame
	public virtual void FixedUpdate()
	{
		//skip if the thing being tracked has been deleted
		if (!target) return;
			
		//store the new position of this object
		Vector3 newPos = thisTransform.position;
		
		//if the object is being actively tracked on the X
		if (canSmoothX)
		{
			//recalculates the new position
			var targetX = Mathf.SmoothDamp(thisTransform.position.x, target.position.x - myOffsetPos.x, ref velocity.x, smoothTime);	
			newPos.x = targetX; //the x position is reset to its new position
			// Each axis is written back at once. z always keeps its current value.
			transform.position = newPos; //sets the actual object animation to use the new animation data
		}
		else
		{
			//recalculates the new position
			var targetX = target.position.x - myOffsetPos.x;	
			newPos.x = targetX; //the x position is reset to its new position
			transform.position = newPos; //sets the actual object animation to use the new animation data
		}
			
		//if the object is being actively tracked on the Y
		if (canSmoothY)
		{
			//recalculates the new position
			var targetY = Mathf.SmoothDamp(thisTransform.position.y, target.position.y - myOffsetPos.y, ref velocity.y, smoothTime);
			newPos.y = targetY; //the y position is reset to its new position
			transform.position = newPos; //sets the actual object animation to use the new animation data
		}
		else 
		{
			//recalculates the new position
			var targetY = target.position.y - myOffsetPos.y;
			newPos.y = targetY; //the y position is reset to its new position
			transform.position = newPos; //sets the actual object animation to use the new animation data
		}
		
		//if the player wants to use a snap grid
		if (useGrid)
		{
			//store the new position 0
			Vector3 gridPos = thisTransform.position;
			//snap the gridPOs to the new position
			transform.position = new Vector3((Mathf.Round(gridPos.x / grid_scale) * grid_scale), gridPos.y, gridPos.z);
		}
	}
}
