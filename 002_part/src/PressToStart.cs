/*
 * Shows a start button that springs in from an offset and sends message to messagee when Fire1 is
 * released. On ButtonPressed it hides itself and loads the next scene after one second. The button
 * stays hidden from Awake until Fire runs, which also unlocks input. Fire runs either after
 * autoFireDelay seconds when autoFire is set, or when something else calls it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PressToStart : MonoBehaviour{
	public Vector3 moveFromPos = Vector3.zero;
	public Vector3 startPos = Vector3.zero;
	public Texture normalTexture;
	public Texture hoverTexture;
	public Texture pressedTexture;
	public GameObject messagee;
	public string message = "ButtonPressed";
	
	public bool autoFire;
	public float autoFireDelay = 8.0f;
	public bool buttonIsOn;
	public bool buttonPressed;
	public string nextLevel = "nextLevelName";
	public string firstplayNextLevel = "firstplayNextLevelName";
	
	private int state;
		
	private GUITexture myGUITexture;
	public bool canUseControls;
	
	public AudioClip[] sounds = new AudioClip[0];

	
	 public virtual void  Awake (){
		renderer.enabled = false;
		startPos = transform.position;	
	}
	
	 public virtual void  Start (){
		
	 }
	
	 public virtual void  Update (){
			// buttonIsOn makes the automatic Fire happen only once; with autoFire off the delay
			// just runs out and nothing fires.
			if (buttonIsOn == false) 
			{
		    	if (autoFireDelay > 0) 
		    	{
		       		autoFireDelay -= 1 * Time.deltaTime;
		    	} 
		   		else 
		   		{
		      		if (autoFire == true){
		      			Fire();
		      			buttonIsOn = true;
		      		}
		    	}
		  	}
		if (canUseControls == true) {
		
			// Once ButtonPressed has run, later clicks are ignored.
			if (buttonPressed == true){
				return;
			}
		
			if (Input.GetButtonUp("Fire1")) {
				if (messagee){messagee.SendMessage(message, gameObject);}
				AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
			}
			
		 }
	}
	
	 public virtual void  Fire (){
		// The object starts at startPos plus moveFromPos and springs back to startPos over one
		// second.
		iTween.MoveFrom(gameObject, iTween.Hash("position", new Vector3 (startPos.x+moveFromPos.x, startPos.y+moveFromPos.y, startPos.z+moveFromPos.z), "time", 1, "delay", 0, "easetype", iTween.EaseType.spring, "looptype", iTween.LoopType.none, "oncomplete", "OnCompletely"));
		renderer.enabled = true;	
		canUseControls = true;
	 }
	
	 public virtual void  OnCompletely (){
		canUseControls = true;
	}
	
	 public virtual IEnumerator  ButtonPressed (){
		buttonPressed = true;
		renderer.enabled = false;
		yield return new WaitForSeconds (1.0f);
		
		// A highest sent score of zero selects firstplayNextLevel instead of nextLevel.
		if (LocalHighscoresManager.STATIChighestHighScoreSent == 0){Application.LoadLevel(firstplayNextLevel);}
		
		else{Application.LoadLevel(nextLevel);}
	}

	
	 public virtual void  Main (){
		myGUITexture = (GUITexture) GetComponent(typeof(GUITexture));
		
	}
}
