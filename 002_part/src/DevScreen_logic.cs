using UnityEngine;
using System.Collections;

///this script is used for pre loading scenes before the actual game begins
///it's a good way to show a progress bar whilst files are being loaded
///setting loading times for demo purposes etc.
[System.Serializable]
public class DevScreen_logic : MonoBehaviour {
	bool faded;
	public GameObject GameCenterManagerObj;
	public int nextStageToLoad = 1;
	public AudioClip[] sounds = new AudioClip[0];

	public float myDelay = 1.0f;
	public float iPad4delay = 2.0f;

	public virtual void Awake (){

	}

	public virtual void Start (){
		Invoke("ConnectAccount", 0.5f);
	}
	public virtual void ConnectAccount(){
		// If no object carries this tag, no message is sent.
		GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		if(GameCenterManagerObj)
			GameCenterManagerObj.SendMessage("ConnectAccount", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Update (){

		if(myDelay <= 0){
			if(!faded) StartCoroutine(LoadNextLevel());
			faded = true;
		}else{
			myDelay -= 1* Time.deltaTime;
		}

	}
	public virtual void OnGUI (){
		//scale everything on the screen
		//NEW LAYOUT FOR IPAD 4 + retina + iphone 3,4
		GUIUtility.ScaleAroundPivot(new Vector2(Screen.width/250f, Screen.height/211f), Vector2.zero);
	}
	
	
	
	public virtual IEnumerator LoadNextLevel(){
		//after a certain time we display the GUI over the scene black image
		transitionsManager.STATICtransitionActivate = true;
		transitionsManager.STATICtransitionShouldBeShown = true;
		yield return new WaitForSeconds(1.0f);
		// Loads the next scene in build order after a 1 s wait that lets the transition cover the
		// screen.
		Application.LoadLevel(Application.loadedLevel + 1);
	}


	public virtual void Main (){
	}
}
