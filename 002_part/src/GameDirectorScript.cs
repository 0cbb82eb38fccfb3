/*
 * Holds static fields shared across scenes (results, game mode, pause flag, volumes) and runs a
 * "Quit to Menu?" pause prompt. Start removes duplicate directors and keeps the survivor across
 * scene loads. FixedUpdate follows the camera and pauses on Escape in the two gameplay scenes.
 * While paused, FixedUpdate and OnGUI both read horizontal input, confirm keys and mouse hover to
 * move a two-state selector. Every path ends in answerYes or answerNo, which clear the pause and
 * restore timeScale.
 */
using System;
using UnityEngine;

[Serializable]
public class GameDirectorScript : MonoBehaviour
{
    /// <summary>
    /// These statics belong to no instance, so they outlive scene loads and duplicate directors;
    /// ResetGlobals zeroes the first three.
    /// </summary>
    [NonSerialized]
    public static float myBoostRecord_PreviousResult;

    [NonSerialized]
    public static int totalDistanceToShow;

    [NonSerialized]
    public static int totalPickupsCollectedToShow;

    [NonSerialized]
    public static int GameModePlayed;

    public GUIStyle myStyle;

    public GUIStyle myHeadingStyle;

    public Texture2D gamePausedBGTexture;

    public Texture2D gamePausedButtonTexture;

    public Texture2D gamePausedSelectorTexture;

    /// <summary>
    /// Set only by Escape in FixedUpdate and cleared only by answerYes or answerNo; Time.timeScale
    /// is 0 while it is true.
    /// </summary>
    [NonSerialized]
    public static bool gamePaused;

    /// <summary>
    /// 0 selects No (the right-hand button) and 1 selects Yes (the left-hand button); it starts on
    /// Yes.
    /// </summary>
    private int selectorState = 1;

    /// <summary>
    /// OnGUI's own clock for the selector rate limit, because Time.time does not advance while
    /// Time.timeScale is 0.
    /// </summary>
    private float myTimer;

    /// <summary>
    /// Minimum gap between selector toggles, so a held input flips the choice about four times per
    /// second at most.
    /// </summary>
    private float flashRate = 0.25f;

    private float nextFlash;

    public int moveX;

    /// <summary>
    /// rectButton0 and rectButton1 are the No and Yes rects in GUI space, with y measured from the
    /// top. The b variants mirror them to Screen.height - 260 - height because Input.mousePosition
    /// counts y from the bottom. For example, with a 1024x768 screen and a 200x80 texture: No
    /// x=532, Yes x=292, b y=428.
    /// </summary>
    private Rect rectButton0;

    private Rect rectButton1;

    private Rect rectButton0b;

    private Rect rectButton1b;

    public bool primaryInstance;

    /// <summary>
    /// Either 0 or 1, from the saved mute preference. In this class it scales both the music and
    /// every sound effect.
    /// </summary>
    [NonSerialized]
    public static float MasterMusicVolume;

    public bool PPVol;

    [NonSerialized]
    public static float sfxVolume = 1f;

    [NonSerialized]
    public static float musicVolume = 0.5f;

    [NonSerialized]
    public static float MasterSfxVolume = 1f;

    /// <summary>
    /// The code plays index 0 on a selector move, 1 on Yes, 2 on No and 3 on pause, so the array
    /// needs at least four clips.
    /// </summary>
    public AudioClip[] sounds = new AudioClip[0];

    public void Awake()
    {
        if (GetComponent<AudioSource>()) GetComponent<AudioSource>().volume = musicVolume * MasterMusicVolume;
        // Clears any timeScale of 0 left by a pause and keeps the physics step at 0.02 s scaled by
        // it.
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f * Time.timeScale;
        transform.position = Camera.main.transform.position;
        // These rects read Screen size and the button texture once, so the texture must be
        // assigned before Awake; a later resize does not move them.
        rectButton0 = new Rect(Screen.width / 2 + 20, 260, gamePausedButtonTexture.width, gamePausedButtonTexture.height);
        rectButton1 = new Rect(Screen.width / 2 - gamePausedButtonTexture.width - 20, 260, gamePausedButtonTexture.width, gamePausedButtonTexture.height);
        rectButton0b = new Rect(Screen.width / 2 + 20, Screen.height - 260 - gamePausedButtonTexture.height, gamePausedButtonTexture.width, gamePausedButtonTexture.height);
        rectButton1b = new Rect(Screen.width / 2 - gamePausedButtonTexture.width - 20, Screen.height - 260 - gamePausedButtonTexture.height, gamePausedButtonTexture.width, gamePausedButtonTexture.height);
    }

    public void Start()
    {
        // Runs before DontDestroyOnLoad, so a copy arriving with a new scene removes itself
        // instead of persisting.
        TestForDuplicates();
        Application.targetFrameRate = 42;
        // A stored 1 means music on and any other stored value mutes. With no key it defaults to
        // on without saving; VolumeManager is what writes that default.
        if (PlayerPrefs.HasKey("_MasterMusicVolume"))
        {
            PPVol = (PlayerPrefs.GetInt("_MasterMusicVolume") == 1);
            if (PPVol) MasterMusicVolume = 1; else MasterMusicVolume = 0;
        }
        else
        {
            MasterMusicVolume = 1;
        }
        DontDestroyOnLoad(this);
    }

    /// <summary>
    /// Every object returned is checked for primaryInstance, wherever the search puts the primary.
    /// An object that finds no primary claims the role itself.
    /// </summary>
    public void TestForDuplicates()
    {
        bool primaryFound = false;
        GameDirectorScript[] mygds = FindObjectsOfType(typeof(GameDirectorScript)) as GameDirectorScript[];
        for (int i = 0; i < mygds.Length; i++)
        {
            if (mygds[i].primaryInstance) primaryFound = true;
        }
        if (primaryFound) Destroy(gameObject);
        else primaryInstance = true;
    }

    public void FixedUpdate()
    {
        // Escape pauses only in these two scenes; in every other scene the director sits 10 units
        // above the camera.
        if (Application.loadedLevelName == "Gameplay StageClear" || Application.loadedLevelName == "Gameplay Endless")
        {
            transform.position = Camera.main.transform.position;
            if (Input.GetKeyUp(KeyCode.Escape) && !gamePaused)
            {
                AudioSource.PlayClipAtPoint(sounds[3], transform.position, 0.5f * sfxVolume * MasterMusicVolume);
                gamePaused = true;
                // With timeScale at 0 Unity stops calling FixedUpdate, so from the next step the
                // paused input is handled only in OnGUI.
                Time.timeScale = 0;
            }
        }
        else
        {
            transform.position = Camera.main.transform.position;
            float follow_y = Camera.main.transform.position.y + 10;
            Vector3 myNewPos = transform.position;
            myNewPos.y = follow_y;
            transform.position = myNewPos;
        }
        if (GetComponent<AudioSource>()) GetComponent<AudioSource>().volume = musicVolume * MasterMusicVolume;
        // Pitch follows timeScale, so the music stalls while the game is paused.
        if (GetComponent<AudioSource>()) GetComponent<AudioSource>().pitch = Time.timeScale;
        if (gamePaused)
        {
            // The int cast truncates the -1..1 axis toward zero, so only a full deflection of
            // exactly -1 or 1 counts.
            moveX = (int)Input.GetAxis("Horizontal");
            if (moveX < 0 || moveX > 0)
            {
                if (!(Time.time <= nextFlash))
                {
                    if (selectorState == 1) selectorState = 0; else selectorState = 1;
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    nextFlash = Time.time + flashRate;
                }
            }
            // A fire button answers on its press, so one held since before the pause does not.
            if (Input.GetKeyDown("enter") || Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3") || Input.GetButtonDown("Boost"))
            {
                if (selectorState == 0) answerNo();
                else if (selectorState == 1) answerYes();
            }
            // Hover is tested only against the unselected button: with Yes selected, hovering No
            // switches to No, and the reverse.
            if (selectorState == 1)
            {
                if (rectButton0b.Contains(Input.mousePosition))
                {
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    selectorState = 0;
                }
            }
            else if (selectorState == 0)
            {
                if (rectButton1b.Contains(Input.mousePosition))
                {
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    selectorState = 1;
                }
            }
        }
    }

    public void OnGUI()
    {
        if (gamePaused)
        {
            GUI.DrawTexture(new Rect(Screen.width / 2 - gamePausedBGTexture.width / 2, Screen.height / 2 - gamePausedBGTexture.height / 2, gamePausedBGTexture.width, gamePausedBGTexture.height), gamePausedBGTexture);
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), "Quit to Menu?", myHeadingStyle);
            if (GUI.Button(new Rect(Screen.width / 2 + 20, 260, gamePausedButtonTexture.width, gamePausedButtonTexture.height), new GUIContent("No", gamePausedButtonTexture), myStyle))
            {
                answerNo();
            }
            if (GUI.Button(new Rect(Screen.width / 2 - gamePausedButtonTexture.width - 20, 260, gamePausedButtonTexture.width, gamePausedButtonTexture.height), "Yes", myStyle))
            {
                answerYes();
            }
            // Centres the selector on the chosen button: for No, x = width/2 + 20 + buttonWidth/2
            // - selectorWidth/2; for Yes, the same offset is mirrored to the left.
            if (selectorState == 0) GUI.DrawTexture(new Rect(Screen.width / 2 + 20 + gamePausedButtonTexture.width / 2 - gamePausedSelectorTexture.width / 2, 260 + gamePausedButtonTexture.height / 2 - gamePausedSelectorTexture.height / 2, gamePausedSelectorTexture.width, gamePausedSelectorTexture.height), gamePausedSelectorTexture);
            else if (selectorState == 1) GUI.DrawTexture(new Rect(Screen.width / 2 - 20 - gamePausedButtonTexture.width / 2 - gamePausedSelectorTexture.width / 2, 260 + gamePausedButtonTexture.height / 2 - gamePausedSelectorTexture.height / 2, gamePausedSelectorTexture.width, gamePausedSelectorTexture.height), gamePausedSelectorTexture);
            if (GUI.Button(rectButton0, "No", myStyle)) answerNo();
            if (GUI.Button(rectButton1, "Yes", myStyle)) answerYes();
        }
        // Repeats the paused input handling because FixedUpdate is not called at timeScale 0.
        // OnGUI runs once per GUI event, often several times a frame, so myTimer advances 0.02 per
        // call rather than per frame.
        if (gamePaused)
        {
            moveX = (int)Input.GetAxis("Horizontal");
            myTimer += 0.02f;
            if (moveX < 0 || moveX > 0 || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.D))
            {
                // With flashRate 0.25, a held input needs about 13 calls (13 × 0.02 = 0.26) before
                // the next toggle.
                if (!(myTimer <= nextFlash))
                {
                    if (selectorState == 1) selectorState = 0; else selectorState = 1;
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    nextFlash = myTimer + flashRate;
                }
            }
            if (Input.GetKeyDown("enter") || Input.GetKeyDown("return") || Input.GetKeyDown("space") || Input.GetButtonDown("Fire1") || Input.GetButtonDown("Fire2") || Input.GetButtonDown("Fire3") || Input.GetButtonDown("Boost"))
            {
                if (selectorState == 0) answerNo();
                else if (selectorState == 1) answerYes();
            }
            if (selectorState == 1)
            {
                if (rectButton0b.Contains(Input.mousePosition))
                {
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    selectorState = 0;
                }
            }
            else if (selectorState == 0)
            {
                if (rectButton1b.Contains(Input.mousePosition))
                {
                    AudioSource.PlayClipAtPoint(sounds[0], transform.position, 2f * sfxVolume * MasterMusicVolume);
                    selectorState = 1;
                }
            }
        }
    }

    /// <summary>
    /// Both answers unpause and restore timeScale; Yes then loads the menu, the scene one index
    /// before this one in the build order, as the results' Home button does.
    /// </summary>
    public void answerYes()
    {
        gamePaused = false;
        AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.5f * sfxVolume * MasterMusicVolume);
        Time.timeScale = 1;
        Application.LoadLevel(Application.loadedLevel - 1);
    }

    /// <summary>
    /// Stays in the scene; restoring timeScale to 1 lets FixedUpdate run again.
    /// </summary>
    public void answerNo()
    {
        gamePaused = false;
        AudioSource.PlayClipAtPoint(sounds[2], transform.position, 0.5f * sfxVolume * MasterMusicVolume);
        Time.timeScale = 1;
    }

    /// <summary>
    /// Only the three result statics are cleared; GameModePlayed and the volumes keep their values.
    /// </summary>
    public void ResetGlobals()
    {
        myBoostRecord_PreviousResult = 0;
        totalDistanceToShow = 0;
        totalPickupsCollectedToShow = 0;
    }
}
