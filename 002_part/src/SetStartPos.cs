using UnityEngine;

//SYVEVEX REMABERED ANIM SYSTEM
[System.Serializable]
public class SetStartPos : MonoBehaviour 
{
	//stores the starting position
	public Vector3 startPos;
	
	//put put the object
	public virtual void Start () 
	{
		// Sets the world position once at Start, overriding where the object sits in the scene.
		transform.position = startPos;
	}
	
	//nothing yet
	public virtual void Update () 
	{
	
	}
}
