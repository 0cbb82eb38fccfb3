/*
 * Opens an external web page when a collider tagged ButtStage1 is touched, found by a raycast from
 * the camera object named GUI FG Cam, or when this object is clicked in the editor. Each accepted
 * press plays the first sound and then branches on canOpenOptionsLayer. When the flag is true,
 * OpenOptionsLayer waits 0.25 seconds, opens URLstring and clears the flag. When it is false,
 * CloseOptionsLayer only sets it back. Starting from true, presses therefore alternate between
 * opening the page and re-arming. The flag is copied into a static field in Awake and in every
 * Update.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[Serializable]
public class guiButt_DevSiteOpen : MonoBehaviour
{
    /// <summary>
    /// Passed to Application.OpenURL. A value set in the inspector replaces this default.
    /// </summary>
    public string URLstring;
    /// <summary>
    /// Touch cooldown in seconds. Each accepted touch resets it to 1, and touches are read only
    /// once it reaches zero.
    /// </summary>
    public float buttDelay;
    public AudioClip[] sounds;
    public guiButt_DevSiteOpen()
    {
        URLstring = "https://www.lorrovel.example/";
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
        buttCam = GameObject.Find("GUI FG Cam");
        layerCam = GameObject.FindGameObjectWithTag("OptionsLayerCam");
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
                        // The required tag is fixed here rather than taken from a field.
                        if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.CompareTag("ButtStage1"))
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
            // Counts down by frame time, so about one second passes before touches are read again.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        // Mouse clicks count only in the editor; on a device, touches drive the button.
        if (Application.isEditor) ButtonPressed();
    }

    public virtual void ButtonPressed()
    {
        // The loop runs exactly once, because the flag is either true or false and each branch
        // breaks.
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
        // The page opens 0.25 seconds after the sound, and the flag is cleared only after that.
        yield return new WaitForSeconds(0.25f);
        Application.OpenURL(URLstring);
        canOpenOptionsLayer = false;
    }

    public virtual void CloseOptionsLayer()
    {
        // Re-arms the button so that the next press opens the page again.
        canOpenOptionsLayer = true;
    }

    public virtual void Main()
    {
    }
}
