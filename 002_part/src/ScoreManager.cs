/*
 * Keeps the stage score, per-colour enemy tallies, a countdown time bonus and the saved high
 * score, and draws them on TextMesh labels. Other code feeds it through the static add methods and
 * the static stage flags on Director. Each Update copies the static counters into inspector
 * fields, counts the shown score up toward the real one, runs the time bonus and chain logic, and
 * saves a beaten high score. The static fields are shared by every instance and outlive a scene,
 * so Start zeroes them. Static methods set static flags that ask the next Update to reread or
 * recreate PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ScoreManager : MonoBehaviour {

	public Transform directorObj;

	
	
	
	[System.NonSerialized]
	public static int STATICpointsTotal;
	public int pointsTotal;
	public int pointsTotalStatic;

	private GUIText textComponent;
	public Transform scoreObject;
	[System.NonSerialized]
	public static string STATICpointsToShow = "000000";
	
	public int highscore;
	[System.NonSerialized]
	public static int STATIChighscore;
	public Transform highscoreObject;
	
	
	
	
	
	
	public int timebonus;
	public int timebonusToShow;
	public int timebonusTimer;
	private int INITtimebonusTimer;
	[System.NonSerialized]
	public static int STATICtimebonus;
	public Transform timebonusObject;
	public bool canHandoverTimeBonus;
	public bool timeHasRanOut;
	public int fontChangeAt = 16;
	public Font[] bonusFont;
	public Material[] bonusFontMaterial;
	
	
	
	

	
	
	private int pointsToShow;
	
	public int pointsSavedTotal;
	public int pointsSavedToShow;
	[System.NonSerialized]
	public static string STATICpointsSavedToShow = "000";
	
	

	
	
	
	
	
	
	
	[System.NonSerialized]
	public static int STATICpointsAllTotal;
	[System.NonSerialized]
	public static int STATICpointsChainTotal;
	[System.NonSerialized]
	public static int STATICpointsRedTotal;
	[System.NonSerialized]
	public static int STATICpointsGreenTotal;
	[System.NonSerialized]
	public static int STATICpointsBlueTotal;
	[System.NonSerialized]
	public static int STATICpointsPurpleTotal;
	[System.NonSerialized]
	public static int STATICpointsOrangeTotal;
	[System.NonSerialized]
	public static int STATICpointsWhiteTotal;

	public int pointsAllTotal;
	public int pointsChainTotal;
	public int pointsRedTotal;
	public int pointsGreenTotal;
	public int pointsBlueTotal;
	public int pointsPurpleTotal;
	public int pointsOrangeTotal;
	public int pointsWhiteTotal;
	
	
	
	
	
	
	
	
	
	public bool canCheckForChain = true;
	public float chainCheckerTimer = 0;
	/// <summary>
	/// Chain state: 0 waits for a kill, 1 counts the chain window down, 2 pays out and resets.
	/// </summary>
	public int chainCheckerState = 0;

	public int chaintotalAwardsPowerupAt = 6;
	
	
	
	
	
	
	
	
	
	
	public float scoreCountSpeed = 100;
	public int digitCount = 10;
	
	
	
	
	[System.NonSerialized]
	public static bool reReadScores = true;
	
	
	
	[System.NonSerialized]
	public static bool reCreateDefaultPlayerPrefs;

	public bool canSaveNewHighScore;
	

	public GameObject player;

	public Transform textPopup;
	public float textPopupDelay = 0;

	void Awake(){

		// With no HighScore key the defaults are written and reReadScores stays true, so the first
		// Update reads them back.
		if(!PlayerPrefs.HasKey("HighScore"))
			PlayerPrefsCreateDefault();
		else if(reReadScores){
			PlayerPrefsReadAll();
			reReadScores = false;
		}

	}
	
	
	void Start () {
		// Statics survive a scene reload, so each stage start zeroes them here.
		STATICpointsTotal = 0;
		pointsToShow = STATICpointsTotal;
		// Remembers the inspector value so TimeBonusUpdate can reload the timer with it after each
		// tick.
		INITtimebonusTimer = timebonusTimer;
		
		STATICpointsAllTotal = 0;
		STATICpointsChainTotal = 0;
		STATICpointsRedTotal = 0;
		STATICpointsGreenTotal = 0;
		STATICpointsBlueTotal = 0;
		STATICpointsPurpleTotal = 0;
		STATICpointsOrangeTotal = 0;
		STATICpointsWhiteTotal = 0;
	}
	
	public static void STATICaddPoints(int points){
		STATICpointsTotal += points;
	}
	
	/// <summary>
	/// Every call adds to the all-kills and current chain totals. The colour match is
	/// case-sensitive, and any other string adds to no colour tally.
	/// </summary>
	public static void STATICaddtoEnemyCount(string myString){
		STATICpointsAllTotal++;
		STATICpointsChainTotal++;
		if(myString == "red")
			STATICpointsRedTotal++;
		if(myString == "green")
			STATICpointsGreenTotal++;
		if(myString == "blue")
			STATICpointsBlueTotal++;
		if(myString == "purple")
			STATICpointsPurpleTotal++;
		if(myString == "orange")
			STATICpointsOrangeTotal++;
		if(myString == "white")
			STATICpointsWhiteTotal++;

	}
	
	

	
	void ResetQuotas(){
		STATICpointsRedTotal = 0;
		STATICpointsGreenTotal = 0;
		STATICpointsBlueTotal = 0;
		STATICpointsPurpleTotal = 0;
		STATICpointsOrangeTotal = 0;
		STATICpointsWhiteTotal = 0;
	}
	
	
	
	
	
	
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		// Handled before the recreate flag, so after PlayerPrefsDeleteAll the first frame reads a
		// missing HighScore (GetInt gives 0) and then writes the defaults.
		if(reReadScores){
			PlayerPrefsReadAll();
			reReadScores = false;
		}

		if(reCreateDefaultPlayerPrefs){
			PlayerPrefsCreateDefault();
			reCreateDefaultPlayerPrefs = false;
		}
		
		pointsAllTotal = STATICpointsAllTotal;
		pointsChainTotal = STATICpointsChainTotal;
		
		pointsRedTotal = STATICpointsRedTotal;
		pointsGreenTotal = STATICpointsGreenTotal;
		pointsBlueTotal = STATICpointsBlueTotal;
		pointsPurpleTotal = STATICpointsPurpleTotal;
		pointsOrangeTotal = STATICpointsOrangeTotal;
		pointsWhiteTotal = STATICpointsWhiteTotal;
		
		
		pointsTotal = STATICpointsTotal;
		pointsTotalStatic = STATICpointsTotal;

		// Counts the shown score up by scoreCountSpeed per second, truncated to whole points, then
		// clamps it. For example, at 100/s with 0.02 s frames it gains 2 points a frame.
		if(pointsToShow< pointsTotal)
			pointsToShow += (int)(scoreCountSpeed * Time.deltaTime);
		
		if(pointsToShow > pointsTotal)
			pointsToShow = pointsTotal;
		
		
		// For example, zeroPad(1234, 10) gives "0000001234".
		string paddedPoints = zeroPad(pointsToShow, digitCount);



		
		STATICpointsToShow = "" + paddedPoints;

		((TextMesh)scoreObject.GetComponent(typeof(TextMesh))).text = "\n" + paddedPoints;
		
		
		
		
		
		
		
		
		
		// The saved counter shows every enemy counted this stage, padded to three digits in the
		// static string.
		pointsSavedTotal = pointsAllTotal;
		
		if(pointsSavedToShow< pointsSavedTotal)
			pointsSavedToShow += (int)(scoreCountSpeed * Time.deltaTime);
		
		if(pointsSavedToShow > pointsSavedTotal)
			pointsSavedToShow = pointsSavedTotal;
		
		
		STATICpointsSavedToShow = "" + zeroPad(pointsSavedToShow, 3);


		
		
		// While the real score is above the record, the record follows the counting display rather
		// than the total, so the label rises with it. For example, total 500, record 300 and shown
		// 320 sets the record to 320. Once the display reaches 500 the test fails, and the else
		// branch saves once.
		if(highscore < pointsTotal){
			highscore = pointsToShow;
			((TextMesh)highscoreObject.GetComponent(typeof(TextMesh))).text = ((TextMesh)scoreObject.GetComponent(typeof(TextMesh))).text;
			canSaveNewHighScore = true;
		}
		else if(canSaveNewHighScore){
			PlayerPrefsStageEndSave();
			canSaveNewHighScore = false;
		}

		STATIChighscore = highscore;
		
		
		
		
		
		
		
		
		
		

		TimeBonusUpdate();
		
		
		// timeHasRanOut latches, so OnTimeOut is sent only once, and only while the stage has not
		// ended.
		if(timebonus == 0 && !Director.STATICstageHasEnded && !timeHasRanOut){
			timeHasRanOut = true;
			if(!player)
				player = GameObject.FindGameObjectWithTag("Player");
			if(player)
				player.transform.SendMessage("OnTimeOut", SendMessageOptions.DontRequireReceiver);
		}

		// Payout of the bonus begins once the delay coroutine sets canHandoverTimeBonus.
		if(Director.STATICstageHasEnded && !canHandoverTimeBonus)
			StartCoroutine(TimeBonusHandoverDelay());
		
		if(canHandoverTimeBonus)
			TimeBonusHandover();
		
		
		ChainChecker();
		
		
		
	}
	
	
	
	
	
	
	
	
	
	
	

	void ChainChecker(){
		// A chain opens on the first counted kill. Further kills during the window keep adding to
		// STATICpointsChainTotal.
		if(chainCheckerState == 0){
			if(STATICpointsChainTotal > 0){
				chainCheckerTimer = 2;
				// In teleporter mode the window lasts as long as a powerup instead of two seconds.
				if(director.STATICteleporterMode)
					chainCheckerTimer = director.STATICpowerupLifeTimeFloat;
				chainCheckerState++;
			}
		}
		else if(chainCheckerState == 1){
			if(chainCheckerTimer > 0)
				chainCheckerTimer -= 1* Time.deltaTime;
			else
				chainCheckerState++;
		}
		else if(chainCheckerState == 2){
			// The test is strictly greater, so with the default 6 a chain of 7 or more launches a
			// powerup.
			if(STATICpointsChainTotal > chaintotalAwardsPowerupAt)
				directorObj.gameObject.SendMessage("LaunchPowerup", SendMessageOptions.DontRequireReceiver);
			
			StartCoroutine(TextPopup("x" + STATICpointsChainTotal + " saved!"));
			
			chainCheckerTimer = 0;
			// Zeroing the chain total and the state lets the next kill open a new window.
			STATICpointsChainTotal = 0;
			chainCheckerState = 0;
		}
	}
	
	
	IEnumerator TextPopup(string myString){
		yield return new WaitForSeconds(textPopupDelay);

		// Spawns the popup one unit toward the camera in z from the player, turned 90 degrees
		// about x. The player field must be set by this point.
		Transform textOBJ= (Transform)Instantiate(textPopup, new Vector3(player.transform.position.x, player.transform.position.y + 0 , player.transform.position.z - 1), Quaternion.Euler (90, 0, 0));
		((TextMesh)textOBJ.gameObject.GetComponent(typeof(TextMesh))).text = myString;
		// GetComponentsInChildren includes the root, so every TextMesh in the popup, the root's
		// too, gets the same text.
		var textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));

		for (int i = 0, j = textMeshes.Length; i < j; i++) {
			((TextMesh)textMeshes[i].GetComponent(typeof(TextMesh))).text = myString;
		}


	}
	
	
	
	void TimeBonusUpdate(){
		// The index 1 font and material mark a bonus below fontChangeAt, so both arrays need at
		// least two entries.
		if(timebonus<fontChangeAt){
			((TextMesh)timebonusObject.GetComponent(typeof(TextMesh))).font = bonusFont[1];
			timebonusObject.renderer.material = bonusFontMaterial[1];
		}
		else{
			((TextMesh)timebonusObject.GetComponent(typeof(TextMesh))).font = bonusFont[0];
			timebonusObject.renderer.material = bonusFontMaterial[0];
		}
		
		// The bonus only drains between stage start and stage end.
		if(Director.STATICstageHasEnded) return;
		if(!Director.STATICstageHasBegun) return;
		
		// The int cast truncates, so the timer loses a whole unit per frame: 3 - 0.016 = 2.984
		// becomes 2. At 0, one bonus unit is removed and the timer reloads.
		if(timebonusTimer>0)
			timebonusTimer = (int)(timebonusTimer - 1* Time.deltaTime);
		else{
			
			if(timebonus>0)
				timebonus -=1;
			else
				timebonus = 0;
			
			
			
			
			
			timebonusTimer = INITtimebonusTimer;
		}
		
		// Each bonus unit is displayed as 100 points.
		timebonusToShow = timebonus;
		
		((TextMesh)timebonusObject.GetComponent(typeof(TextMesh))).text = "\n" + (timebonusToShow*100);
	}
	
	
	
	
	
	
	
	
	
	/// <summary>
	/// Waits two seconds after the stage ends before the bonus is paid into the score.
	/// </summary>
	public IEnumerator TimeBonusHandoverDelay(){
		yield return new WaitForSeconds(2);
		canHandoverTimeBonus = true;
	}
	
	
	void TimeBonusHandover(){
		// Speeds up the score count-up so the display keeps pace with the payout.
		scoreCountSpeed = 20000;
		if(timebonusToShow > 0){
			// Each frame pays 100 points and, through the truncating cast, removes one bonus unit.
			// For example, a bonus of 30 pays 3000 over 30 frames.
			STATICaddPoints(100);
			timebonusToShow = (int)(timebonusToShow - 1* Time.deltaTime);
		}
		else
			timebonusToShow = 0;
		
		((TextMesh)timebonusObject.GetComponent(typeof(TextMesh))).text = "\n" + (timebonusToShow*100);
	}
	
	
	
	
	
	
	
	
	
	
	
	

	
	
	

	
	
	
	// PlayerPrefs
	
	//Reads the saved high score and shows it
	public void PlayerPrefsReadAll(){
		PlayerPrefsRead();
		PlayerPrefsStaticRead();
		
		string paddedHighscore = zeroPad(highscore, digitCount);
		((TextMesh)highscoreObject.GetComponent(typeof(TextMesh))).text = "\n" + paddedHighscore;
	}
	
	
	/// <summary>
	/// Wipes all prefs but restores playerUniqueId and FirstRun. The flags make the next
	/// ScoreManager Update reload and then rewrite the defaults.
	/// </summary>
	public static void PlayerPrefsDeleteAll(){
		string uniqueId = PlayerPrefs.GetString("playerUniqueId");

		PlayerPrefs.DeleteAll();

		PlayerPrefs.SetString("playerUniqueId", uniqueId);
		PlayerPrefs.SetInt("FirstRun", 1);

		reCreateDefaultPlayerPrefs = true;
		reReadScores = true;
	}
	//Overwrites and creates default Playerprefs
	public void PlayerPrefsCreateDefault(){
		
		// Writes a zeroed personal record plus an eleven-entry name and score table, ranked 1 to
		// 11 with scores falling from 50000 to 1000.
		PlayerPrefs.SetInt("FirstRun", 1);
		
		PlayerPrefs.SetInt("HighScore", 0);
		PlayerPrefs.SetInt("HighestHighScoreSent", 0);
		
		PlayerPrefs.SetString("HighScore Name " + 1 , "WilliamH");
		PlayerPrefs.SetInt("HighScore Score " + 1 , 50000);
		PlayerPrefs.SetString("HighScore Name " + 2 , "PatrickT");
		PlayerPrefs.SetInt("HighScore Score " + 2 , 45000);
		PlayerPrefs.SetString("HighScore Name " + 3 , "JonP");
		PlayerPrefs.SetInt("HighScore Score " + 3 , 40000);
		PlayerPrefs.SetString("HighScore Name " + 4 , "TomB");
		PlayerPrefs.SetInt("HighScore Score " + 4 , 35000);
		PlayerPrefs.SetString("HighScore Name " + 5 , "PeterD");
		PlayerPrefs.SetInt("HighScore Score " + 5 , 30000);
		PlayerPrefs.SetString("HighScore Name " + 6 , "ColinB");
		PlayerPrefs.SetInt("HighScore Score " + 6 , 25000);
		PlayerPrefs.SetString("HighScore Name " + 7 , "SylvesterM");
		PlayerPrefs.SetInt("HighScore Score " + 7 , 20000);
		PlayerPrefs.SetString("HighScore Name " + 8 , "PaulM");
		PlayerPrefs.SetInt("HighScore Score " + 8 , 15000);
		PlayerPrefs.SetString("HighScore Name " + 9 , "ChrisE");
		PlayerPrefs.SetInt("HighScore Score " + 9 , 10000);
		PlayerPrefs.SetString("HighScore Name " + 10 , "DavidT");
		PlayerPrefs.SetInt("HighScore Score " + 10 , 5000);
		PlayerPrefs.SetString("HighScore Name " + 11 , "MattS");
		PlayerPrefs.SetInt("HighScore Score " + 11 , 1000);

		
		print("Created Default PlayerPrefs");
	}
	
	
	public void PlayerPrefsRead(){
		// GetInt returns 0 when the key is missing.
		highscore = PlayerPrefs.GetInt("HighScore");
		
		print("Reading PlayerPrefs");
	}
	
	public static void PlayerPrefsStaticRead(){
	}
	
	
	public static void PlayerPrefsStageEndSave(){
		// Only a higher record is written. Raising reReadScores makes the next Update reload and
		// redraw it.
		if(STATIChighscore > PlayerPrefs.GetInt("HighScore"))
			PlayerPrefs.SetInt("HighScore", STATIChighscore);

		reReadScores = true;
	}
	
	//Pads zeroes in front of any object to a desired length
	public virtual string zeroPad(object num , int count){
		// Prepends zeros until count is reached, so zeroPad(42, 3) gives "042". Values already
		// that long come back unchanged.
		string formattedNum = ("" + num + "");
		while((formattedNum.Length < count)){
			formattedNum = "0" + formattedNum;}
		return formattedNum;
	}
	
	public virtual void Main(){}
}
