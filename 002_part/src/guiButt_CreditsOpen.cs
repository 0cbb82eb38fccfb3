/*
 * Opens the credits screen from the main menu. A press comes from the Fire3 button, from a touch
 * on a collider tagged buttTag once the cooldown has run out, or from a mouse click in the editor,
 * and it starts the ButtonPressed coroutine. ButtonPressed acts only while
 * guiPagesManager.use.mainmenuPage is 1. It plays the first clip, waits 0.25 seconds, and then
 * OpenCreditsLayer shows the credits objects, slides the GUI camera to page 2 and records page 2.
 * CloseCreditsLayer hides them again and asks the roll to reset. The instance flag
 * canOpenCreditsLayer is copied into a static field in Awake and in every Update.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[Serializable]
public class guiButt_CreditsOpen : MonoBehaviour
{
    /// <summary>
    /// A touch counts as a press of this button only when the collider it hits carries this tag.
    /// </summary>
    public string buttTag;
    /// <summary>
    /// Cooldown in seconds. Touches are ignored while it is above zero, and each accepted touch
    /// sets it back to 1. The starting value of 1 also blocks touches for the first second.
    /// </summary>
    public float buttDelay;
    public AudioClip[] sounds;
    public guiButt_CreditsOpen()
    {
        buttTag = "GuiButtCredits";
        buttDelay = 1f;
        sounds = new AudioClip[0];
    }

    public virtual IEnumerator ButtonPressed()
    {
        // Only page 1 can open the credits; from any other page the press ends here with no sound.
        if (guiPagesManager.use.mainmenuPage != 1) yield break;
        this.gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
        AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
        yield return new WaitForSeconds(0.25f);
        OpenCreditsLayer();
        yield break;
    }

    private Vector3 targetLoc;

    private GameObject buttCam;

    private GameObject mainCam;

    private GameObject buttParent;

    private GameObject buttUsersLayerOpenClose;

    public Transform creditsRoll;

    public Transform creditsBGobj;

    public GameObject[] buttons;

    public float[] buttStartXval;

    private float buttPlayStartYval;

    public bool canOpenCreditsLayer;

    [NonSerialized]
    public static bool STATICcanOpenCreditsLayer;

    public virtual void Awake()
    {
        // The credits objects start hidden, and only OpenCreditsLayer shows them.
        creditsRoll.gameObject.SetActive(false);
        creditsBGobj.gameObject.SetActive(false);
        STATICcanOpenCreditsLayer = canOpenCreditsLayer;
    }

    public virtual void Start()
    {
        buttCam = GameObject.Find("GUI Cam");
        buttParent = transform.parent.gameObject;
        Invoke("DelayedStart", 0.2f);
    }

    public virtual void DelayedStart()
    {
    }

    public virtual void Update()
    {
        STATICcanOpenCreditsLayer = canOpenCreditsLayer;
        // The camera is searched for again in each frame where it is missing, because the touch
        // raycast below needs it.
        if (!buttCam) buttCam = GameObject.Find("GUI Cam");
        // Fire3 skips the buttDelay cooldown and the tag check, but the page check in
        // ButtonPressed still applies.
        if (Input.GetButtonDown("Fire3"))
        {
            StartCoroutine(ButtonPressed());
        }

        if (buttDelay <= 0)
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
                        // The ray reaches 1000 units. The loop does not stop after a hit.
                        if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.CompareTag(buttTag))
                        {
                            buttDelay = 1f;
                            StartCoroutine(ButtonPressed());
                        }
                    }
                }
            }
        }
        else
        {
            // The cooldown shrinks by frame time. At 60 fps it loses about 0.0167 per frame, so it
            // reaches zero after about one second.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        if (Application.isEditor) StartCoroutine(ButtonPressed());
    }

    public virtual void OpenCreditsLayer()
    {
        creditsRoll.gameObject.SetActive(true);
        creditsBGobj.gameObject.SetActive(true);
        // Moves only the camera's x to the third pagesPosX entry over one second with spring
        // easing.
        iTween.MoveTo(buttCam, new Hash {
            { "x", guiPagesManager.use.pagesPosX[2] },
            { "time", 1f },
            { "delay", 0f },
            { "easetype", "spring" },
            { "looptype", "none" }
        }
        )
        ;
        // Once the page is 2, later presses of this button stop at the page check.
        guiPagesManager.use.mainmenuPage = 2;
        canOpenCreditsLayer = false;
    }

    public virtual void CloseCreditsLayer()
    {
        canOpenCreditsLayer = true;
        // No error is raised if nothing on the roll handles ResetCredits. The objects are hidden
        // afterwards, and the flag is already true again.
        creditsRoll.SendMessage("ResetCredits", string.Empty, SendMessageOptions.DontRequireReceiver);
        creditsRoll.gameObject.SetActive(false);
        creditsBGobj.gameObject.SetActive(false);
    }

    public virtual void Main()
    {
    }
}
