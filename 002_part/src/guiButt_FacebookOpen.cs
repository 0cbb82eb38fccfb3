/*
 * Opens a web page when a collider tagged buttTag is touched, found by a raycast from the camera
 * object named GUI Cam, or when this object is clicked in the editor. A press plays the first
 * sound and then branches on canOpenOptionsLayer. When the flag is true, OpenOptionsLayer opens
 * URLstring after 0.25 seconds and clears the flag. When it is false, CloseOptionsLayer sets the
 * flag back. Starting from true, presses alternate between opening and re-arming. Awake and every
 * Update copy the flag into a static field.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[Serializable]
public class guiButt_FacebookOpen : MonoBehaviour
{
    /// <summary>
    /// Tag the touched collider must carry for a touch to count as a press.
    /// </summary>
    public string buttTag;
    public string URLstring;
    /// <summary>
    /// Touch cooldown in seconds. It starts at 1, is reset to 1 on each accepted touch, and touches
    /// are ignored until it reaches zero.
    /// </summary>
    public float buttDelay;
    public AudioClip[] sounds;
    public guiButt_FacebookOpen()
    {
        buttTag = "GuiButtFacebook";
        URLstring = "https://www.facebook.com/LorroVel";
        buttDelay = 1f;
        sounds = new AudioClip[0];
    }

    private Vector3 targetLoc;

    private GameObject buttCam;

    private GameObject layerCam;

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
        STATICcanOpenOptionsLayer = canOpenOptionsLayer;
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
                        // The ray reaches 1000 units.
                        if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.CompareTag(buttTag))
                        {
                            buttDelay = 1f;
                            ButtonPressed();
                        }
                    }
                }
            }
        }
        else
        {
            // Counts down by elapsed frame time.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        // Clicks count only in the editor.
        if (Application.isEditor) ButtonPressed();
    }

    public virtual void ButtonPressed()
    {
        // Runs exactly once, because one of the two branches always matches and breaks.
        while (true)
        {
            this.gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
            if (canOpenOptionsLayer)
            {
                StartCoroutine(OpenOptionsLayer());
                break;
            }
            if (!canOpenOptionsLayer)
            {
                CloseOptionsLayer();
                break;
            }
        }
    }

    public virtual IEnumerator OpenOptionsLayer()
    {
        // The page opens 0.25 seconds after the press sound, and the flag is cleared only after
        // the page opens.
        yield return new WaitForSeconds(0.25f);
        Application.OpenURL(URLstring);
        canOpenOptionsLayer = false;
    }

    public virtual void CloseOptionsLayer()
    {
        canOpenOptionsLayer = true;
    }

    public virtual void Main()
    {
    }
}
