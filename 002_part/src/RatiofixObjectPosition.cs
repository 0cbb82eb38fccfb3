/*
 * Moves this object's local position whenever the detected orientation flips between portrait and
 * landscape, choosing the target from theNewPos or theNewPosLandscape by
 * ScreenManager.static_screenType. In the editor, orientation comes from the window shape. On a
 * device, face-up, face-down and unknown orientations keep the previous value.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class RatiofixObjectPosition : MonoBehaviour
{
	public Vector3[] theNewPos;

	public Vector3[] theNewPosLandscape;

	public bool myOrientationIsPortrait;
	
	public virtual void  Start (){
		
	}

	public virtual void  Update (){
		// The snapshot makes SwitchedOrientation run only on a change. Because the field starts
		// false, a portrait start repositions on the first frame, while a landscape start waits
		// for a flip.
		bool wasPortrait = myOrientationIsPortrait;

		if (Application.isEditor)
		{
			if (Screen.width < Screen.height) myOrientationIsPortrait = true;  
			else myOrientationIsPortrait = false;
		}
		else
		{
			if (Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) 
			{
				
				myOrientationIsPortrait = true;
			}
			else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
			{
				myOrientationIsPortrait = false;
			}
		}


		if (wasPortrait != myOrientationIsPortrait) SwitchedOrientation();
	}
	
	public virtual void  SwitchedOrientation (){
		if (myOrientationIsPortrait) {
			// Screen types 1, 2 and 3 map to indices 0, 1 and 2, and any other type falls back to
			// index 1, so both arrays need three entries.
			if (ScreenManager.static_screenType == 1) transform.localPosition = theNewPos[0];
			else if (ScreenManager.static_screenType == 2) transform.localPosition = theNewPos[1];
			else if (ScreenManager.static_screenType == 3) transform.localPosition = theNewPos[2];
			else transform.localPosition = theNewPos[1];
		}
		else {
			if (ScreenManager.static_screenType == 1) transform.localPosition = theNewPosLandscape[0];
			else if (ScreenManager.static_screenType == 2) transform.localPosition = theNewPosLandscape[1];
			else if (ScreenManager.static_screenType == 3) transform.localPosition = theNewPosLandscape[2];
			else transform.localPosition = theNewPosLandscape[1];
		}
	}
}
