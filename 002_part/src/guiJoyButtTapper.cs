using UnityEngine;
using System.Collections;

[System.Serializable]
public class guiJoyButtTapper : MonoBehaviour {
	public GameObject buttCam;
	public float buttDelay = 0.5f;
	public bool canStartUpdateLoop;
	GameObject transitionFade;
	public bool thisIsActiveBool;

	public int visState;
	public GameObject buttonGlow;
	public Vector3 lerpVal;
	public Vector3 init_lerpVal;
	public bool thisIsSilent = false;
	public AudioClip[] sounds = new AudioClip[0];	
	
	public virtual void Awake (){
	}

	public virtual void Start (){
		buttonGlow.SetActive(false);
		gameObject.GetComponent< thisIsActive >().enabled = false;
		Invoke("DelayedStart", 0.5f);
	}

	/// <summary>
	/// This is where we setup any data that needs to be setup after the iPhone resolution has been changed
	/// </summary>
	public virtual void DelayedStart (){
		buttonGlow.SetActive(false);
		gameObject.GetComponent< thisIsActive >().enabled = false;
		lerpVal = transform.parent.transform.localScale;
		init_lerpVal = lerpVal;
		//canStartUpdateLoop = true automatically allows the update() function update controls:
		canStartUpdateLoop = true;
	}


	public virtual void Update (){
		// for scrips that should be paused... give 'em these lines too
		if (gameplayDirector.STATICgamePaused) return;
		//this stops ANY JOY BUTTON ACTION UNTIL THIS SCRIPT GIVES THE THUMBS UP
		if(!canStartUpdateLoop)
			return;
		//TOUCH BUTTON
		//if THIS button script is on OFF (thisIsActiveBool == false), then do this:
		if(!thisIsActiveBool)
		{
			if(Input.touchCount >= 1)
			{
				int x = 0; //a variable to store the loops in
				while(x < Input.touchCount){
					
					// Only the Began phase counts, so a resting or moving finger does not press
					// again.
					if(Input.GetTouch(x).phase == TouchPhase.Began)
					{
						Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
						RaycastHit hit;
						if(Physics.Raycast(ray, out hit, 1000))
						{
							//if THIS collider tag is the same as whatever the raycaster (finger touch position in 3D space)
							if(hit.collider.gameObject.CompareTag(gameObject.tag))
							{
								buttDelay = 0.2f;
								StartCoroutine(ButtonPressed());
							}
						}
					}
					
					x = x + 1; //add 1 to X after looping once
				}//while loop ends here ie. checking all touches are completed
			}
		}
		//BUTTONS
		if(visState == 0)
		{
			if(buttonGlow.activeSelf)
				buttonGlow.SetActive(false);
			
			
			
			// The rest size is the scale captured in DelayedStart. The pressed size is 25% larger,
			// e.g. 2.0 grows toward 2.5.
			lerpVal.x = Mathf.Lerp(lerpVal.x, init_lerpVal.x,  0.1f);
			Vector3 myVector = transform.parent.transform.localScale;
			myVector.x = lerpVal.x;
			transform.parent.transform.localScale = myVector;
			
			Vector3 myVectorY = transform.parent.transform.localScale;
			myVectorY.y = lerpVal.x;
			transform.parent.transform.localScale = myVectorY;
			
			if(thisIsActiveBool)
				visState ++;
			
			
		}
		else if(visState == 1)
		{
			if (!buttonGlow.activeSelf)
				buttonGlow.SetActive(true);
			
			
			
			gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
			visState ++;
		}
		else if(visState == 2)
		{
			lerpVal.x = Mathf.Lerp(lerpVal.x, init_lerpVal.x+init_lerpVal.x * 0.25f,  0.1f);
			Vector3 myVector = transform.parent.transform.localScale;
			myVector.x = lerpVal.x;
			transform.parent.transform.localScale = myVector;
			
			Vector3 myVectorY = transform.parent.transform.localScale;
			myVectorY.y = lerpVal.x;
			transform.parent.transform.localScale = myVectorY;
			
			if(!thisIsActiveBool)
			visState = 0;
		
		}
	}
	
	/// <summary>
	/// Unlike the other buttons, mouse clicks press it outside the editor too.
	/// </summary>
	public virtual void OnMouseDown (){
		StartCoroutine(ButtonPressed());
	}

	public virtual IEnumerator ButtonPressed (){
		gameObject.GetComponent< thisIsActive >().enabled = true;
		thisIsActiveBool = true;
		yield return new WaitForSeconds(buttDelay);
		gameObject.GetComponent< thisIsActive >().enabled = false;
		thisIsActiveBool = false;
		//using an AUDIOSOURCE IS NOT IDEAL FOR INSTANTIATE COMMAND - CUT off the clip mid way
		//sometimes the audio stutters as well. USE at your own risk!
		if(!thisIsSilent)
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 1.0f);
	}
	
	public virtual void Main (){
	}
}
