using UnityEngine;
using Boo.Lang;

/// <summary>
/// Drives the screen transition. Four panels slide between their Start positions and their target
/// transforms, and the flash overlay transitions[1] fades through a small state machine. Needs four
/// transitionPiece and four transitionPieceTarget entries, and at least two transitions.
/// </summary>
[System.Serializable]
public class transitionsManager : MonoBehaviour
{
	
	//AUTO-LOADED IN THE GE FILE
	[System.NonSerialized]
	public static transitionsManager use;
	
	
	//SETUP
	public Camera transitionCam;
	
	//FLAGS
	public bool transitionActivate;
	/// <summary>
	/// The static copy is the one that counts. FixedUpdate copies it into transitionActivate every
	/// step, so setting the instance field directly is overwritten.
	/// </summary>
	[System.NonSerialized]
	public static bool STATICtransitionActivate = false;
	public bool transitionShouldBeShown;
	/// <summary>
	/// Copied into transitionShouldBeShown every step, the same way as STATICtransitionActivate.
	/// </summary>
	[System.NonSerialized]
	public static bool STATICtransitionShouldBeShown = false;
	
	//SETUNGS
	public float transOutSpeed = 1;
	/// <summary>
	/// Speeds are in units per second for MoveTowards. Pieces 0 and 2 use 0.57 of transOutSpeed
	/// going out and 0.5 of transInSpeed coming back.
	/// </summary>
	public float transInSpeed = 2;
	
	//OBJS
	public Transform[] transitions;
	public Transform[] transitionPiece;
	public Transform[] transitionPieceTarget;
	
	//POSITION SETTINGS
	public Vector3[] startPos = new Vector3[4];					//stores the orignial position of each transition
	/// <summary>
	/// Alpha rises by 60 per second and falls by 40 per second. With a 0.02 s fixed step, fading in
	/// adds 1.2 and is clamped to 1 on the next step. Fading out goes 1, 0.2, -0.6, then is set to
	/// 0.
	/// </summary>
	public float theAlpha = 0.0f;					//stores the alpha value locally
	public bool canFlashScreen;					//pass TRUE to start the flashscreen
	public bool canQuickFlashScreen;	//pass TRUE to start the flashscreen
	/// <summary>
	/// Normal flash: 0 idle, 1 fade in, 2 hold, 3 fade out, 4 hide and reset. Quick flash: 6 fade
	/// in, 7 fade out, 8 hide and reset, with no hold. State 5 is skipped.
	/// </summary>
	public int myFlashState;					//the state of the flashscreen
	/// <summary>
	/// Counts down in seconds only during state 2, and is reset to init_theDelay when the hold
	/// starts and ends.
	/// </summary>
	public float theDelay = 0.2f;				//the length the flashscreen housl be on the screen
	/// <summary>
	/// Start overwrites this with theDelay, so the inspector value here has no effect.
	/// </summary>
	public float init_theDelay = 0.2f;			//the intial length the flashscreen housl be on the screen
	
	//INIT
	public virtual void Start () 
	{	
		// use stays null until this Start runs.
		use = this;
		// Rest positions are taken in world space once. The return slide always aims for these,
		// even if the panels are moved in the scene later.
		startPos[0] = transitionPiece[0].transform.position;
		startPos[1] = transitionPiece[1].transform.position;
		startPos[2] = transitionPiece[2].transform.position;
		startPos[3] = transitionPiece[3].transform.position;
			
		
		//SETUP FLASHSCREEN STUFF
		
		//set the alpha to zero, the default
		theAlpha = 0;
		//store the alpha value
		var tempAlpha = theAlpha;
		//store the alpha value of the flashscreen
		var tempColor = transitions[1].renderer.sharedMaterial.color;
		//set the alpha value of the flashscreen
		tempColor.a = tempAlpha;
		//send the alpha back to the flashscreen asset
		transitions[1].renderer.sharedMaterial.color = tempColor;
		
		//setup delay for use in loops
		init_theDelay = theDelay;
	}
	
	//CONTROLS THE FLASH SCREEN
	public virtual void FlashScreen()
	{
		//if the fade is ready
		if (myFlashState == 0)
		{
			//if the fadeout can begin
			if (canFlashScreen )
			{
				//proceed to the next step
				myFlashState++;
				//turn fadeout off so it cant be used again
				canQuickFlashScreen = false;
				// Both triggers are cleared here, so a normal flash wins when both are requested
				// in the same step.
				canFlashScreen = false;
			}
			
			//if the fadeout can begin
            if (canQuickFlashScreen)
            {
                //proceed to the next step
                myFlashState = 6;
                //turn fadeout off so it cant be used again
                canQuickFlashScreen = false;
                // The quick request is only read while the state is 0; a request made during a
                // flash waits until it ends.
                canFlashScreen = false;
            }
		}
		else
		{	
			//if the FLASHSCREEN is activated
			if (myFlashState == 1)
			{				
				//make sure the screen is visible
				transitions[1].gameObject.SetActive(true);
				
				//keep fading the fade asset
				if (theAlpha < 1.0f)
					theAlpha +=  60 * Time.deltaTime;
				else
				{
					//reset the fade to full alpha
					theAlpha = 1.0f;
				
					//set the delay timer to its orgianl value
					theDelay = init_theDelay;
					
					//proceed to next step
					myFlashState++;
				}
				
				//store the alpha value
				var tempAlpha = theAlpha;
				//store the alpha value of the flashscreen
				var tempColor = transitions[1].renderer.sharedMaterial.color;
				//set the alpha value of the flashscreen
				tempColor.a = tempAlpha;
				//send the alpha back to the flashscreen asset
				transitions[1].renderer.sharedMaterial.color = tempColor;
			}
			//delay used while on, only if quick state is false
            else if (myFlashState == 2)
            {

                //start delay
                if (theDelay > 0)
                    theDelay -= 1 * Time.deltaTime;
                else
                {
                    //proceed to next step
                    myFlashState++;

                    //set the delay timer to its orgianl value
                    theDelay = init_theDelay;
                }
            }
			else if (myFlashState == 3)
			{
				//start the process to fade the fade asset back out
				if (theAlpha > 0)
					theAlpha -=  40 * Time.deltaTime;
				else 
				{
					//reset the fade to zero
					theAlpha = 0;
					
					//proceed to next step
					myFlashState++;
				}
				
				//store the alpha value
				var tempAlpha = theAlpha;
				//store the alpha value of the flashscreen
				var tempColor = transitions[1].renderer.sharedMaterial.color;
				//set the alpha value of the flashscreen
				tempColor.a = tempAlpha;
				//send the alpha back to the flashscreen asset
				transitions[1].renderer.sharedMaterial.color = tempColor;
			}
			else if (myFlashState == 4)
			{
				//disable the FLASHSCREEN flash asset
				transitions[1].gameObject.SetActive(false);
		
				//reset the alpha to zero
				theAlpha = 0;
				//start the fade
				myFlashState = 0;
				
				//store the alpha value
				var tempAlpha = theAlpha;
				//store the alpha value of the flashscreen
				var tempColor = transitions[1].renderer.sharedMaterial.color;
				//set the alpha value of the flashscreen
				tempColor.a = tempAlpha;
				//send the alpha back to the flashscreen asset
				transitions[1].renderer.sharedMaterial.color = tempColor;
			}

            //QUICK FLASH STATES
            //if the FLASHSCREEN is activated quickly
            if (myFlashState == 6)
            {
                //make sure the screen is visible
                transitions[1].gameObject.SetActive(true);

                //keep fading the fade asset
                if (theAlpha < 1.0f)
                    theAlpha += 60 * Time.deltaTime;
                else
                {
                    //reset the fade to full alpha
                    theAlpha = 1.0f;

                    //set the delay timer to its orgianl value
                    theDelay = init_theDelay;

                    //proceed to next step
                    myFlashState++;
                }

                //store the alpha value
                var tempAlpha = theAlpha;
                //store the alpha value of the flashscreen
                var tempColor = transitions[1].renderer.sharedMaterial.color;
                //set the alpha value of the flashscreen
                tempColor.a = tempAlpha;
                //send the alpha back to the flashscreen asset
                transitions[1].renderer.sharedMaterial.color = tempColor;
            }

            else if (myFlashState == 7)
            {
                //start the process to fade the fade asset back out
                if (theAlpha > 0)
                    theAlpha -= 40 * Time.deltaTime;
                else
                {
                    //reset the fade to zero
                    theAlpha = 0;

                    //proceed to next step
                    myFlashState++;
                }

                //store the alpha value
                var tempAlpha = theAlpha;
                //store the alpha value of the flashscreen
                var tempColor = transitions[1].renderer.sharedMaterial.color;
                //set the alpha value of the flashscreen
                tempColor.a = tempAlpha;
                //send the alpha back to the flashscreen asset
                transitions[1].renderer.sharedMaterial.color = tempColor;
            }

            else if (myFlashState == 8)
            {
                //store the alpha value
                var tempAlpha = theAlpha;
                //store the alpha value of the flashscreen
                var tempColor = transitions[1].renderer.sharedMaterial.color;
                //set the alpha value of the flashscreen
                tempColor.a = tempAlpha;
                //send the alpha back to the flashscreen asset
                transitions[1].renderer.sharedMaterial.color = tempColor;

                //disable the FLASHSCREEN flash asset
                transitions[1].gameObject.SetActive(false);

                //reset the alpha to zero
                theAlpha = 0;
                //start the fade
                myFlashState = 0;
            }
		}
	}
	
	//RUNS EVERY FRAME
	public virtual void FixedUpdate ()
	{
		//call flashscreen
		FlashScreen();		
		
		//use public static
		transitionActivate = STATICtransitionActivate;
		// Activation only ever turns the transition camera and transitions[0] on; nothing in this
		// class turns them off.
		transitionShouldBeShown = STATICtransitionShouldBeShown;
				
		//if the transition is activated
		if (transitionActivate)
		{	
			//turn on the transition cam
			transitionCam.gameObject.SetActive(true);
			
				//if the stink plane is on
				transitions[0].gameObject.SetActive(true);
		}
		
		
		//LOGIC FOR THE DOOR SLAM GRAPHIC TRANSITION
		//if the game is loading
		if (transitionShouldBeShown)
		{
			// Outward slide. With transOutSpeed 1 and a 0.02 s step, pieces 0 and 2 move 0.0114
			// units per step and pieces 1 and 3 move 0.02. MoveTowards never passes the target, so
			// the panels stop on it.
			transitionPiece[0].transform.position = Vector3.MoveTowards(transitionPiece[0].transform.position, transitionPieceTarget[0].transform.position, transOutSpeed * 0.57f * Time.deltaTime);
			transitionPiece[1].transform.position = Vector3.MoveTowards(transitionPiece[1].transform.position, transitionPieceTarget[1].transform.position, transOutSpeed * Time.deltaTime);
			transitionPiece[2].transform.position = Vector3.MoveTowards(transitionPiece[2].transform.position, transitionPieceTarget[2].transform.position, transOutSpeed * 0.57f * Time.deltaTime);
			transitionPiece[3].transform.position = Vector3.MoveTowards(transitionPiece[3].transform.position, transitionPieceTarget[3].transform.position, transOutSpeed * Time.deltaTime);
		}
		// if the loading is complete
		else
		{
			// This runs every step while the transition is hidden. With transInSpeed 2, pieces 0
			// and 2 return at 1 unit per second and pieces 1 and 3 at 2. Once home, they stay put.
			transitionPiece[0].transform.position = Vector3.MoveTowards(transitionPiece[0].transform.position, startPos[0], (transInSpeed * 0.5f) * Time.deltaTime);
			transitionPiece[1].transform.position = Vector3.MoveTowards(transitionPiece[1].transform.position, startPos[1], transInSpeed * Time.deltaTime);
			transitionPiece[2].transform.position = Vector3.MoveTowards(transitionPiece[2].transform.position, startPos[2], (transInSpeed * 0.5f) * Time.deltaTime);
			transitionPiece[3].transform.position = Vector3.MoveTowards(transitionPiece[3].transform.position, startPos[3], transInSpeed * Time.deltaTime);
		}
	}
}
