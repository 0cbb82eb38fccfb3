/*
 * Moves the main menu from page 0 to page 1. A Fire2 press while time runs, a touch on a collider
 * tagged buttTag, or an editor click calls ButtonPressed, which does nothing once
 * guiPagesManager.use.mainmenuPage is above 0. Otherwise it plays the first sound, and if
 * canOpenOptionsLayer is true it starts OpenOptionsLayer. That coroutine waits 0.25 seconds,
 * slides the GUI camera to the second pagesPosX entry, sets the page to 1 and clears the flag.
 * After the touch cooldown, Update re-arms the flag through CloseOptionsLayer.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[Serializable]
public class guiButt_SettingsOpen : MonoBehaviour
{
    public string buttTag;
    /// <summary>
    /// Touch cooldown in seconds. It is reset to 1 on each accepted touch.
    /// </summary>
    public float buttDelay;
    public AudioClip[] sounds;
    public guiButt_SettingsOpen()
    {
        buttTag = "GuiButtSettings";
        buttDelay = 1f;
        sounds = new AudioClip[0];
    }

    public virtual IEnumerator OpenOptionsLayer()
    {
        yield return new WaitForSeconds(0.25f);
        // Moves only the camera's x over one second with spring easing.
        iTween.MoveTo(buttCam, new Hash {
            { "x", guiPagesManager.use.pagesPosX[1] },
            { "time", 1f },
            { "delay", 0f },
            { "easetype", "spring" },
            { "looptype", "none" }
        }
        )
        ;
        // The page becomes 1 only after the 0.25-second wait. Until then this button's page check
        // still passes, and a page-1 check elsewhere still fails.
        guiPagesManager.use.mainmenuPage = 1;
        canOpenOptionsLayer = false;
    }

    public virtual IEnumerator CloseOptionsLayer()
    {
        yield return new WaitForSeconds(0.25f);
        canOpenOptionsLayer = true;
    }

    private Vector3 targetLoc;

    private GameObject buttCam;

    private GameObject buttParent;

    private GameObject buttUsersLayerOpenClose;

    public bool canOpenOptionsLayer;

    [NonSerialized]
    public static bool STATICcanOpenOptionsLayer;

    public virtual void Awake()
    {
        STATICcanOpenOptionsLayer = canOpenOptionsLayer;
    }

    public virtual void Start()
    {
        buttCam = GameObject.Find("GUI Cam");
        buttParent = transform.parent.gameObject;
    }

    public virtual void Update()
    {
        // The camera is searched for again in each frame where it is missing.
        if (!buttCam) buttCam = GameObject.Find("GUI Cam");
        STATICcanOpenOptionsLayer = canOpenOptionsLayer;
        // Fire2 is ignored while timeScale is zero or below, and it skips the cooldown.
        if (!(Time.timeScale <= 0) && Input.GetButtonDown("Fire2"))
        {
            ButtonPressed();
        }

        if (buttDelay <= 0)
        {
            // While the flag is false after the cooldown, each frame starts a reset coroutine and
            // reads no touches. The flag returns to true about 0.25 seconds later.
            if (!canOpenOptionsLayer)
            {
                StartCoroutine(CloseOptionsLayer());
            }
            else
            {
                int touches = Input.touchCount;
                if (touches >= 1)
                {
                    for (int i = 0; i < Input.touchCount; i++)
                    {
                        Ray ray;
                        RaycastHit hit;
                        if (Input.GetTouch(i).phase == TouchPhase.Began)
                        {
                            ray = buttCam.camera.ScreenPointToRay(Input.GetTouch(i).position);
                            hit = new RaycastHit();
                            if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.CompareTag(buttTag))
                            {
                                buttDelay = 1f;
                                ButtonPressed();
                            }
                        }
                    }
                }
            }
        }
        else
        {
            // Counts down by frame time.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        if (Application.isEditor) ButtonPressed();
    }

    public virtual void ButtonPressed()
    {
        while (true)
        {
            // Only page 0, or a negative page value, passes; on any higher page the press returns
            // silently.
            if (guiPagesManager.use.mainmenuPage > 0) return;
            this.gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
            // The sound plays even when the flag is false, but the camera moves only while it is
            // true.
            if (canOpenOptionsLayer) StartCoroutine(OpenOptionsLayer());
            break;
        }
    }

    public virtual void Main()
    {
    }
}
