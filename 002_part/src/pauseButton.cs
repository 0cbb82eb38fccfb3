/*
 * Pauses and resumes play with the Start button while sliding a panel in and out, through three
 * states. State 0 waits for Start, state 1 slides the panel to y 0 and takes resume or exit input,
 * and state 2 slides it back to -220 before restoring time and audio. Timing uses
 * realtimeSinceStartup because PauseGame sets Time.timeScale to 0, which stops Time.deltaTime.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class pauseButton : MonoBehaviour {
	[System.NonSerialized]
	public static float _savedTimeScale = 1f;
	[System.NonSerialized]
	public static float _savedAudioVolume = 1f;
	public bool pauseState;
	public int myState;
	public float _timeAtLastFrame;
	public float _timeAtCurrentFrame;
	public float deltaTime;
	public float posY_slideVal = -220;
	public float posY_slideValTarget = -220;
	public AudioClip[] sounds = new AudioClip[0];
	public virtual void Start() {
		Vector3 startPos = transform.localPosition;
		startPos.y = posY_slideValTarget;
		transform.localPosition = startPos;
	}
	public virtual void Update() {
		_timeAtCurrentFrame = Time.realtimeSinceStartup;
		deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
		_timeAtLastFrame = _timeAtCurrentFrame;
		if (myState == 0) {
			var playerAlive = gameplayDirector.static_playerHasDied == false;
			if (playerAlive) {
				var startPressed = Input.GetButtonDown("StartButton");
				if (startPressed) {
					StartCoroutine(PauseGame());
				}
			}
		} else if (myState == 1) {
			// Each frame closes a 4 × deltaTime share of the gap. Starting from -220, the panel
			// passes -2 after about ln(110)/4 ≈ 1.2 s, and the inputs below then open.
			posY_slideVal = Mathf.Lerp(posY_slideVal, posY_slideValTarget, 4f * deltaTime);
			Vector3 slidePos = transform.localPosition;
			slidePos.y = posY_slideVal;
			transform.localPosition = slidePos;
			var canResume = posY_slideVal > -2;
			if (canResume) {
				var startPressed = Input.GetButtonDown("StartButton");
				if (startPressed) {
					UnpauseGame();
				}
			}
			var canResumeWithFire = posY_slideVal > -2;
			if (canResumeWithFire) {
				var fire1Pressed = Input.GetButtonDown("Fire1");
				if (fire1Pressed) {
					UnpauseGame();
				}
			}
			var canExit = posY_slideVal > -2;
			if (canExit) {
				var fire2Pressed = Input.GetButtonDown("Fire2");
				if (fire2Pressed) {
					StartCoroutine(ExitGame());
				}
			}
		} else if (myState == 2) {
			posY_slideVal = Mathf.Lerp(posY_slideVal, posY_slideValTarget, 4f * deltaTime);
			Vector3 slidePos = transform.localPosition;
			slidePos.y = posY_slideVal;
			transform.localPosition = slidePos;
			var slideAboveLimit = posY_slideVal >= -200;
			if (!(slideAboveLimit)) {
				// Resuming happens once the panel is below -200 and time is still below the saved
				// scale; it sets myState back to 0.
				var timeRestored = Time.timeScale >= _savedTimeScale;
				if (!(timeRestored)) {
					AudioListener.pause = false;
					AudioListener.volume = _savedAudioVolume;
					Time.timeScale = _savedTimeScale;
					myState = 0;
				}
			}
		}
	}
	public virtual IEnumerator PauseGame() {
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 1);
		myState = 1;
		posY_slideValTarget = 0;
		// This wait runs in scaled time before timeScale is set to 0, so the sound and slide start
		// first.
		yield return new WaitForSeconds(0.5f);
		_savedTimeScale = Time.timeScale;
		_savedAudioVolume = AudioListener.volume;
		AudioListener.pause = true;
		AudioListener.volume = 0;
		pauseState = gameplayDirector.STATICgamePaused = true;
		Time.timeScale = 0;
	}
	public virtual void UnpauseGame() {
		myState = 2;
		pauseState = gameplayDirector.STATICgamePaused = false;
		posY_slideValTarget = -220;
	}
	public virtual IEnumerator ExitGame() {
		UnpauseGame();
		transitionsManager.STATICtransitionShouldBeShown = true;
		// timeScale stays 0 until the slide-out passes -200, about ln(11)/4 ≈ 0.6 s of real time,
		// so this wait ends after that plus one scaled second.
		yield return new WaitForSeconds(1f);
		// Loads the scene whose build index is one below the current one.
		Application.LoadLevel(Application.loadedLevel - 1);
	}
	public virtual void Main() {
	}
}
