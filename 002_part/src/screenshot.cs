/*
 * Takes a screenshot when takeScreenshot is set. LateUpdate starts the coroutine, which can hide
 * the HUD camera and the player visuals, captures at resolutionMultiplier times the screen size,
 * waits five seconds, then shows them again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic; 

[System.Serializable]
public class screenshot : MonoBehaviour
{
	public GameObject hudCam;
	public GameObject playerQuad;
	public GameObject playerShadowQuad;
	public GameObject playerExaust;
	public bool hideHUD;
	public bool hidePlayer;
	public bool canTakeScreenshot = true;
	public bool takeScreenshot;
	public int resolutionMultiplier = 4;

	public void Start()
	{

	}
	
	public void Update()
	{

	}
	
	public void LateUpdate()
	{
		if(takeScreenshot){
			StartCoroutine( TakeScreenshot() );
			takeScreenshot = false;
			// canTakeScreenshot is cleared only here and set again when the coroutine ends;
			// LateUpdate does not check it.
			canTakeScreenshot = false;
		}
	}
	
	public IEnumerator TakeScreenshot()
	{
		if(hideHUD) hudCam.camera.enabled = false;
		if(hidePlayer){
			if(hudCam) hudCam.camera.enabled = false;
			if(playerQuad) playerQuad.renderer.enabled = false;
			if(playerShadowQuad) playerShadowQuad.renderer.enabled = false;
			if(playerExaust) playerExaust.SetActive(false);
		}
		
		// Time.time in the file name keeps captures taken at different times from sharing a name.
		Application.CaptureScreenshot("Screenshot"+Time.time+".png", resolutionMultiplier);
		
		yield return new WaitForSeconds(5f);
		
		if(hideHUD) hudCam.camera.enabled = true;
		if(hidePlayer){
			if(hudCam) hudCam.camera.enabled = true;
			if(playerQuad) playerQuad.renderer.enabled = true;
			if(playerShadowQuad) playerShadowQuad.renderer.enabled = true;
			if(playerExaust) playerExaust.SetActive(true);
		}
		
		canTakeScreenshot = true;
	}
}
