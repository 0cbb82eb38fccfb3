using UnityEngine;
using System.Collections;

[System.Serializable]
public partial class director : MonoBehaviour {

	[HideInInspector]
	public static bool STATICgamePaused; //used for pausing things in the scene if you have access to director script 
	
	[HideInInspector]
	public static string STATICTimeLeft = "1:55";

	public Transform scoreManager;
	public Transform txtPopupGameover;
	public Transform player;
	public Transform playerOuterShell;
	public Transform enemySpawnManager;
	
	[HideInInspector]
	public static bool frozen; //if set to true the game will freeze in place
	
	//STAGE SETTINGS
	public bool canEndStage = true;
	public int stageNumber = 1;
	public int enemyCountMax;
	[HideInInspector]
	public static int STATICenemyCountMax;
	public int enemiesNeeded = 3;
	[HideInInspector]
	public static int STATICenemiesNeeded = 3;
	[HideInInspector]
	public static int STATICAddOnSecondsFromEnemy = 2; //how many seconds does the clock tick down from score manager instead of direct from enemy places
	[HideInInspector]
	public static string STATICstringEnemiesNeeded = "Need:03";
	public string nextLevel = "nextLevelName"; //name of the level
	public string gameoverMessage = "Game Over!";
	public float gameoverPopupDelay = 2.0f;
	public float gameoverEndDelay = 6.0f;
	
	[HideInInspector]
	public static bool canControl = true; //allow the player to move
	
	public Vector3 moveFromPos = Vector3.zero;
	public Vector3 startPos = Vector3.zero;
	public Vector3 offPos = Vector3.zero;
	
	public AudioClip[] sounds = new AudioClip[0];
	
	public Transform[] powerups; //freeze,repel,bomb, etc.
	public Material[] powerupMaterials;
	public Transform powerupHUDContainer; //the bar that the powerup appears in
	public Transform powerupHUDIcon; //the icon that appears inside the bar
	public float powerupDelay = 0.0f; //how often will the powerup launch?
	public float powerupLifeTime = 2.0f; //duration
	public float[] powerupLifeTimes;
	public int powerupType = 0; //0 is none, 1 is freeze, 2 is shield, 3 is repel, 4 is teleport
	public bool powerupIsActive = false;
	[HideInInspector]
	public static float STATICenemySpeed = 4.0f; //to make the main script affect the powerup script
	
	[HideInInspector]
	public static float STATICpowerupLifeTimeFloat = 2.0f;
	[HideInInspector]
	public static string STATICpowerupLifeTime = ""; //seconds of powerup left (this is displayed on the main camera in HUD)
	[HideInInspector]
	public static string STATICpowerupName = "Freeze"; //name of the active powerup (this is displayed on the main camera in HUD)
	
	//block rupture graphic square (big cube around player)
	public Transform ruptureGraphic;
	public Material[] ruptureMaterials;
	
	//powerup particle stuff...
	[HideInInspector]
	public static bool STATICrepelMode = false;
	public bool repelMode = false;
	public Transform[] powerupRepelParticles; //all the repel particle fx go here
	public Transform[] powerupFreezeParticles; //all the freeze particle fx go here
	[HideInInspector]
	public static bool STATICteleporterMode = false;
	public bool teleporterMode = false;
	public Transform[] powerupTeleporterParticles;
	public Transform powerupTeleporterCylinder;
	
	public Transform textPopup; //contains message written to the player, pops-up in scene
	public float textPopupDelay = 0;
	
	//--------------------------------------


		
	public virtual IEnumerator Start () {
		canControl = true;
		// This records the bar's on-screen position before moving it off screen by offPos.x. Later
		// tweens use startPos as the point to return to.
		startPos = powerupHUDContainer.position;
		Vector3 hudPosition = powerupHUDContainer.position;
		hudPosition.x = startPos.x + offPos.x;
		powerupHUDContainer.position = hudPosition;
		// The teleporter cylinder starts hidden; ActivatePowerup04 shows it.
		powerupTeleporterCylinder.gameObject.SetActive(false);
		
		yield return new WaitForSeconds(1.0f);
		var myString = "Avoid the"+"\n"+"branches";
		var myPos = new Vector3(50,0,-6);
		this.TextPopup2(myString,myPos);
	}
	
	//--------------------------------------
	public virtual void Update () {
		// Update copies the statics into the instance fields, not the other way round, so
		// enemyCountMax and enemiesNeeded set in the Inspector are overwritten every frame.
		repelMode = STATICrepelMode; //bad practice, basically updating the static variable with the normal variable, over complicated
		enemyCountMax = STATICenemyCountMax;
		enemiesNeeded = STATICenemiesNeeded;
		// The remaining powerup time is copied to a static each frame so code holding no reference
		// to this object can read it.
		STATICpowerupLifeTimeFloat = powerupLifeTime;
		
		ManageActivePowerups();
		ManageDifficulty();
		QuotaCompleteChecker();
	}
	
	//manage different difficulties by level
	public virtual void ManageDifficulty() {
		// Runs every frame from Update, so these values are rewritten each frame from stageNumber.
		// Setting the statics elsewhere lasts only until the next frame.
		if(this.stageNumber == 1) {
			STATICenemyCountMax = 10;
			STATICenemiesNeeded = 3;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if(this.stageNumber == 2) {
			STATICenemyCountMax = 11;
			STATICenemiesNeeded = 4;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if(this.stageNumber == 3) {
			STATICenemyCountMax = 12;
			STATICenemiesNeeded = 5;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if(this.stageNumber == 4) {
			STATICenemyCountMax = 14;
			STATICenemiesNeeded = 6;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if(this.stageNumber == 5) {
			STATICenemyCountMax = 16;
			STATICenemiesNeeded = 7;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if(this.stageNumber == 6) {
			STATICenemyCountMax = 18;
			STATICenemiesNeeded = 8;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if(this.stageNumber == 7) {
			STATICenemyCountMax = 20;
			STATICenemiesNeeded = 9;
			STATICAddOnSecondsFromEnemy = 2;
		}
		if(this.stageNumber == 8) {
			STATICenemyCountMax = 22;
			STATICenemiesNeeded = 10;
			STATICAddOnSecondsFromEnemy = 2;
		}
		if(this.stageNumber == 9) {
			STATICenemyCountMax = 24;
			STATICenemiesNeeded = 11;
			STATICAddOnSecondsFromEnemy = 1;
		}
		if(this.stageNumber == 10) {
			STATICenemyCountMax = 26;
			STATICenemiesNeeded = 12;
			STATICAddOnSecondsFromEnemy = 1;
		}
		// Past stage 10 the enemy cap stays at 30 and the quota grows with the stage, e.g. stage
		// 11 needs 13 of each colour and stage 15 needs 17.
		if(this.stageNumber > 10) {
			STATICenemyCountMax = 30;
			STATICenemiesNeeded = stageNumber+2;
			STATICAddOnSecondsFromEnemy = 1;
		}
	
		//pad a string with leading zeros for display above the minimum color needed AmountNeededText
		STATICstringEnemiesNeeded = "Need:" + zeroPad(STATICenemiesNeeded,2);
	}
	
	//--------------------------------------
	public virtual void QuotaCompleteChecker() {
		// Cleared when a stage completes and set again by NextStage after its first 2-second wait,
		// so the quota check cannot start a second NextStage while one is still running.
		if(!canEndStage) return; //enough time has passed to trigger again
		
		// Each colour total must reach STATICenemiesNeeded; with the stage 1 value of 3 every
		// colour needs a total above 2. All six colours must pass, so one colour short holds the
		// stage.
		if(ScoreManager.STATICpointsRedTotal > STATICenemiesNeeded-1 && //-1, can't equal yet because this gets called before the points are updated
			ScoreManager.STATICpointsGreenTotal > STATICenemiesNeeded-1 && 
			ScoreManager.STATICpointsBlueTotal > STATICenemiesNeeded-1 &&  
			ScoreManager.STATICpointsPurpleTotal > STATICenemiesNeeded-1 && 
			ScoreManager.STATICpointsOrangeTotal > STATICenemiesNeeded-1 && 
			ScoreManager.STATICpointsWhiteTotal > STATICenemiesNeeded-1 ) {
			StartCoroutine(NextStage());
			canEndStage = false;
		}
	}
	
	//go to the next stage (should be a separate script):
	public virtual IEnumerator NextStage () {
		StartCoroutine(TextPopup("Oh Yeah!"));
		StageCompleteText("Stage Complete!",new Vector3(0,0,0));
		AudioSource.PlayClipAtPoint(sounds[3], transform.position, 0.25f);
		
		yield return new WaitForSeconds(2.0f);
		// The stage number goes up before the quotas are reset and canEndStage is set again. On
		// the next frame ManageDifficulty applies the new stage's values before
		// QuotaCompleteChecker runs again.
		stageNumber += 1;
		scoreManager.SendMessage("ResetQuotas",SendMessageOptions.DontRequireReceiver);
		canEndStage = true;
		
		yield return new WaitForSeconds(1.0f);
		StageCompleteText("-Level Up!-",new Vector3(0,-10,0));
		yield return new WaitForSeconds(1.0f);
		// enemiesNeeded is the instance copy taken in Update. About 2 seconds have passed since
		// stageNumber changed, so it already holds the new stage's quota.
		var myString = "-Stage "+stageNumber.ToString()+"-"+"\n"+"You need "+enemiesNeeded+" of each colour";
		var myPos = new Vector3(0,-2,1);	
		this.TextPopup2(myString,myPos);
	}
	
	//manage the current powerup, powerupType 1 is freeze right now:
	public virtual void ManageActivePowerups () {
		// powerupIsActive is set by the ActivatePowerup methods and cleared by EndCurrentPowerup, so
		// the else branch below fires its tween once when the timer reaches zero.
		if(!powerupIsActive) return;
		if(powerupType == 1) { //freeze
			if(powerupLifeTime > 0) {
				powerupLifeTime -= 1 * Time.deltaTime; //the freeze powerups duration is decreasing
				STATICpowerupName = "Freeze";
			} else { //the freeze smash powerup has ended its life time
				EndCurrentPowerup();
			}
		} else if (powerupType == 2) { //shield
			if(powerupLifeTime > 0) {
				powerupLifeTime -= 1 * Time.deltaTime;
				STATICpowerupName = "Shield";
			} else {
				EndCurrentPowerup();
			}
		} else if (powerupType == 3) {
			if(powerupLifeTime > 0) {
				powerupLifeTime -= 1 * Time.deltaTime;
				STATICpowerupName = "Repel";
			} else {
				EndCurrentPowerup();
			}
		} else if (powerupType == 4) {//teleporter
			if(powerupLifeTime > 0) {
				powerupLifeTime -= 1 * Time.deltaTime;
				STATICpowerupName = "Teleport";
				// These two messages are sent on every frame while the teleport powerup runs, not
				// once when it starts.
				player.SendMessage("ResetBreachSize",SendMessageOptions.DontRequireReceiver);
				player.SendMessage("ResetTeleportSize",SendMessageOptions.DontRequireReceiver);
			} else {
				EndCurrentPowerup();
			}
		}
		
		// Each band is 0.1 seconds wide. At normal frame rates more than one frame falls inside a
		// band, so the warning sound can play several times. Each band is louder than the last as
		// the timer nears zero.
		if(powerupLifeTime > 2.2f && powerupLifeTime < 2.3f) AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.25f);
		if(powerupLifeTime > 1.2f && powerupLifeTime < 1.3f) AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.35f);
		if(powerupLifeTime > 0.2f && powerupLifeTime < 0.3f) AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.45f);
		
		if(powerupLifeTime > 0) {
			// With "f1" the text is at least three characters long, e.g. "1.5", so the padding to
			// 2 never adds anything here. The result reads like "1.5secs".
			STATICpowerupLifeTime = zeroPad(powerupLifeTime.ToString("f1"),2)+"secs";
		} else {
			STATICpowerupLifeTime = "--";
			STATICpowerupName = "-.-";
			FireTo(powerupHUDContainer.gameObject, startPos.x+offPos.x,startPos.y+offPos.y,startPos.z+offPos.z, 1.0f, 0.5f);
		}
	}

	//starts the powerup
	public virtual IEnumerator LaunchPowerup () {
		//randomly pick a powerup
		yield return new WaitForSeconds(powerupDelay);
		// Random.Range with int arguments leaves out the upper bound. Only powerups[0] to
		// powerups[3] can spawn, x falls in -6..5, and z falls in -3..2.
		Instantiate(powerups[Random.Range(0, 4)], new Vector3(Random.Range(-6, 6), 6.0f, Random.Range(-3, 3)), Quaternion.Euler (0, 0, 0));
	}

	//powerup 01 launches:
	public virtual void ActivatePowerup01 () {
		//don't allow two powerups to be active
		EndCurrentPowerup(); 
		
		// The speed drop is shared through a static so code outside this class can read it while
		// the slow-down runs.
		STATICenemySpeed = 0.1f;
		// powerupLifeTimes[0] holds the slow-down duration and [2] holds the repel duration. The
		// array needs four entries ([1] shield, [3] teleporter).
		powerupLifeTime = powerupLifeTimes[0];
		powerupType = 1;
		powerupIsActive = true;
		powerupHUDIcon.renderer.material = powerupMaterials[0];
		// This moves the HUD bar back to where it started, which brings it on screen. Start moved
		// it off screen by offPos.x.
		FireTo(powerupHUDContainer.gameObject, startPos.x+0,startPos.y+0,startPos.z+0, 0.5f, 0f);
		StartCoroutine(TextPopup("-Slow Down!-"));
		
		foreach(Transform powerupFreezeParticle in powerupFreezeParticles) {
			Transform particleChild = Instantiate(powerupFreezeParticle, new Vector3(player.transform.position.x, player.transform.position.y+0, player.transform.position.z), Quaternion.Euler (-90, 0, 0)) as Transform;
	        if(!particleChild.particleSystem.isPlaying) particleChild.particleSystem.Play();
		}
	}
	
	//repel mode powerup
	public virtual void ActivatePowerup03 () {
		//don't allow two powerups to be active
		EndCurrentPowerup(); 
		
		//repel being static activates some spawn code and removes an enemy collider:
		STATICrepelMode = true;
				
		powerupLifeTime = powerupLifeTimes[2];
		powerupType = 3;
		powerupIsActive = true;
		powerupHUDIcon.renderer.material = powerupMaterials[2];
		FireTo(powerupHUDContainer.gameObject, startPos.x+0,startPos.y+0,startPos.z+0, 0.5f, 0f);
		StartCoroutine(TextPopup("-Repel Thee!-"));
		
		foreach(Transform powerupRepelParticle in powerupRepelParticles) {
			Transform particleChild = Instantiate(powerupRepelParticle, new Vector3(player.transform.position.x, player.transform.position.y+0, player.transform.position.z), Quaternion.Euler (-90, 0, 0)) as Transform;
			// Repel particles are parented to the player's outer shell so they follow the player.
			// Slow-down particles are left unparented and stay where they spawn.
			particleChild.transform.parent = playerOuterShell.transform;
	        if(!particleChild.particleSystem.isPlaying) particleChild.particleSystem.Play();
		}
	}	
		
	//--------------------------------------
	public virtual IEnumerator TextPopup (string myString) { //create a new 3d text popup at the player, passing in a string for the text, picked up by the prefab, such as score info
			yield return new WaitForSeconds(textPopupDelay);
			//Place it at the player's position in the world not the Player objects position:
			var textOBJ = Instantiate(textPopup, new Vector3(player.transform.position.x, player.transform.position.y+0, player.transform.position.z-1), Quaternion.Euler (0, 0, 0)) as Transform;
			(textOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text = myString;
			Component[] textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
			
			foreach (Component myText in textMeshes) {
			(myText.GetComponent(typeof(TextMesh)) as TextMesh).text = myString;
			}
	}
	
	//--------------------------------------
	public virtual void TextPopup2 (string myString, Vector3 myPos) { //create a new 3d popup with a specific string to move around
		Transform textOBJ = Instantiate(textPopup, new Vector3(myPos.x,myPos.y,myPos.z), Quaternion.Euler (0, 0, 0)) as Transform;
		(textOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text = myString;
		// Layer 9 is set on the root and on every child TextMesh. GetComponentsInChildren also
		// returns the root, so the loop below covers it again.
		textOBJ.gameObject.layer = 9; //ux state machine
		Component[] textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		
		foreach (Component myText in textMeshes) {
			(myText.GetComponent(typeof(TextMesh)) as TextMesh).text = myString;
			myText.gameObject.layer = 9; //ux state machine
		}
	}

	
	//prepad a string with leading zeros for consistent display
	public static string zeroPad(object num, int count) {
		// Concatenation turns any value into text, e.g. zeroPad(7,2) gives "07". A null num
		// becomes the empty string and is padded to "00".
		var tempString = "" + num;
		while (tempString.Length < count) {
			tempString = "0" + tempString;
		}
		return tempString;
	}
		
	//animate the text:
	public virtual void FireTo (GameObject objToTween, float ToX, float ToY, float ToZ, float tweenTime, float tweenDelay) {
			iTween.MoveTo(objToTween,
    	                                                                   iTween.Hash("position",new Vector3(ToX,ToY,ToZ),
    	                                                                               "time", tweenTime,
    	                                                                               "delay" , tweenDelay,
    	                                                                               "easetype", iTween.EaseType.spring,
    	                                                                               "looptype", iTween.LoopType.none,
    	                                                                               "oncomplete", "OnComplete"));
	 }

	/// <summary>
	/// iTween calls this method by name through the "oncomplete" setting in FireTo, so renaming it
	/// breaks the callback.
	/// </summary>
	public virtual void OnComplete () { //iTween's requires a callback function, or else errors pop up in log
	}
	 
	public virtual void OnCompletely () { //iTween's requires a callback function, or else errors pop up in log
	}

	public virtual void FireOff (GameObject objToTween, float ToX, float ToY, float ToZ) {
			iTween.MoveTo(objToTween,
    	                                                                   iTween.Hash("position",new Vector3(ToX,ToY,ToZ),
    	                                                                               "time", 0.1f,
    	                                                                               "delay" , 0,
    	                                                                               "easetype", iTween.EaseType.linear,
    	                                                                               "looptype", iTween.LoopType.none,
    	                                                                               "oncomplete", "OffComplete"));
	 }

	/// <summary>
	/// FireOff names this method as its "oncomplete" callback.
	/// </summary>
	public virtual void OffComplete () { //iTween's requires a callback function, or else errors pop up in log
	}
		
	//--------------------------------------
	public virtual void StageCompleteText (string myString, Vector3 myPos) { //create a new 3d text popup
			// The stage text spawns 500 units along x from myPos and 2 units up, at a spot apart
			// from the play area.
			Transform gameoverOBJ = Instantiate(txtPopupGameover, new Vector3(myPos.x+500,myPos.y+2,myPos.z+0), Quaternion.identity) as Transform;
			(gameoverOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text = myString;
			Component[] textMeshes = gameoverOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
			
			foreach (Component myText in textMeshes) {
			(myText.GetComponent(typeof(TextMesh)) as TextMesh).text = (gameoverOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text;
			}
	}

	//--------------------------------------
	public virtual IEnumerator TimeUp () {
		
		canControl = false;
		
		//play a sound and end the level  
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
		//only these two play during time out
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1.0f);
		// TimeUp and GameOver run the same sequence. Only the text shown differs: a fixed "Time
		// Out!" here, and gameoverMessage there.
		player.SendMessage("VentBreachEnergyGameOver",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(gameoverPopupDelay);
		StageCompleteText("Time Out!",new Vector3(0,0,0));
		yield return new WaitForSeconds(gameoverEndDelay);
		// Both the time-out and the defeat path load nextLevel, so that field names the scene
		// shown after the game ends.
		Application.LoadLevel(nextLevel);
	}

	//--------------------------------------
	public virtual IEnumerator GameOver () {
		
		canControl = false;
		
		//play a sound and end the level  
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1.0f);
		//only these two play during game over
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1.0f);
		player.SendMessage("VentBreachEnergyGameOver",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(gameoverPopupDelay);
		GameOverText();

		yield return new WaitForSeconds(gameoverEndDelay);
		Application.LoadLevel(nextLevel);
	}
	
	//--------------------------------------
	public virtual void GameOverText () {
		Transform gameoverOBJ = Instantiate(txtPopupGameover, new Vector3(500,2,0), Quaternion.identity) as Transform;
		(gameoverOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text = gameoverMessage;
		Component[] textMeshes = gameoverOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		
		foreach (Component myText in textMeshes) {
		(myText.GetComponent(typeof(TextMesh)) as TextMesh).text = (gameoverOBJ.gameObject.GetComponent(typeof(TextMesh))as TextMesh).text;
		}
	}
}
