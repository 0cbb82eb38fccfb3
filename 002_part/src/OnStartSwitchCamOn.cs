using UnityEngine;

//turn on a cam if a tag is added
[System.Serializable]
public class OnStartSwitchCamOn : MonoBehaviour
{
	// Use this for initialization
	public virtual void Start ()
	{
		((Camera)gameObject.GetComponent(typeof(Camera))).enabled = true;
		// Runs once: enables the Camera on this object, then removes this component. A Camera must
		// be on the same object.
		Destroy(this);
	}
}
