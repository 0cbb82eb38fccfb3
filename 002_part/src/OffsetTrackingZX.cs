/*
 * Makes this object trail a target on X and Z only, keeping the offset captured in Start and
 * easing each axis with SmoothDamp every physics step, while Y stays fixed.
 */
using UnityEngine;

[System.Serializable]
public class OffsetTrackingZX : MonoBehaviour
{
	public Transform target;
	Transform thisTransform;
	public Vector3 myStartPos;
	public Vector3 myOffsetPos;
	public float smoothTime = 0.3f;
	/// <summary>
	/// Its y component carries the Z-axis velocity.
	/// </summary>
	public Vector2 velocity = Vector2.zero;

	// ===== using Unity API =====

	void Start()
	{
		thisTransform = transform;		
		myStartPos = transform.position;
		// Measured once, so target must be assigned before Start.
		myOffsetPos = target.position - myStartPos;
	}

	void FixedUpdate()
	{
		if (!target) return;
		var new_x = Mathf.SmoothDamp(thisTransform.position.x, target.position.x - myOffsetPos.x, ref velocity.x, smoothTime);
		thisTransform.position = new Vector3(new_x, thisTransform.position.y, thisTransform.position.z);
		var new_z = Mathf.SmoothDamp(thisTransform.position.z, target.position.z - myOffsetPos.z, ref velocity.y, smoothTime);
		thisTransform.position = new Vector3(thisTransform.position.x, thisTransform.position.y, new_z);
	}
}
