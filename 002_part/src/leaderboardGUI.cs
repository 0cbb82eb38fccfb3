using UnityEngine;

public class leaderboardGUI : MonoBehaviour {
	
	// Specifies the GUISkin for this menu
	public GUISkin MenuSkin;
	
	// Stuff to display in the Window title bar
	public string windowHeader = "Online Leaderboard";

	public float posY_slideVal;
	public float posY_slideValTarget;

	//Leaderboard (add more columns and rows if you want)
	public string[] leaderboardColumn;

	public bool toggleTxt;
	
	// Toolbar info
	public int toolbarInt = 0;
	public string[] toolbarStrings = new string[] { "Toolbar1", "Toolbar2", "Toolbar3" };

	// Selection info
	public int selGridInt = 0;
	public string[] selStrings = new string[] { "Grid 1", "Grid 2", "Grid 3", "Grid 4" };

	// Slider info
	public float hSliderValue = 1.0f;

	// Scrollbar info
	public float hSbarValue;
	
	// Real time of the last OnGUI: the slide must move while timeScale is 0.
	private float lastRealtime;
	
	public void Start () {
		// 700 keeps the window below the view. It matches the closed target set in
		// LeaderboardFireOff.
		posY_slideVal = 700;
		posY_slideValTarget = 700;
		
	}
	
	public void LeaderboardFireOn() {
		
		// A time scale of zero pauses play while the leaderboard is open.
		Time.timeScale = 0;
		posY_slideValTarget = 0;
		
		
	}
	
	public void LeaderboardFireOff() {
		
		Time.timeScale = 1;
		posY_slideValTarget = 700;
		
		
	}
	
	public void Update () {
		

		
	}
	
	public void SetLeaderboardNames (string theName) {
		// Index 1 is the only one used, so the array needs at least two entries.
		leaderboardColumn[1] = theName;		
	}
	
	public void OnGUI() {
		
		//Slide UI info into frame
		posY_slideVal = Mathf.Lerp(posY_slideVal, posY_slideValTarget,5*(Time.realtimeSinceStartup - lastRealtime));
		lastRealtime = Time.realtimeSinceStartup;
		
		
		GUI.skin = MenuSkin;	
		Rect windowRect = new Rect(0 , 0+ posY_slideVal, 960, 540);
		
		windowRect = GUI.Window(0, windowRect, DoMyWindow, windowHeader);	
		
		
	}
	
	// Make the contents of the window
	public void DoMyWindow (int windowID) {
		
		GUI.BeginGroup(new Rect(Screen.width/2-420 , Screen.height/2-220, 920, 500));
		
		GUI.TextArea(new Rect(300,100,200,Screen.height-100), leaderboardColumn[1]);	
		
		
		if (GUI.Button(new Rect(0, 25, 100, 20),"X to CLOSE"))
			LeaderboardFireOff();
		
		
		GUI.EndGroup();

		
	}

}
