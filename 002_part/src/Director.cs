/*
 * Runs one stage's lifecycle. Start clears the shared static flags and begins a delayed intro
 * popup. Each frame, Update polls static flags that other scripts set (stage end, doctor dead,
 * time out, rivet count) and starts the matching coroutine once, guarded by an instance bool, then
 * copies those bools into static mirrors for other scripts to read. Standard stages end through
 * EmergencyTemporalShift, which raises the difficulty and loads levelToLoad. Rivet stages open the
 * endzone after eight rivets and end through RivetEndGame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Director : MonoBehaviour 
{
	
	public bool resetEverything;
	public string currentSceneName = string.Empty;
	public int levelDifficulty;
	[System.NonSerialized]
	public static int STATIClevelDifficulty;
	public Transform[] temporalShifters;
	public Transform[] fallingPlatforms;
	public Transform endzone;
	public bool isRivetStage;
	public int rivetCount;
	[System.NonSerialized]
	public static int STATICrivetCount;
	[System.NonSerialized]
	public static bool STATICstageEnd = false;
	public bool stageHasEnded;
	[System.NonSerialized]
	public static bool STATICstageHasEnded;
	public bool stageHasBegun;
	[System.NonSerialized]
	public static bool STATICstageHasBegun;
	[System.NonSerialized]
	public static bool STATICdoctorIsDead = false;
	public bool doctorHasDied;
	[System.NonSerialized]
	public static bool STATICdoctorHasDied;
	[System.NonSerialized]
	public static bool STATICtimeRanOut = false;
	public bool timeHasRanOut;
	[System.NonSerialized]
	public static bool STATICtimeHasRanOut;
	public float temporalShiftDelay1 = 2.0f;
	public float temporalShiftDelay2 = 3.0f;
	public int levelToLoad = 1;
	public Transform txtPopup;
	public Transform gameoverBox;
	public AudioClip[] sounds = new AudioClip[0];
	
	void  Start (){
		
		//reset static variables
		STATICrivetCount = 0;
		// Statics survive scene loads, so a flag left true by the previous stage would trigger an
		// ending on the first frame without this reset.
		STATICstageEnd = false;
		STATICstageHasEnded = false;
		STATICstageHasBegun = false;
		STATICdoctorIsDead = false;
		STATICdoctorHasDied = false;
		STATICtimeRanOut = false;
		PlatformerController.STATICusingSonicScrewdriver = false;
		
		StartCoroutine (StageBegin ());
		if(gameoverBox) gameoverBox.gameObject.SetActive(false);
		
		// On rivet stages the endzone trigger stays off until Update sees more than seven rivets;
		// endzone must be assigned here.
		if (isRivetStage) {
		((BoxCollider)endzone.gameObject.GetComponent(typeof(BoxCollider))).enabled = false;
		}
	}
	
	public IEnumerator  StageBegin (){
		
		// With resetEverything set, stageHasBegun never becomes true and no popup appears.
		if(resetEverything) yield break;
		
		yield return new WaitForSeconds (6.0f) ;
		
		// The popup spawns 8 units left of and 15 below the director.
		Transform txtOBJ =((Transform) Instantiate (txtPopup,  new Vector3 (this.transform.position.x - 8.0f, this.transform.position.y - 15, this.transform.position.z) , Quaternion.identity));								//create a txtpopup
		((TextMesh)txtOBJ.gameObject.GetComponent(typeof(TextMesh))).text = "Geronimo!";	//and set its text lbl
		stageHasBegun = true;
	}
	
	public void  Update (){
		
		STATICstageHasBegun = stageHasBegun;
		
		// This runs every frame, so difficulty stays pinned at 1 while resetEverything is set.
		if(resetEverything){
			PlatformerController.STATIClives = 3;
			ScoreManager.STATICpointsTotal = 0;
			ScoreManager.reReadScores = true;
			STATIClevelDifficulty =1;
		}
		// Any inspector value is overwritten here; only the static value matters.
		levelDifficulty = STATIClevelDifficulty;
		
		//STANDARD STAGE - END GAME IF STAGEEND IS TRUE
		
		if (!isRivetStage) {
			if (STATICstageEnd == true) {
				
				//end the stage!
				if (!stageHasEnded) {
					StartCoroutine ( this.EmergencyTemporalShift ());
					// STATICstageEnd stays true over many frames, and this flag keeps the shift
					// from starting again each frame.
					stageHasEnded = true;
				}
			}
		}
		STATICstageHasEnded = stageHasEnded;
		
		
		// END GAME IF THE DOCTOR DIED
		if (STATICdoctorIsDead == true) {
			if (!doctorHasDied) {
				StartCoroutine (EndGame ());
				doctorHasDied = true;
			}
		}
		STATICdoctorHasDied = doctorHasDied;
		
		// END GAME IF TIME RAN OUT
		if (STATICtimeRanOut == true) {
			if (!timeHasRanOut) {
				StartCoroutine (TimeRanOut());
				timeHasRanOut = true;
			}
		}
		STATICtimeHasRanOut = timeHasRanOut;
		
		
		//RIVET STAGE
		
		if (isRivetStage == true) {
			
			// Clamped so that, for example, 11 collected rivets still count as 9 and still match
			// the ==9 check below.
			if(STATICrivetCount>9)STATICrivetCount=9;
			rivetCount = STATICrivetCount;
			
			//collider on endzone
			if(rivetCount > 7){
			((BoxCollider)endzone.gameObject.GetComponent(typeof(BoxCollider))).enabled = true;
			}
			
			//completed all repairs, end the level!
			if(!stageHasEnded){
			// Needs all nine rivets and the player settled in the endzone, which sets
			// STATICstageEnd.
			if(rivetCount==9 && STATICstageEnd){
				stageHasEnded = true;
				StartCoroutine (RivetEndGame ()); }
			}
		}
	}
	

	public IEnumerator  TimeRanOut (){
		
		// Cleared at once; timeHasRanOut already blocks a second start.
		STATICtimeRanOut = false;
		// If the doctor died, EndGame shows the combined message and loads the high score screen
		// instead.
		if(doctorHasDied) yield break;
		if(gameoverBox){
			gameoverBox.gameObject.SetActive(true);
			((TextMesh)gameoverBox.GetComponentInChildren( typeof (TextMesh))).text = "Outta Time!";
		}
	
		yield return new WaitForSeconds (4.0f) ;
		Application.LoadLevel (currentSceneName);
	}
	
	public IEnumerator  EndGame (){
		
		STATICdoctorIsDead = false;
		//wait to show gameover message
		if(!timeHasRanOut)yield return new WaitForSeconds (2.0f) ;
		
		//show the gameover sign
		if(gameoverBox){
			gameoverBox.gameObject.SetActive(true);
			if(timeHasRanOut)((TextMesh)gameoverBox.GetComponentInChildren( typeof (TextMesh))).text = "Outta Time! - Game Over \n The Doctor Will Return!";
		}
		
		yield return new WaitForSeconds (4.0f) ;
		
		Application.LoadLevel ("HighscoreScreen");
		
		
	}
	
	
	public IEnumerator  RivetEndGame (){
		
		
		//using sonic
		PlatformerController.STATICusingSonicScrewdriver = true;

		
		//delay
		yield return new WaitForSeconds (temporalShiftDelay1) ;
		
		//make all the platforms fall down
		foreach(Transform platform in fallingPlatforms){
		if(platform){
		if(((Rigidbody)platform.gameObject.GetComponent(typeof(Rigidbody)))){
			// Turns the platforms over to physics so they drop.
			platform.gameObject.rigidbody.useGravity = true;
			platform.gameObject.rigidbody.isKinematic = false;
		}
		}
		}
		
		// sounds must hold at least three clips: index 0 for the shift, 1 and 2 here.
		AudioSource.PlayClipAtPoint (sounds[1], this.transform.position, 1.0f);
		
		//stop the stage
		STATICstageEnd = false;
		
		//start lvl up
		 StartCoroutine ( this.EmergencyTemporalShift ());
		
		// The shift coroutine runs alongside this one, so this second clip plays one second after
		// the shift begins.
		yield return new WaitForSeconds (1.0f) ;
		AudioSource.PlayClipAtPoint (sounds[2], this.transform.position, 1.0f);
	}
	
	
	//SHIFT ALL THE TIME CHANGING ITEMS AT ONCE
	public IEnumerator  EmergencyTemporalShift (){
		
		
		//delay
		yield return new WaitForSeconds (temporalShiftDelay1) ;

		AudioSource.PlayClipAtPoint (sounds[0], this.transform.position, 1.0f);
		
		//delay
		yield return new WaitForSeconds (temporalShiftDelay2) ;

		//shift everything else
		foreach (Transform ts in temporalShifters) {
			if(ts){
			// DontRequireReceiver keeps shifters without a handler from raising an error.
			ts.gameObject.SendMessage("EmergencyTemporalShift",SendMessageOptions.DontRequireReceiver);	
			
			//disable the falling for all of them
			if(((Rigidbody)ts.gameObject.GetComponent(typeof(Rigidbody)))){
			// Freezes shifters so the falling platforms released earlier stop.
			ts.gameObject.rigidbody.useGravity = false;
			ts.gameObject.rigidbody.isKinematic = true;
			}
		}
		}
		
		//stop the stage
		STATICstageEnd = false;

		yield return new WaitForSeconds (2.0f) ;
		// For example, difficulty 1 becomes 2, and the next stage's Update copies it into
		// levelDifficulty.
		STATIClevelDifficulty++;
		Application.LoadLevel (levelToLoad);
				
	}
	
	
}
