using UnityEngine;

[System.Serializable]
public class StayIn2DPlane : MonoBehaviour {


	
	/// <summary>
	/// Resets z to 0 on every physics step so physics moves never leave the plane.
	/// </summary>
	public virtual void FixedUpdate(){
		int finalVal = 0;
		Vector3 vect3Temp = transform.position;
		vect3Temp.z = finalVal;
		transform.position = vect3Temp;
	}

	public virtual void Main(){}
}
