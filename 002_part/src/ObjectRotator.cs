/*
 * Spins the object on each physics step at RotX, RotY and RotZ degrees per second, scaled by the
 * frame time.
 */
using UnityEngine;

[System.Serializable]
public class ObjectRotator : MonoBehaviour {
	public float RotX = 0;			//rotate over X axis
	public float RotY = 45;			//rotate over Y axis
	public float RotZ = 0;

	public float myStartRotX;
	public float myStartRotY;
	public float myStartRotZ;
	public int mySpace = 0;

	public virtual void Awake (){
		//initial value:
		myStartRotX = transform.eulerAngles.x;
		myStartRotY = transform.eulerAngles.y;
		myStartRotZ = transform.eulerAngles.z;
	}

	
	public virtual void FixedUpdate (){
		// Only a value of 1 rotates around the object's own axes; 0, the default, and any other
		// value rotate around world axes.
		if(mySpace == 1)
			transform.Rotate(RotX * Time.deltaTime, RotY * Time.deltaTime, RotZ * Time.deltaTime, Space.Self);
		else
			transform.Rotate(RotX * Time.deltaTime, RotY * Time.deltaTime, RotZ * Time.deltaTime, Space.World);
	}

	public virtual void Main (){

	}
}
