using UnityEngine;

[System.Serializable]
public class guiJoyButtRepeater : MonoBehaviour {
	public GameObject buttCam;
	public float buttDelay;
	public bool canStartUpdateLoop;
	GameObject transitionFade;
	public bool thisIsActiveBool;
	public int thisTouch;
	public int visState;
	public GameObject buttonGlow;
	public Vector3 lerpVal;
	public Vector3 init_lerpVal;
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
		// buttDelay starts at 0, so the button stays released every frame until a touch (or, in the
		// editor, a click) renews the countdown.
		if(buttDelay <= 0)
			ButtonReleased();
		else
			buttDelay -= 1 * Time.deltaTime;
			
		//TOUCHES
		if(Input.touchCount >= 1)
		{
			int x = 0; //a variable to store the loops in
			while(x < Input.touchCount){
				// Every touch is checked each frame, even while on, so the Stationary and Moved
				// phases keep renewing the 0.2 s window.
				if(Input.GetTouch(x).phase == TouchPhase.Began)
				{
					Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, 1000))
					{
					if(hit.collider.gameObject.CompareTag(gameObject.tag))
					{
						ButtonPressed();
						buttDelay = 0.2f;
						thisTouch = x;
					}
				}
				}
				//REPEATER
				if(Input.GetTouch(x).phase == TouchPhase.Stationary)
				{
					Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, 1000))
					{
					if(hit.collider.gameObject.CompareTag(gameObject.tag))
					{
						ButtonPressed();
						buttDelay = 0.2f;
					}
				}
				}
				//REPEATER
				if(Input.GetTouch(x).phase == TouchPhase.Moved)
				{
					Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, 1000))
					{
					if(hit.collider.gameObject.CompareTag(gameObject.tag))
					{
						ButtonPressed();
						buttDelay = 0.2f;
					}
				}
				}
				
				// A finger lifting over the button releases it at once. Lifting elsewhere falls
				// back to the countdown.
				if(Input.GetTouch(x).phase == TouchPhase.Ended)
				{
					Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(x).position);
					RaycastHit hit;
					if(Physics.Raycast(ray, out hit, 1000))
					{
					if(hit.collider.gameObject.CompareTag(gameObject.tag))
					{
						ButtonReleased();
					}
				}
				}
				
				x = x + 1; //add 1 to X after looping once
			}//while loop ends here ie. checking all touches are completed
		}
		
		
		//BUTTONS
		if(visState == 0)
		{
			if(buttonGlow.activeSelf)
				buttonGlow.SetActive(false);
			
			

			// The rest size is the scale captured in DelayedStart. The pressed size is 25% larger,
			// e.g. 1.0 grows toward 1.25.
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

			
			
			// Fire is sent once per press even during a long hold, because state 2 lasts until
			// release.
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
	/// Mouse clicks act only in the editor.
	/// </summary>
	public virtual void OnMouseDown (){
		if(Application.isEditor){
			ButtonPressed();
			buttDelay = 0.2f;
		}
	}

	public virtual void ButtonReleased (){
		gameObject.GetComponent< thisIsActive >().enabled = false;
		thisIsActiveBool = false;
	}

	public virtual void ButtonPressed (){
		gameObject.GetComponent< thisIsActive >().enabled = true;
		thisIsActiveBool = true;
	}
	
	public virtual void Main (){

	}
}
