using UnityEngine;

/// <summary>
/// Turns to face Camera.main after the frame's movement. Runs only while a renderer on this object
/// is visible.
/// </summary>
[System.Serializable]
public class AlwaysFaceCamera : MonoBehaviour 
{
	// Update is called once per frame
	public virtual void LateUpdate () {
		transform.LookAt(Camera.main.transform);	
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
