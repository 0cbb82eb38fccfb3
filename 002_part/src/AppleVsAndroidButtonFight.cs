/*
 * Keeps only one platform's buttons. On Awake it records the runtime platform in a string and
 * destroys one set of button objects: the Apple set on Android and on any other platform, and the
 * Android set on iPhone.
 */
using System;
using UnityEngine;

[Serializable]
public class AppleVsAndroidButtonFight : MonoBehaviour
{
    public string platform = "which platform am I on?";

    public GameObject[] buttonsForApple;

    public GameObject[] buttonsForAndroid;

    public void Awake()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            platform = "Android";
            HideAppleButts();
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            platform = "iOS";
            HideAndroidButts();
        }
        else
        {
            platform = "whatever";
            // The editor and desktop builds fall through to here, so they keep the Android
            // buttons.
            HideAppleButts();
        }
    }

    public void HideAppleButts()
    {
        foreach (GameObject go in buttonsForApple)
        {
            Destroy(go);
        }
    }

    public void HideAndroidButts()
    {
        foreach (GameObject go in buttonsForAndroid)
        {
            Destroy(go);
        }
    }

    public void Update()
    {
    }
}
