/*
 * Moves a row of option buttons out and back in. Start records each button's y position, moves
 * every button to this object's y, and, if startOpen is set, calls ButtonPressed after 2 seconds.
 * Each press plays the first sound scaled by the game's sfx and master music volumes, then
 * branches on canOpenOptionsLayer. When the flag is true, the parent rotates to z 0 and
 * OpenOptionsLayer tweens each button back to its recorded y. When it is false, the parent rotates
 * to z 180 and CloseOptionsLayer tweens the buttons to this object's y. Presses come from a touch
 * on a collider tagged OptionsButtOpenClose, found by a raycast from GUI FG Cam, or from an editor
 * click. The flag is copied into a static field in Awake and in every Update.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;
[Serializable]
public class guiButt_OptionsOpenClose : MonoBehaviour
{
    public Transform creditsRoll;

    /// <summary>
    /// When true, Start schedules an automatic press two seconds in. That press opens the buttons
    /// if the flag is true at that moment.
    /// </summary>
    public bool startOpen;

    /// <summary>
    /// Touch cooldown in seconds. Each accepted touch resets it to 1.
    /// </summary>
    public float buttDelay;

    public AudioClip[] sounds;

    public guiButt_OptionsOpenClose()
    {
        startOpen = true;
        buttDelay = 1f;
        sounds = new AudioClip[0];
    }

    public virtual void ButtonPressed()
    {
        // Runs exactly once, because one branch always matches and breaks.
        while (true)
        {
            // The volume is the product of three factors. For example, with sfxVolume 0.8 and
            // MasterMusicVolume 0.5 the clip plays at 0.25 × 0.8 × 0.5 = 0.1.
            AudioSource.PlayClipAtPoint(sounds[0], Camera.main.transform.position, ((0.25f * GameDirectorScript.sfxVolume) * GameDirectorScript.MasterMusicVolume));
            if (canOpenOptionsLayer)
            {
                // The parent turns back to z 0 over one second while the buttons spread out.
                iTween.RotateTo(buttParent, new Hash {
                    { "z", 0 },
                    { "time", 1f },
                    { "delay", 0f },
                    { "easetype", "spring" },
                    { "looptype", "none" }
                }
                )
                ;
                OpenOptionsLayer();
                break;
            }
            if (!canOpenOptionsLayer)
            {
                // The parent turns to z 180 while the buttons gather.
                iTween.RotateTo(buttParent, new Hash {
                    { "z", 180 },
                    { "time", 1f },
                    { "delay", 0f },
                    { "easetype", "spring" },
                    { "looptype", "none" }
                }
                )
                ;
                CloseOptionsLayer();
                break;
            }
        }
    }

    public bool canOpenOptionsLayer;

    [NonSerialized]
    public static bool STATICcanOpenOptionsLayer;

    private Vector3 targetLoc;

    /// <summary>
    /// Any inspector value is replaced in Start by the object named GUI FG Cam.
    /// </summary>
    public GameObject buttCam;

    private GameObject layerCam;

    private GameObject buttParent;

    private GameObject buttUsersLayerOpenClose;

    public GameObject[] buttons;

    /// <summary>
    /// Open y position for each button, at the same index as buttons. Start fills it and
    /// OpenOptionsLayer reads it, so the buttons array must keep its length after Start.
    /// </summary>
    public float[] buttStartYval;

    public virtual void Awake()
    {
        STATICcanOpenOptionsLayer = canOpenOptionsLayer;
    }

    public virtual void Start()
    {
        buttCam = GameObject.Find("GUI FG Cam");
        layerCam = GameObject.FindGameObjectWithTag("OptionsLayerCam");
        buttParent = transform.parent.gameObject;
        // Sized to match buttons, so each button has exactly one recorded y.
        buttStartYval = new float[buttons.Length];
        {
            int index = 0;
            int last = (buttons.Length - 1);
            // The guard lets an empty buttons array skip the do-while, which would otherwise run
            // once.
            if (index <= last)
            {
                do
                {
                    // The y is stored before the button is moved, so it holds the open position.
                    buttStartYval[index] = buttons[index].transform.position.y;
                    float startY = transform.position.y;
                    Vector3 pos = buttons[index].transform.position;
                    pos.y = startY;
                    buttons[index].transform.position = pos;
                    index++;
                } while (index <= last);
            }
        }
        // The automatic press runs after the buttons have been collapsed above.
        if (startOpen) Invoke("ButtonPressed", 2);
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
                        if (Physics.Raycast(ray, out hit, 1000) && hit.collider.gameObject.CompareTag("OptionsButtOpenClose"))
                        {
                            buttDelay = 1f;
                            ButtonPressed();
                            // Stops after the first matching touch, so one frame triggers at most
                            // one press.
                            break;
                        }
                    }
                }
            }
        }
        else
        {
            // Counts down by frame time, so touches resume after about one second.
            buttDelay -= 1 * Time.deltaTime;
        }
    }

    public virtual void OnMouseDown()
    {
        if (Application.isEditor) ButtonPressed();
    }

    public virtual void OpenOptionsLayer()
    {
        {
            int index = 0;
            if (index < buttons.Length)
            {
                do
                {
                    // Each button springs to its stored y over 0.5 seconds.
                    iTween.MoveTo(buttons[index], new Hash {
                        { "y", buttStartYval[index] },
                        { "time", 0.5f },
                        { "delay", 0f },
                        { "isLocal", true },
                        { "easetype", "spring" },
                        { "looptype", "none" }
                    }
                    )
                    ;
                    index++;
                } while (index < buttons.Length);
            }
        }
        // Clearing the flag makes the next press close the buttons.
        canOpenOptionsLayer = false;
    }

    public virtual void CloseOptionsLayer()
    {
        {
            int index = 0;
            if (index < buttons.Length)
            {
                do
                {
                    // Each button eases to this object's current y over 0.5 seconds.
                    iTween.MoveTo(buttons[index], new Hash {
                        { "y", transform.position.y },
                        { "time", 0.5f },
                        { "delay", 0f },
                        { "isLocal", true },
                        { "easetype", "easeInOutSine" },
                        { "looptype", "none" }
                    }
                    )
                    ;
                    index++;
                } while (index < buttons.Length);
            }
        }
        // Setting the flag makes the next press open the buttons again.
        canOpenOptionsLayer = true;
    }

    public virtual void Main()
    {
    }
}
