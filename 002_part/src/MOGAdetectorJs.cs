/*
 * Polls joystick names every two seconds. On each change between none and some, it updates
 * connected and its static copy, keeps the screen awake while any controller is present, and
 * restores the system sleep setting when none remain.
 */
using System;
using UnityEngine;

[Serializable]
public class MOGAdetectorJs : MonoBehaviour
{
    public bool connected;

    [NonSerialized]
    public static bool static_connected;

    public string[] controllers;

    public void Start()
    {
        InvokeRepeating("MogaChecker", 0, 2);
    }

    public void Update()
    {
    }

    public void MogaChecker()
    {
        controllers = Input.GetJoystickNames();
        if (!connected && controllers.Length > 0)
        {
            Screen.sleepTimeout = SleepTimeout.NeverSleep;
            connected = true;
            Debug.Log("Connected");
        }
        else if (connected && controllers.Length == 0)
        {
            Screen.sleepTimeout = SleepTimeout.SystemSetting;
            connected = false;
            Debug.Log("Disconnected");
        }
        static_connected = connected;
    }
}
