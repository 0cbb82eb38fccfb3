/*
 * Startup loader: applies the vSync and frame-rate settings, copies the inspector platform flags
 * into statics for other scripts, records the device orientation, then loads scene nextStageToLoad
 * after a delay.
 */
using UnityEngine;

[System.Serializable]
public class initialLoader_logic : MonoBehaviour {
	
	bool faded;
	public int app_targetFPS = 60;
	public int nextStageToLoad = 1;
	public AudioClip[] sounds = new AudioClip[0];
	public float myDelay = 1.0f;
	public float iPad4delay = 2.0f;
	public int my_vSync;
	/// <summary>
	/// True when the device reports LandscapeRight; it is refreshed once more just before the level
	/// load.
	/// </summary>
	public static bool initstatic_oppositeDay;
	public bool isGameStick;
	public static bool static_isGameStick;
	public bool isOUYA;
	public static bool static_isOUYA;
	public bool isIOS;
	public static bool static_isIOS;
	public bool isAndroid;
	public static bool static_isAndroid;
	
	public void Awake()
	{
		
		QualitySettings.vSyncCount = my_vSync;
		Application.targetFrameRate = app_targetFPS;

		InitialOrientationFix();
		
		static_isGameStick = isGameStick;
		static_isOUYA = isOUYA;
		static_isIOS = isIOS;
		static_isAndroid = isAndroid;
		
	}
	
	public void InitialOrientationFix()
	{
		if(Input.deviceOrientation == DeviceOrientation.LandscapeRight){
			initstatic_oppositeDay = true;
			print ("init oppositeDay = true");
		}
		else{
			initstatic_oppositeDay = false;
			print ("init oppositeDay = false");
		}
	}
	
	public void Start()
	{
		// Screens wider than 960 pixels wait iPad4delay instead.
		if(Screen.width > 960) myDelay = iPad4delay;
	}
	
	public void Update()
	{
		if(myDelay > 0){
			myDelay -= 1 * Time.deltaTime;
		}else{
			InitialOrientationFix();
			LoadNextLevel();
			// This large value keeps the countdown from reaching zero again, so the load is
			// requested once.
			myDelay = 1000000;
		}
	}
	
	public void OnGUI()
	{
		// Scales GUI drawing so a 250 by 211 layout fills the screen; at 1000 by 844 both factors
		// are 4.
		GUIUtility.ScaleAroundPivot(new Vector2 ((Screen.width / 250.0f), (Screen.height / 211.0f)), Vector2.zero);
	}
	
	public void LoadNextLevel()
	{
		Application.LoadLevel(nextStageToLoad);
	}
}
