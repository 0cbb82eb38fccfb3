/*
 * Sets the attached camera's orthographic size from per-screen-type tables whenever the
 * orientation flips. It uses the portrait table or the landscape table depending on the detected
 * orientation. Update does nothing while either initialLoader_logic flag, static_isGameStick or
 * static_isOUYA, is set.
 */
using System;
using UnityEngine;

[Serializable]
public class ratiofixCameraFOV : MonoBehaviour
{
	public float[] theFOVsize;
	public float[] theFOVsizeLandscape;
	public bool myOrientationIsPortrait;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
        {
			return;
        }
		// The previous value is kept so a resize happens only on a change. Because the flag starts
		// false, a first landscape reading triggers nothing, but a first portrait reading does.
		bool wasPortrait = myOrientationIsPortrait;
		// In the editor, orientation comes from the window's shape. On a device, face-up,
		// face-down and unknown readings leave the last value in place.
		if (Application.isEditor)
        {
			if (Screen.width < Screen.height)
            {
				myOrientationIsPortrait = true;
			}
			else
            {
				myOrientationIsPortrait = false;
			}
		}
		else if (Input.deviceOrientation == DeviceOrientation.Portrait || Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown)
        {
			myOrientationIsPortrait = true;
		}
		else if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft || Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
			myOrientationIsPortrait = false;
		}
		if (wasPortrait != myOrientationIsPortrait)
        {
			SwitchedOrientation();
		}
	}

	/// <summary>
	/// Screen type 1 maps to index 0, type 2 to index 1 and type 3 to index 2; any other type falls
	/// back to index 1. Each table therefore needs three entries. For example, type 3 in landscape
	/// uses theFOVsizeLandscape[2].
	/// </summary>
	public virtual void SwitchedOrientation()
	{
		if (myOrientationIsPortrait)
        {
			if (ScreenManager.static_screenType == 1)
			{
				((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsize[0];
			}
			else if (ScreenManager.static_screenType == 2)
			{
				((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsize[1];
			}
			else if (ScreenManager.static_screenType == 3)
			{
				((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsize[2];
			}
			else
			{
				((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsize[1];
			}
		}
		else if (ScreenManager.static_screenType == 1)
		{
			((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsizeLandscape[0];
		}
		else if (ScreenManager.static_screenType == 2)
		{
			((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsizeLandscape[1];
		}
		else if (ScreenManager.static_screenType == 3)
		{
			((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsizeLandscape[2];
		}
		else
		{
			((Camera)this.gameObject.GetComponent(typeof(Camera))).camera.orthographicSize = theFOVsizeLandscape[1];
		}
	}

	public virtual void Main()
	{
	}
}
