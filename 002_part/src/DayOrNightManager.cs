/*
 * Switches the scene between a day look and a night look. It swaps textures on shared materials,
 * replaces per-object materials, toggles two object lists and copies material properties. Static
 * fields hold the chosen time across scene loads, and the instance fields mirror them. Start
 * restores a time from those statics, and Update lets either shoulder button flip it in some
 * levels or on GUI page 2.
 */
using System;
using UnityEngine;

[Serializable]
public class DayOrNightManager : MonoBehaviour
{

    [NonSerialized]
    public static bool static_isDay = true;

    [NonSerialized]
    public static bool static_theTime_isDay = true;

    [NonSerialized]
    public static float static_timeSwitchDelay = 20f;

    [NonSerialized]
    public static bool static_hasSwitchedDayTime;

    public bool isDay;

    public bool theTime_isDay;

    public bool canCountdownTime;

    public float timeSwitchDelay;

    public float init_timeSwitchDelay;

    public Material[] materialsToChangeTexture;

    public Texture2D[] texturesForDay;

    public Texture2D[] texturesForNight;

    public GameObject[] objToSwapMaterial;

    public Material[] materialsToSwapToDay;

    public Material[] materialsToSwapToNight;

    public Material[] materialsToOverwrite;

    public Material[] materialsToOverwriteToDay;

    public Material[] materialsToOverwriteToNight;

    public GameObject[] objToHideAtDay;

    public GameObject[] objToHideAtNight;

    public GameObject buttonInstructionObj;

    public AudioClip[] sounds;

    public DayOrNightManager()
    {
        isDay = true;
        theTime_isDay = true;
        canCountdownTime = true;
        timeSwitchDelay = 20;
        init_timeSwitchDelay = 20;
        sounds = new AudioClip[0];
    }

    public virtual void Start()
    {
        theTime_isDay = static_theTime_isDay;
        // When continuing a game, the saved time is restored. Otherwise the last shown look is
        // applied. If a switch was flagged, the countdown delay and saved time are reset to match
        // it, and the flag is cleared.
        if (gameplayDirector.static_ContinueWhereLeftOff)
        {
            SetupTimeOfDay(theTime_isDay);
        }
        else
        {
            SetupTimeOfDay(static_isDay);
            if (static_hasSwitchedDayTime)
            {
                static_timeSwitchDelay = init_timeSwitchDelay;
                static_theTime_isDay = static_isDay;
                static_hasSwitchedDayTime = false;
            }
        }
    }

    public virtual void SetupTimeOfDay(bool isDayTime)
    {
        // One counter walks the texture array, so texturesForDay and texturesForNight each need at
        // least as many entries as materialsToChangeTexture.
        int textureIndex = 0;
        if (isDayTime)
        {
            foreach (Material material in materialsToChangeTexture)
            {
                // These are shared material assets, so the new texture shows on every renderer
                // that uses them.
                material.mainTexture = texturesForDay[textureIndex++];
            }

            // materialsToSwapToDay is read by the same index as objToSwapMaterial, so both arrays
            // must line up in length and order.
            for (int i = 0; i < objToSwapMaterial.Length; i++)
            {
                // The current texture offset is read before the swap and written back afterwards,
                // so a scrolled texture keeps its position. The night branch sets the material
                // without doing this.
                Vector2 textureOffset = objToSwapMaterial[i].renderer.material.GetTextureOffset("_MainTex");
                objToSwapMaterial[i].renderer.material = materialsToSwapToDay[i];
                objToSwapMaterial[i].renderer.material.SetTextureOffset("_MainTex", textureOffset);
            }

            foreach (GameObject obj in objToHideAtDay)
            {
                obj.SetActive(false);
            }
            foreach (GameObject obj in objToHideAtNight)
            {
                obj.SetActive(true);
            }
            // materialsToOverwriteToDay must line up index by index with materialsToOverwrite.
            for (int i = 0; i < materialsToOverwrite.Length; i++)
            {
                materialsToOverwrite[i].CopyPropertiesFromMaterial(materialsToOverwriteToDay[i]);
            }
        }
        else
        {
            foreach (Material material in materialsToChangeTexture)
            {
                material.mainTexture = texturesForNight[textureIndex++];
            }
            for (int i = 0; i < objToSwapMaterial.Length; i++)
            {
                objToSwapMaterial[i].renderer.material = materialsToSwapToNight[i];
            }
            foreach (GameObject obj in objToHideAtNight)
            {
                obj.SetActive(false);
            }
            foreach (GameObject obj in objToHideAtDay)
            {
                obj.SetActive(true);
            }
            for (int i = 0; i < materialsToOverwrite.Length; i++)
            {
                materialsToOverwrite[i].CopyPropertiesFromMaterial(materialsToOverwriteToNight[i]);
            }
        }
        // Writing the statics as well lets the next scene's Start, and Update, pick up this
        // choice.
        theTime_isDay = (static_theTime_isDay = isDayTime);
        isDay = (static_isDay = isDayTime);
    }

    public virtual void Update()
    {
        // The static value is the source of truth, so any external change to it shows up here
        // every frame.
        isDay = static_isDay;
        // Toggling is offered only in loaded levels 2 and 4 or on GUI page 2; everywhere else the
        // instruction object is hidden.
        if (Application.loadedLevel == 2 || Application.loadedLevel == 4 || gameplayDirector.use.guiPage == 2)
        {
            if (buttonInstructionObj)
            {
                buttonInstructionObj.SetActive(true);
            }
            if (Input.GetButtonDown("FireL1") || Input.GetButtonDown("FireR1"))
            {
                // The toggle flips static_isDay but leaves static_hasSwitchedDayTime unchanged.
                static_isDay = !static_isDay;
                if (!Application.isEditor)
                {
                    transitionsManager.use.canQuickFlashScreen = true;
                }
                SetupTimeOfDay(static_isDay);
                // sounds starts as an empty array, so at least one clip must be assigned for this
                // call to succeed.
                AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 1f);
            }
        }
        else if (buttonInstructionObj)
        {
            buttonInstructionObj.SetActive(false);
        }
    }

    public virtual void Main()
    {
    }
}
