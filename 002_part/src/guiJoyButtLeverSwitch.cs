using UnityEngine;
using System.Collections;

[System.Serializable]
public class guiJoyButtLeverSwitch : MonoBehaviour {
	public GameObject buttCam;
	public float buttDelay = 0.5f;
	public bool canStartUpdateLoop;
	GameObject transitionFade;
	public bool thisIsActiveBool;
	public int visState;
	public GameObject buttonGlow;
	public Vector3 lerpVal;
	public float lerpValMin = 0.4f;
	public float lerpValMax = 0.5f;
	public Vector3 init_lerpVal;
	public bool myBoolIsTrue = false;
	public bool isUpButton = true;
	
	public Texture[] graphics = new Texture[2];
	public AudioClip[] sounds = new AudioClip[0];	
	
	public virtual void Awake (){

	}

	public virtual void Start (){
		buttCam = GameObject.Find("_hudCameraPerspective");
		buttonGlow.SetActive(false);
		// graphics must hold at least one texture.
		renderer.material.mainTexture = graphics[0];
		gameObject.GetComponent< thisIsActive >().enabled = false;
		Invoke("DelayedStart", 0.5f);


	}

	/// <summary>
	/// This is where we setup any data that needs to be setup after the iPhone resolution has been changed
	/// </summary>
	public virtual void DelayedStart (){
		// The parent scale is read half a second after Start, overwriting the Inspector min and
		// max. The rest size becomes lerpValMin and the pressed size is 25% larger, e.g. 0.8 rest
		// gives 1.0 pressed.
		lerpVal = transform.parent.transform.localScale;
		init_lerpVal = lerpVal;
		lerpValMin = lerpVal.x;
		lerpValMax = lerpVal.x+lerpVal.x * 0.25f;
		//canStartUpdateLoop = true automatically allows the update() function update controls:
		canStartUpdateLoop = true;
	}


	public virtual void Update (){
		// for scrips that should be paused... give 'em these lines too
		if (gameplayDirector.STATICgamePaused) return;
		//this stops ANY JOY BUTTON ACTION UNTIL THIS SCRIPT GIVES THE THUMBS UP
		if(!canStartUpdateLoop)
			return;
		//TOUCHES
		//if THIS button script is on OFF (thisIsActiveBool == false), then do this:
		if(!thisIsActiveBool)
		{
			// New touches are ignored while the button is on, so a held finger cannot restart the
			// press.
			if(Input.touchCount >= 1)
			{
				int x = 0; //a variable to store the loops in
				while(x < Input.touchCount){
					
					if(Input.GetTouch(x).phase == TouchPhase.Began)
					{
						Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
						RaycastHit hit;
						if(Physics.Raycast(ray, out hit, 1000))
						{
							//if THIS collider tag is the same as whatever the raycaster (finger touch position in 3D space)
							if(hit.collider.gameObject.CompareTag(gameObject.tag))
							{
								// Touch presses last 0.2 s. Editor clicks use the Inspector value
								// only until the first touch sets this.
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
			
				// Each frame closes 10% of the remaining gap, e.g. 1.0 toward 0.8 gives 0.98, then
				// 0.962. Both x and y take lerpVal.x, so the parent's x and y scale become equal.
				lerpVal.x = Mathf.Lerp(lerpVal.x, lerpValMin,  0.1f);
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


			// Fire goes out once per press, because state 2 holds until release.
			gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
			visState ++;
		}
		else if(visState == 2)
		{
				lerpVal.x = Mathf.Lerp(lerpVal.x, lerpValMax,  0.1f);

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
	/// Mouse clicks act only in the editor; on a device only touches press it.
	/// </summary>
	public virtual void OnMouseDown (){
		if(Application.isEditor)
			StartCoroutine(ButtonPressed());
	}

	/// <summary>
	/// EveryplayManager reads the thisIsActive enabled flag as pressed, so it and thisIsActiveBool
	/// are always set and cleared together.
	/// </summary>
	public virtual IEnumerator ButtonPressed (){
		gameObject.GetComponent< thisIsActive >().enabled = true;
		thisIsActiveBool = true;
		yield return new WaitForSeconds(buttDelay);
		gameObject.GetComponent< thisIsActive >().enabled = false;
		thisIsActiveBool = false;

	}
	
	public virtual void Main (){
	}
}
