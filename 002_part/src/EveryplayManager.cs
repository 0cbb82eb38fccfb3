/*
 * Drives the Everyplay replay buttons. Awake removes the object when recording can't run, and
 * FindButtons looks up three tagged buttons every two seconds. Each frame, UpdateControls copies
 * each button's thisIsActive state into touchButt and acts on it. A press opens the feed, replays
 * the last recording with the score attached, or forwards ButtHit. It then blocks further presses
 * until canPressDelay runs out.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class EveryplayManager : MonoBehaviour
{

	// Create variable to store instance of EveryplayManager singleton
	[System.NonSerialized] static public EveryplayManager use;
	public bool checkDeviceIsSupported = true;
	
	/// <summary>
	/// FindButtons writes indexes 0 to 2, so this needs at least three slots, and touchButt needs
	/// at least as many as this array.
	/// </summary>
	public GameObject[] guiButt;
	public bool[] touchButt;
	public bool canPress = true;
	public float canPressDelay = 1f;

	public virtual void Awake()
	{
		if(checkDeviceIsSupported){
			if (Everyplay.SharedInstance != null)
			{
				if(!Everyplay.SharedInstance.IsRecordingSupported()){
					Destroy(gameObject);
					return;
				}
			}else{
				Destroy(this.gameObject);
				return;
			}
		}
	}
	
	public virtual void Start(){
	    use = this;
		// find the Gui buttons in the scene
		
		// call GuiButtFinder every x seconds
		InvokeRepeating("FindButtons", 0f, 2f);
	}
	
	public virtual void Update (){
		// The coroutine runs synchronously up to its first yield, so the state copying, press
		// handling and countdown all happen within this frame.
		StartCoroutine(UpdateControls());
	}
	/// <summary>
	/// finds the Gui buttons in the scene by their tags
	/// </summary>
	public virtual void FindButtons()	// find the Gui buttons in the scene
	{
		if(!guiButt[0]){
			guiButt[0] = GameObject.FindWithTag("GuiButtEveryplayOpen");
		}
		if(!guiButt[1]){
			guiButt[1] = GameObject.FindWithTag("GuiButtEveryplayShare");
		}
		if(!guiButt[2]){
			guiButt[2] = GameObject.FindWithTag("GuiButtEveryplayFacecam");
		}
	}
	public virtual void StartRecording ()
	{
		if (!Everyplay.SharedInstance.IsRecordingSupported())
        {
			return;
        }
	
		Everyplay.SharedInstance.StartRecording();
	}
	
	public virtual void StopRecording ()
	{
		 print("STOP RECORDING FFS!");
		Everyplay.SharedInstance.StopRecording();
		 print("STOPPED RECORDING SIR!");
	}
	
	public virtual IEnumerator UpdateControls(){
		
		for (int i = 0; i < guiButt.Length; i++)
		{
			if (guiButt[i])
			{
				if (guiButt[i].GetComponent< thisIsActive >().enabled)
				{
					touchButt[i] = true;
				}
				else{
					touchButt[i] = false;
				}
			}
        }
		
		
		if(canPress){
			if(touchButt[0]){
				canPress = false;
				// At 60 frames per second, 0.5 seconds is about 30 frames of countdown before
				// canPress turns true again.
				canPressDelay = 0.5f;
				guiButt_SoundOnOff.use.TempMute();
				Everyplay.SharedInstance.ShowWithPath("/feed/game");
			}
			if(touchButt[1])
			{
				canPress = false;
				canPressDelay = 0.5f;
				gameplayDirector.use.DestroyBannerAd();
				guiButt_SoundOnOff.use.TempMute();
				
				if (Everyplay.SharedInstance.IsRecording())
					Everyplay.SharedInstance.StopRecording();
				
				Everyplay.SharedInstance.SetMetadata ("score", FallingBird_ScoreManager.STATICpointsTotal);
				Everyplay.SharedInstance.PlayLastRecording();
				yield return new WaitForSeconds(2.0f);
				gameplayDirector.use.ShowBannerAd();
			}
			// canPress is checked again here so that a press already handled above in this frame
			// keeps the facecam action from also firing.
			if(canPress && touchButt[2]){
				canPress = false;
				canPressDelay = 0.5f;
				gameObject.SendMessage("ButtHit", SendMessageOptions.DontRequireReceiver);
			}
		}
		else{
			if(canPressDelay <= 0){
				canPress = true;
				// Ending the lock calls MuteCheck, which follows the TempMute that the open and
				// share actions make.
				guiButt_SoundOnOff.use.MuteCheck();
			}else{
				canPressDelay -= 1 * Time.deltaTime;
			}
		}
	}

	public virtual void Main (){

	}
}
