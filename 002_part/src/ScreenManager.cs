/*
 * Awake forces a fixed resolution on two device kinds flagged in initialLoader_logic, then sorts
 * the screen's aspect ratio into a static screen type. Update tracks orientation from the window
 * shape in the editor and from the device sensor elsewhere, and calls SwitchedOrientation only on
 * a change, which resizes on Android.
 */
using System;
using UnityEngine;

[Serializable]
public class ScreenManager : MonoBehaviour
{
    public float screenWidth = 1024;

    public float screenHeight = 768;

    public float screenAspectRatio;

    public int screenType;

    [NonSerialized]
    public static int static_screenType;

    public bool myOrientationIsPortrait;

    public void Awake()
    {
        if (initialLoader_logic.static_isGameStick)
        {
            Screen.SetResolution(640, 360, true);
        }
        else if (initialLoader_logic.static_isOUYA)
        {
            Screen.SetResolution(960, 540, true);
        }
        else if (initialLoader_logic.static_isAndroid)
        {

        }
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        // Dividing the long side by the short one gives the same ratio, at least 1, in both
        // portrait and landscape.
        if (!(screenWidth <= screenHeight))
        {
            screenAspectRatio = screenWidth / screenHeight;
        }
        else
        {
            screenAspectRatio = screenHeight / screenWidth;
        }
        // For example, 1920x1080 gives 1.777, type 3; 1280x800 gives 1.6, type 1; 1024x768 gives
        // 1.333, type 2. A ratio of 1.33 or less sets nothing, so static_screenType keeps its
        // previous value, which is 0 before any assignment.
        if (!(screenAspectRatio <= 1.77f))
        {
            static_screenType = 3;
            print("16:9 wide");
        }
        else if (!(screenAspectRatio <= 1.45f))
        {
            static_screenType = 1;
            print("3:2");
        }
        else if (!(screenAspectRatio <= 1.33f))
        {
            static_screenType = 2;
            print("4:3");
        }
        screenType = static_screenType;
    }

    public void Update()
    {
        // These device kinds skip orientation tracking entirely.
        if (initialLoader_logic.static_isGameStick) return;
        if (initialLoader_logic.static_isOUYA) return;
        if (initialLoader_logic.static_isIOS) return;
        bool wasPortrait;
        wasPortrait = myOrientationIsPortrait;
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
        else
        {
            // Face-up, face-down and unknown orientations match neither branch, so the previous
            // orientation is kept.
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

    public void SwitchedOrientation()
    {
        if (myOrientationIsPortrait)
        {
            // Uses the half-size of the Awake dimensions, swapped for portrait: 1280x720 becomes
            // 360x640 in portrait and 640x360 in landscape.
            if (initialLoader_logic.static_isAndroid) Screen.SetResolution((int)(screenHeight / 2), (int)(screenWidth / 2), true);
        }
        else
        {
            if (initialLoader_logic.static_isAndroid) Screen.SetResolution((int)(screenWidth / 2), (int)(screenHeight / 2), true);
        }
    }
}
