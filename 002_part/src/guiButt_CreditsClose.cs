/*
 * Closes the main menu's credits layer. A press can come from BackButton or Fire2, from a touch
 * that begins on a collider tagged GuiButtCreditsX once the buttDelay cooldown has run out, or
 * from a mouse click in the editor. ButtonPressed acts only on menu page 2: it sends Fire, plays
 * the first sound and, after a quarter second, calls CloseCreditsLayer. Closing tweens the GUI
 * camera to page 1, then resets and hides the roll and background. canOpenCreditsLayer is copied
 * to a static every frame.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class guiButt_CreditsClose : MonoBehaviour
{
	Vector3 targetLoc;

	GameObject buttCam;

	GameObject buttParent;

	GameObject buttUsersLayerOpenClose;

	public Transform creditsRoll;

	public Transform creditsBGobj;


	public GameObject[] buttons;

	public float[] buttStartXval;

	private float buttPlayStartYval;

	public bool canOpenCreditsLayer;

	[NonSerialized]
	public static bool STATICcanOpenCreditsLayer;

	public float buttDelay = 1f;

	public AudioClip[] sounds = new AudioClip[0];

	public virtual void  Awake (){

		// The roll starts hidden, and OpenCreditsLayer shows it.
		creditsRoll.gameObject.SetActive(false);

		STATICcanOpenCreditsLayer = canOpenCreditsLayer;

	}
	
	public virtual void  Start (){
		
		// setup cam ref for mouse clicks

		buttCam = GameObject.Find("GUI Cam");
		
		buttParent = transform.parent.gameObject;
		
		Invoke ("DelayedStart", 0.2f);
		
	}
	
	public virtual void  DelayedStart (){
	}

	public virtual void  Update (){

		// update static
		STATICcanOpenCreditsLayer = canOpenCreditsLayer;


		// find gui cam in scene if null
		
		if (!buttCam) {
			buttCam = GameObject.Find("GUI Cam");
		}



		// keyboard
		if (Input.GetButtonDown("BackButton") || Input.GetButtonDown("Fire2")) {
			// Keyboard presses are not gated by buttDelay.
			StartCoroutine(ButtonPressed());
		}


		// buttDelay counts down in seconds, and touches are examined only once it reaches zero. A
		// hit resets it to 1, so with the default of 1 touches are ignored for the first second.
		if (buttDelay > 0) buttDelay -= 1f * Time.deltaTime;
		else {
			int touches = Input.touchCount;
			if (touches >= 1) {
				for (int i = 0; i < Input.touchCount; ++i) {
					if (Input.GetTouch(i).phase == TouchPhase.Began) {

						Ray _ray;
						RaycastHit _hit;

						// Casts a ray from the GUI camera through the touch point, reaching up to
						// 1000 units.
						_ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(i).position);
						_hit = new RaycastHit();
	
						if (Physics.Raycast(_ray, out _hit, 1000f)) { 
							if (_hit.collider.gameObject.CompareTag("GuiButtCreditsX")) {
								buttDelay = 1f;
								StartCoroutine(ButtonPressed());
							}
						}
					}
				}
			}
		}
	}

	public virtual void  OnMouseDown (){
		if (Application.isEditor) StartCoroutine(ButtonPressed());
	}

	public virtual IEnumerator ButtonPressed (){
		
		// The page check comes before any sound or message, so presses on other pages do nothing.
		if (guiPagesManager.use.mainmenuPage != 2) yield break;

		gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		
		AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);

		yield return new WaitForSeconds(0.25f);

		CloseCreditsLayer();
	}

	public virtual void  OpenCreditsLayer (){

		creditsRoll.gameObject.SetActive(true);

		canOpenCreditsLayer = false;
	}
	
	public virtual void  CloseCreditsLayer (){

		// Springs the GUI camera to page 1's x position over one second.
		iTween.MoveTo(buttCam, iTween.Hash("x", guiPagesManager.use.pagesPosX[1], "time", 1f, "delay", 0f, "easetype", "spring", "looptype", "none"));
		guiPagesManager.use.mainmenuPage = 1;

		canOpenCreditsLayer = true;

		// reset text

		creditsRoll.SendMessage("ResetCredits", string.Empty, SendMessageOptions.DontRequireReceiver);

		// ResetCredits is sent before deactivation, so the roll sits near its start the next time
		// it is shown.
		creditsRoll.gameObject.SetActive(false);

		creditsBGobj.gameObject.SetActive(false);
	}
}
