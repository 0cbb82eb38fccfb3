/*
 * Opens a web page from a touch button. Once a one-second cooldown has passed, the first touch in
 * a frame that begins on a collider tagged buttTag, or an editor click, plays a click and calls
 * ButtonPressed. Presses alternate between opening URLstring 0.25 s later and only re-arming the
 * button, so every second press opens the page.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class guiButt_TwitterOpen : MonoBehaviour {
	private Vector3 targetLoc;
	private GameObject buttCam;
	private GameObject layerCam;
	private GameObject buttParent;
	private GameObject buttUsersLayerOpenClose;
	public string buttTag = "GuiButtTwitter";
	public string URLstring = "https://twitter.com/ExampleGameStudio";
	public bool canOpenOptionsLayer;
	[System.NonSerialized]
	public static bool STATICcanOpenOptionsLayer;
	public float buttDelay = 1;
	public AudioClip[] sounds = new AudioClip[0];
	public virtual void Awake() {
		STATICcanOpenOptionsLayer = canOpenOptionsLayer;
	}
	public virtual void Start() {
		buttCam = GameObject.Find("GUI Cam");
		buttParent = transform.parent.gameObject;
	}
	public virtual void Update() {
		STATICcanOpenOptionsLayer = canOpenOptionsLayer;
		if (buttDelay <= 0) {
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
								buttDelay = 1;
								ButtonPressed();
								// Stops at the first hit so one frame cannot trigger two presses.
								break;
							}
						}
					}
				}
			}
		} else {
			// Counts down in scaled seconds; each accepted touch resets it to 1.
			buttDelay -= 1 * Time.deltaTime;
		}
	}
	public virtual void OnMouseDown() {
		if (Application.isEditor) {
			// Editor clicks skip the cooldown.
			ButtonPressed();
		}
	}
	public virtual void ButtonPressed() {
		gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
		if (canOpenOptionsLayer) {
			StartCoroutine(OpenOptionsLayer());
		} else if (!canOpenOptionsLayer) {
			CloseOptionsLayer();
		}
	}
	public virtual IEnumerator OpenOptionsLayer() {
		yield return new WaitForSeconds(0.25f);
		Application.OpenURL(URLstring);
		// Disarming here sends the next press to CloseOptionsLayer instead of opening the page
		// again.
		canOpenOptionsLayer = false;
	}
	public virtual void CloseOptionsLayer() {
		canOpenOptionsLayer = true;
	}
	public virtual void Main() {
	}
}
