using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class cameraMatchFOV : MonoBehaviour {

	public GameObject target; // target for camera to match fov

	// Use this for initialization
	public virtual void Start (){

	}
	
	// Update is called once per frame
	public virtual void Update (){
		// Needs target set and carrying a camera, otherwise this throws each frame.
		camera.fieldOfView = target.camera.fieldOfView; // match the camera's field of view	
	}
	
	public virtual void Main (){
		
	}
}
