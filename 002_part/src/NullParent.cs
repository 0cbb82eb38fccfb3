using UnityEngine;

//NULL PARENT BUT WITH A DELAY
[System.Serializable]
public class NullParent : MonoBehaviour 
{
	public float delay; //delay for the start call back
	
	//DELAY SO THE PARENT HAS TIME TO MOVE
	public virtual void Start()
	{
		Invoke("DelayedStart", delay);
	}
	
	//UNPARENT THE OBJECT
	public virtual void DelayedStart()
	{
		// Detaches after delay seconds. The world position is kept, so the object stays where the
		// parent left it.
		transform.parent = null;
	}
}
