/*
 * Runs a back-button pause panel as a three-state machine. State 0 waits for BackButton. In state
 * 1 time and audio are paused and the panel slides to y 0, where Fire1 quits and Fire2 resumes. In
 * state 2 the panel slides back to -220 before time and audio are restored. Because Time.timeScale
 * is zero while paused, the slide uses its own delta from realtimeSinceStartup. The saved scale
 * and volume are static, so all instances share them.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class exitGame : MonoBehaviour
{
    [NonSerialized]
    public static float _savedTimeScale = 1.0f;

 	[NonSerialized]
    public static float _savedAudioVolume = 1.0f;

 	public bool pauseState;

 	public int myState;

 	/// <summary>
 	/// Starts at 0, so the first frame's delta is the whole time since startup. Mathf.Lerp clamps t
 	/// at 1, so that only snaps the panel.
 	/// </summary>
 	public float _timeAtLastFrame;

 	public float _timeAtCurrentFrame;

 	public float deltaTime;

 	public float posY_slideVal = -220f;

 	public float posY_slideValTarget = -220f;
	
	public virtual void  Start (){

		Vector3 _pos = transform.localPosition;
		_pos.y = posY_slideValTarget;
		transform.localPosition = _pos;
	}
	
	public virtual void  Update (){

		_timeAtCurrentFrame = Time.realtimeSinceStartup; // the time since the application was started 
		deltaTime = _timeAtCurrentFrame - _timeAtLastFrame; 
		_timeAtLastFrame = _timeAtCurrentFrame;

		if (myState == 0) {
			if (Input.GetButtonDown("BackButton")) PauseGame();
		} else {
			Vector3 _pos;

			if (myState == 1) {

				posY_slideVal = Mathf.Lerp(posY_slideVal, posY_slideValTarget, 4f * deltaTime);
				_pos = transform.localPosition;
				_pos.y = posY_slideVal;
				transform.localPosition = _pos;

				// Buttons count only once the panel is within 2 units of 0: -1.5 passes, -3 does
				// not.
				if (posY_slideVal > -2) {	// give it some leeway

					if (Input.GetButtonUp("Fire1")) ExitGame();
					if (Input.GetButtonUp("Fire2")) UnpauseGame();
				}
			} else if (myState == 2) {
				
				posY_slideVal = Mathf.Lerp(posY_slideVal, posY_slideValTarget, 4f * deltaTime);
				_pos = transform.localPosition;
				_pos.y = posY_slideVal;
				transform.localPosition = _pos;
				
				// Time and audio come back only after the panel has slid below -200, and only
				// while time is still slowed.
				if (posY_slideVal < -200 && Time.timeScale < _savedTimeScale) {

					AudioListener.pause = false;
					AudioListener.volume = _savedAudioVolume;
					Time.timeScale = _savedTimeScale;
					myState = 0;

				}
			}
		}
	}
	
		//  pausing stuff
		
	public virtual void  PauseGame (){
		myState = 1;
		pauseState = gameplayDirector.STATICgamePaused = true;
		
		// These are saved before zeroing so that unpausing restores the previous values rather
		// than defaults.
		_savedTimeScale = Time.timeScale;
		_savedAudioVolume = AudioListener.volume;
		
		AudioListener.pause = true;
		AudioListener.volume = 0;

		Time.timeScale = 0;

		posY_slideValTarget = 0;
	}
	
	public virtual void  UnpauseGame (){

		myState = 2;

		// Time and audio stay paused here. Update's state 2 restores them after the slide-out.
		pauseState = gameplayDirector.STATICgamePaused = false;

		posY_slideValTarget = -220f;
	}
	
	public virtual void  ExitGame (){

		print("..quitting feels good!");

		Application.Quit();
	}
}
