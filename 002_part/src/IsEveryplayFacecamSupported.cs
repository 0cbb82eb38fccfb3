/*
 * Destroys its GameObject at Start when the check is on and Everyplay reports that facecam video
 * recording is unsupported.
 */
using UnityEngine;

[System.Serializable]
public class IsEveryplayFacecamSupported : MonoBehaviour {
	
	public bool checkDeviceIsSupported = true;
	
	public virtual void Start (){
		if(checkDeviceIsSupported){
			if(!Everyplay.SharedInstance.FaceCamIsVideoRecordingSupported())
			{
				Destroy(gameObject);
				return;
			}
		}
	}
	
	public virtual void Update () {
	
	}

	public virtual void Main (){

	}
}
