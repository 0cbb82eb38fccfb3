using UnityEngine;

//LOCKS ONTO STANDARD ANGLE ONCE
[System.Serializable]
public class AlwaysFaceForwards : MonoBehaviour 
{
	/// <summary>
	/// Local rotation taken in Awake.
	/// </summary>
	public Vector3 originalRotation;
	
	//INIT
	public virtual void Awake()
	{
		//STORE THE VECTOR3
		originalRotation = transform.localEulerAngles;
	}
	
	//ANGLE FIX
	public virtual void LateUpdate () 
	{	
		// Reapplied every LateUpdate while visible, undoing any local rotation change made earlier
		// in the frame. Parent rotation still applies.
		transform.localEulerAngles = originalRotation;
	}
	
	//IF SEEN, ENABLE SCRIPT
	public virtual void OnBecameVisible () 
	{
		enabled = true;
	}
	
	
	//IF NOT SEEN, DISABLE SCRIPT
	public virtual void OnBecameInvisible () 
	{
		enabled = false;
	}
}
