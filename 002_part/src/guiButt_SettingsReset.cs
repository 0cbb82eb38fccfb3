/*
 * Runs a reset button. Once a one-second cooldown has passed, a touch that begins on a collider
 * tagged buttTag plays a click and, while armed, starts OpenOptionsLayer. That coroutine slides
 * the GUI camera, wipes PlayerPrefs except the player id, flags the score manager to reset, asks
 * the Game Center object to reset achievements and disarms the button; Update re-arms it through
 * CloseOptionsLayer.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class guiButt_SettingsReset : MonoBehaviour {
	private Vector3 targetLoc;
	private GameObject buttCam;
	private GameObject buttParent;
	private GameObject buttUsersLayerOpenClose;
	public string buttTag = "GuiButtSettings";
	public bool canOpenOptionsLayer;
	[System.NonSerialized]
	public static bool STATICcanOpenOptionsLayer;
	public float buttDelay = 1;
	public AudioClip[] sounds = new AudioClip[0];
	public GameObject GameCenterManagerObj;
	public virtual void Awake() {
		// The static copy mirrors the instance flag in Awake and in each Update; with several
		// instances the last writer wins.
		STATICcanOpenOptionsLayer = canOpenOptionsLayer;
	}
	public virtual void Start() {
		buttCam = GameObject.Find("GUI Cam");
		buttParent = transform.parent.gameObject;
		if (!Application.isEditor) {
			GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		}
	}
	public virtual void Update() {
		STATICcanOpenOptionsLayer = canOpenOptionsLayer;
		if (buttDelay <= 0) {
			if (!canOpenOptionsLayer) {
				// A new coroutine starts on every frame the flag stays false, so the button is
				// armed again about 0.25 s after a reset.
				StartCoroutine(CloseOptionsLayer());
			} else {
				int touches = Input.touchCount;
				if (touches >= 1) {
					for (int touchIndex = 0; touchIndex < Input.touchCount; ++touchIndex) {
						var touchBegan = Input.GetTouch(touchIndex).phase == TouchPhase.Began;
						if (touchBegan) {
							Ray ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(touchIndex).position);
							RaycastHit hit = new RaycastHit();
							var hitSomething = Physics.Raycast(ray, out hit, 1000);
							if (hitSomething) {
								var hitButton = hit.collider.gameObject.CompareTag(buttTag);
								if (hitButton) {
									// There is no break, so each touch that begins on the button
									// in the same frame calls ButtonPressed.
									buttDelay = 1;
									ButtonPressed();
								}
							}
						}
					}
				}
			}
		} else {
			buttDelay -= 1 * Time.deltaTime;
		}
	}
	public virtual void OnMouseDown() {
		// Mouse clicks only count in the editor, and they skip the cooldown.
		if (Application.isEditor) {
			ButtonPressed();
		}
	}
	public virtual void ButtonPressed() {
		gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		// sounds needs at least one clip here.
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
		if (canOpenOptionsLayer) {
			StartCoroutine(OpenOptionsLayer());
		}
	}
	public virtual IEnumerator OpenOptionsLayer() {
		yield return new WaitForSeconds(0.25f);
		iTween.MoveTo(buttCam, new Hashtable(){{"x", 100}, {"time", 1f}, {"delay", 0f}, {"easetype", "spring"}, {"looptype", "none"}});
		PlayerPrefsDeleteAll();
		FallingBird_ScoreManager.static_ResetPlayerPrefs = true;
		if (GameCenterManagerObj) {
			GameCenterManagerObj.SendMessage("ResetAchievements", SendMessageOptions.DontRequireReceiver);
		}
		canOpenOptionsLayer = false;
	}
	public virtual IEnumerator CloseOptionsLayer() {
		yield return new WaitForSeconds(0.25f);
		canOpenOptionsLayer = true;
	}
	public virtual void PlayerPrefsReadAll() {
		PlayerPrefsRead();
	}
	public static void PlayerPrefsDeleteAll() {
		string theUserID = PlayerPrefs.GetString("playerUniqueId");
		PlayerPrefs.DeleteAll();
		// Only the player id read before DeleteAll, plus FirstRun set to 1, survive the wipe.
		PlayerPrefs.SetString("playerUniqueId", theUserID);
		PlayerPrefs.SetInt("FirstRun", 1);
	}
	public virtual void PlayerPrefsCreateDefault() {
		PlayerPrefs.SetInt("FirstRun", 1);
		PlayerPrefs.SetInt("HighScore", 0);
		PlayerPrefs.SetInt("HighestHighScoreSent", 0);
		print("Created Default PlayerPrefs");
	}
	public virtual void PlayerPrefsRead() {
	}
	public virtual void Main() {
	}
}
