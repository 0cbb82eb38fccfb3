/*
 * Toggles all game audio from a touch button that shows one of two textures and remembers the
 * choice in the _MasterMusicVolume pref. Start applies the saved state through MuteCheck. A touch
 * beginning on a collider tagged GuiButtSounds, or an editor click, plays a click and 0.25 s later
 * calls MuteSounds or UnMuteSounds, depending on canMuteSounds.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class guiButt_SoundOnOff : MonoBehaviour {
	[System.NonSerialized]
	public static guiButt_SoundOnOff use;
	private Vector3 targetLoc;
	private GameObject buttCam;
	private GameObject buttParent;
	private GameObject buttUsersLayerOpenClose;
	public Texture2D[] graphic;
	public bool canMuteSounds;
	[System.NonSerialized]
	public static bool STATICcanMuteSounds;
	public float buttDelay = 0.5f;
	private float INITbuttDelay = 0.5f;
	public AudioClip[] sounds = new AudioClip[0];
	public virtual void Awake() {
		// If several instances exist, the last Awake wins.
		use = this;
		STATICcanMuteSounds = canMuteSounds;
		INITbuttDelay = buttDelay;
	}
	public virtual void Start() {
		buttCam = GameObject.Find("GUI Cam");
		buttParent = transform.parent.gameObject;
		MuteCheck();
	}
	public virtual void Update() {
		STATICcanMuteSounds = canMuteSounds;
		// There is no cooldown here, so every new touch on the button toggles.
		int touches = Input.touchCount;
		if (touches >= 1) {
			for (int touchIndex = 0; touchIndex < Input.touchCount; ++touchIndex) {
				var touchBegan = Input.GetTouch(touchIndex).phase == TouchPhase.Began;
				if (touchBegan) {
					Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(touchIndex).position);
					RaycastHit hit = new RaycastHit();
					var hitSomething = Physics.Raycast(ray, out hit, 1000);
					if (hitSomething) {
						var hitButton = hit.collider.gameObject.CompareTag("GuiButtSounds");
						if (hitButton) {
							StartCoroutine(ButtonPressed());
						}
					}
				}
			}
		}
	}
	public virtual void OnMouseDown() {
		if (Application.isEditor) {
			StartCoroutine(ButtonPressed());
		}
	}
	public virtual IEnumerator ButtonPressed() {
		gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f * (1f * GameDirectorScript.sfxVolume) * GameDirectorScript.MasterMusicVolume);
		// canMuteSounds being true means sound is on, so a press mutes. The flag is read before
		// the wait, so two presses within 0.25 s both take the same branch.
		if (canMuteSounds) {
			yield return new WaitForSeconds(0.25f);
			MuteSounds();
		} else if (!canMuteSounds) {
			yield return new WaitForSeconds(0.25f);
			UnMuteSounds();
		}
	}
	public virtual void MuteCheck() {
		if (PlayerPrefs.HasKey("_MasterMusicVolume")) {
			// Any stored value other than 1 mutes; a missing key unmutes.
			if (PlayerPrefs.GetInt("_MasterMusicVolume") == 1) {
				UnMuteSounds();
			} else {
				MuteSounds();
			}
		} else {
			UnMuteSounds();
		}
	}
	public virtual void TempMute() {
		// Unlike MuteSounds, this leaves the texture, the flag and the saved pref alone, so a
		// later MuteCheck restores the saved state.
		AudioListener.pause = true;
		AudioListener.volume = 0;
		VolumeManager.MasterMusicVolume = 0;
	}
	public virtual void MuteSounds() {
		// graphic needs at least two textures: index 1 shows muted and index 0 unmuted.
		renderer.material.mainTexture = graphic[1];
		AudioListener.pause = true;
		AudioListener.volume = 0;
		VolumeManager.MasterMusicVolume = 0;
		PlayerPrefs.SetInt("_MasterMusicVolume", 0);
		canMuteSounds = false;
	}
	public virtual void UnMuteSounds() {
		renderer.material.mainTexture = graphic[0];
		AudioListener.pause = false;
		AudioListener.volume = 1;
		VolumeManager.MasterMusicVolume = 1;
		PlayerPrefs.SetInt("_MasterMusicVolume", 1);
		canMuteSounds = true;
	}
	public virtual void Main() {
	}
}
