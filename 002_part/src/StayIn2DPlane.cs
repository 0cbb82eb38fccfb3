/*
 * Pins this object to the z = 0 plane after every physics step.
 */
using UnityEngine;

[System.Serializable]
public class StayIn2DPlane : MonoBehaviour {


	
	public virtual void FixedUpdate(){
		Vector3 position = transform.position;
		position.z = 0;
		transform.position = position;
	}

	public virtual void Main(){}
}
