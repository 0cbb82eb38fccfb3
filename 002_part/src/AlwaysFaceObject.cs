using UnityEngine;

//ASSIGN LOOKAT OBJECT TO FORCE
[System.Serializable]
public class AlwaysFaceObject : MonoBehaviour 
{
	public Transform lookatObj;

	// Update is called once per frame
	public virtual void LateUpdate () {
		// Runs only while this object's renderer is visible. lookatObj has to be assigned in the
		// inspector.
		transform.LookAt(lookatObj);	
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
