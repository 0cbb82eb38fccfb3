/*
 * Destroys its GameObject at Start when the check is on and Everyplay reports that recording is
 * unsupported.
 */
using UnityEngine;

[System.Serializable]
public class IsEveryplaySupported : MonoBehaviour {
	
	public bool checkDeviceIsSupported = true;
	
	public virtual void Start (){
		if(checkDeviceIsSupported){
			if(!Everyplay.SharedInstance.IsRecordingSupported())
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
