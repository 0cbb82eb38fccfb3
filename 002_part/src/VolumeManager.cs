/*
 * Start loads the saved music mute setting into the shared MasterMusicVolume and saves a default
 * of on if none exists. Each frame, it pauses and silences the AudioListener while that volume is
 * 0 and restores it once the volume is nonzero.
 */
using System;
using UnityEngine;

[Serializable]
public class VolumeManager : MonoBehaviour
{
    /// <summary>
    /// Forwards to GameDirectorScript's static, so both classes read and write one value.
    /// </summary>
    public static float MasterMusicVolume { get { return GameDirectorScript.MasterMusicVolume; } set { GameDirectorScript.MasterMusicVolume = value; } }

    public bool PPVol;

    public void Start()
    {
        playerprefs_CheckMuteSetting();
    }

    public void Update()
    {
        if (MasterMusicVolume == 0)
        {
            if (!AudioListener.pause)
            {
                AudioListener.pause = true;
                AudioListener.volume = 0;
            }
        }
        else if (AudioListener.pause)
        {
            AudioListener.pause = false;
            AudioListener.volume = 1;
        }
    }

    public void playerprefs_CheckMuteSetting()
    {
        if (PlayerPrefs.HasKey("_MasterMusicVolume"))
        {
            print("hasPPmute");
            PPVol = (PlayerPrefs.GetInt("_MasterMusicVolume") == 1);
            if (PPVol) MasterMusicVolume = 1; else MasterMusicVolume = 0;
        }
        else
        {
            print("hasntPPmute");
            MasterMusicVolume = 1;
            PlayerPrefs.SetInt("_MasterMusicVolume", 1);
        }
    }
}
