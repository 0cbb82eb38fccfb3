/*
 * Opens a web page from a touch on a collider tagged buttTag, found by a raycast from the camera
 * object named GUI Cam, or from a click in the editor. A press plays the first sound and, only
 * while canOpenOptionsLayer is true, starts OpenOptionsLayer, which waits 0.25 seconds, opens
 * URLstring and clears the flag. Re-arming happens in Update rather than on a second press: after
 * the cooldown ends with the flag false, CloseOptionsLayer sets the flag back to true 0.25 seconds
 * later. The flag is copied into a static field in Awake and in every Update.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;
[Serializable]
public class guiButt_OpenSocialMediaSite : MonoBehaviour
{
    public string buttTag;
    public string URLstring;
    /// <summary>
    /// Seconds before touches are read again. Each accepted touch resets it to 1.
    /// </summary>
    public float buttDelay;
    public AudioClip[] sounds;
    public guiButt_OpenSocialMediaSite()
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
            // While the flag is false, each frame after the cooldown starts another 0.25-second
            // reset coroutine and reads no touches. For example, after a press at time 0 the page
            // opens at 0.25 s, the cooldown ends near 1 s, and the flag is true again near 1.25 s.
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
            // Counts down by elapsed frame time.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        // Editor clicks go through the same ButtonPressed as touches.
        if (Application.isEditor) ButtonPressed();
    }

    public virtual void ButtonPressed()
    {
        this.gameObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
        AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, 0.25f);
        // The sound plays on every press, but the page opens only while the flag is true.
        if (canOpenOptionsLayer) StartCoroutine(OpenOptionsLayer());
    }

    public virtual IEnumerator OpenOptionsLayer()
    {
        yield return new WaitForSeconds(0.25f);
        Application.OpenURL(URLstring);
        canOpenOptionsLayer = false;
    }

    public virtual IEnumerator CloseOptionsLayer()
    {
        yield return new WaitForSeconds(0.25f);
        canOpenOptionsLayer = true;
    }

    public virtual void Main()
    {
    }
}
