/*
 * Drives one round of a Unity arcade scene: it starts play, reads GUI and controller buttons every
 * frame, handles death with an optional paid continue, shows the score screen, advances stages and
 * spawns floating text. Awake and Start reset per-round flags and set the singleton `use`, then
 * delayed Invokes locate tagged buttons and managers. Update starts a fresh UpdateControls
 * coroutine each frame, which copies each button's thisIsActive state into touchButt and acts on
 * it. Static fields such as static_ContinueWhereLeftOff, static_canShowGameAdsDelay and
 * debugActiveBool keep their values across the scene reloads used for retry and continue.
 */
using UnityEngine;
using System.Collections;


public class gameplayDirector : MonoBehaviour 
{
	/// <summary>
	/// Static, so the FPS display state picked with button 9 carries over when the scene reloads;
	/// Awake applies it to fpsObj.
	/// </summary>
	public static bool debugActiveBool = 			true;
	
	/// <summary>
	/// Assigned in Start, so it is null until this component's Start has run.
	/// </summary>
	[System.NonSerialized]
	public static gameplayDirector use;
	
	public 	bool				gameHasStarted								=false;
	public 	bool				gameHasEnded								=false;
	
	public 	GameObject			playerObj;
	public 	GameObject			controlsInstructionObj;
	public 	GameObject			branchesParent;
	public 	Transform			scoreManager;
	public 	Camera				guiCamera;
	public 	GameObject			MoPubAdManager;
	public 	GameObject			AdBuddizObj;
	public 	GameObject			skippyCatObj;
	public 	GameObject			gamestickManager;
	public 	GameObject			fpsObj;
	
	public 	GameObject			everyplayObj;
	public 	GameObject			everyplayGameAdsObj;
	public 	bool				canShowGameAds								=false;
	/// <summary>
	/// canShowGameAdsDelay is the inspector value; Awake copies it into init_canShowGameAdsDelay,
	/// and that copy is used to restart the static countdown after a full-screen ad. thestatic_
	/// copy mirrors the static each frame so it can be seen in the inspector.
	/// </summary>
	public 	float				canShowGameAdsDelay							=120.0f;
	public 	float				init_canShowGameAdsDelay					=120.0f;
	public 		static	float	static_canShowGameAdsDelay					=15.0f;
	public	float				thestatic_canShowGameAdsDelay				=60;
	
	public	string				iTunesURL   = 			"https://appstore.example/app/id000000000";
	public	string				googlePlayStoreURL =	"market://details?id=com.example.game";
	public	string				facebookURL =			"https://social.example/game";
	
	
	//Stage Controls
	public 	Transform[]			guiButts;
	public	float				gameSpeed									=0.4f;
	public 	Transform			txtPopupGameover;
	public 	Transform			player;
	public 	Transform			playerOuterShell;
	public 	Transform			enemySpawnManager;
	
	
	[System.NonSerialized]
	public static bool			STATICgamePaused;
	[System.NonSerialized]
	public static bool			frozen;
	/// <summary>
	/// Guards QuotaCompleteChecker so a completed quota starts NextStage only once; NextStage sets
	/// it back to true after the quotas are reset.
	/// </summary>
	public 	bool				canEndStage									=true;
	/// <summary>
	/// Read by ManageDifficulty to pick the static difficulty values, and increased by NextStage.
	/// </summary>
	public	int					stageNumber									=1;
	public	int					enemyCountMax;
	[System.NonSerialized]
	public static int			STATICenemyCountMax;
	[System.NonSerialized]
	public static string 		STATICTimeLeft								= "1:55";
	
	public	int					enemiesNeeded								=3;
	[System.NonSerialized]
	public static int			STATICenemiesNeeded							= 3;
	
	[System.NonSerialized]
	public static int			STATICAddOnSecondsFromEnemy					=2;
	
	public	string				nextLevel									="nextLevelName";
	public	string				gameoverMessage								="Game Over!";
	public	float				gameoverPopupDelay							=2;
	public	float				gameoverEndDelay							=6;

	
	
	public 	bool				canControlGUI								=false;
	public 	Vector3				moveFromPos									= Vector3.zero;
	public 	Vector3				startPos										= Vector3.zero;
	public 	Vector3				offPos										= Vector3.zero;
	
	/// <summary>
	/// Built by ManageDifficulty with zeroPad, e.g. 3 needed gives "Need:03".
	/// </summary>
	[System.NonSerialized]
	public static string 		STATICstringEnemiesNeeded					= "Need:03";
	[System.NonSerialized]
	public static bool			canControl									=true;
	[System.NonSerialized]
	public static float			STATICenemySpeed							=4;
	
	
	/// <summary>
	/// Index of the highlighted continue-menu button, kept in 0..wantedGuiButton_max-1 by
	/// GuiPagesManager.
	/// </summary>
	[System.NonSerialized]
	public static int				wantedGuiButton								=1;
	
	[System.NonSerialized]
	public static int				static_wantedGuiButton						=1;
	
	
	public	float				hAxis										=0.0f;
	public	float				vAxis										=0.0f;
	
	
	public 	bool				touchButt3									=false;
	public 	bool				touchButt4									=false;
	public 	bool				touchButt5									=false;
	public 	bool				touchButt6									=false;
	
	[System.NonSerialized]
	public static bool			static_touchButt3							=false;
	[System.NonSerialized]
	public static bool			static_touchButt4							=false;
	[System.NonSerialized]
	public static bool			static_touchButt5							=false;
	[System.NonSerialized]
	public static bool			static_touchButt6							=false;
	
	public 	GameObject			guiJoyButtX									=null;
	public 	GameObject			guiJoyButtY									=null;
	public 	GameObject			guiJoyButtZ									=null;
	public 	GameObject			guiJoyButtHome								=null;
	
	
	
	public	bool				fButt3										=false;
	public	bool				fButt4										=false;
	public	bool				fButt5										=false;
	public	bool				fButt6										=false;
	
	//Gui Buttons
	public 	GameObject[]		guiButt;
	//0=Retry
	//1=Scores
	//2=Rivews
	//3=Awards
	//4=Home
	//5=Like
	//6=Continue Yes
	//7=Continue No
	//8=Continue Buy
	//9=FPS Toggle
	
	public 	bool[]				touchButt;
	
	
	public 	GameObject			GameCenterManagerObj;
	public	bool				fadeMenuMusic								=false;
	public 	GameObject			menuMusicObj;
	
	//Sound Settings
	public	AudioClip[]			sounds										=new AudioClip[0];
	
	/// <summary>
	/// While true, Update raises Time.timeScale a little each frame until it reaches 1, then clears
	/// this flag.
	/// </summary>
	public	bool				returnTimeToNormalSpeed						=false;
	
	/// <summary>
	/// Debounce for UpdateControls: cleared when a button is handled, then restored once
	/// canPressDelay has counted down to zero.
	/// </summary>
	public	bool				canPress									=true;
	public	float				canPressDelay								=1.0f;
	
	/// <summary>
	/// Set when the player dies; while true, UpdateControls lets GuiPagesManager read keyboard or
	/// controller input for the menus.
	/// </summary>
	[System.NonSerialized]
	public static bool			static_playerHasDied						=false;
	
	public	bool				useContinueSystem							=true;
	
	/// <summary>
	/// Static so it survives the scene reload started by SetupToContinuePlay; Start reads it to
	/// choose the continue path, and DoScoreCountEnding clears it.
	/// </summary>
	[System.NonSerialized]
	public static bool			static_ContinueWhereLeftOff					=false;

	
	
	//Level Branches
	public 	Transform[]			branchObjs;
	public 	Vector2[]			branchPositions;
	
	//Go Counter To Show While Continuing
	public 	GameObject			goCounterObj;
	/// <summary>
	/// Selects the menu handled by GuiPagesManager: 1 is the continue prompt, 2 the score screen;
	/// other values take no input.
	/// </summary>
	public 	int					guiPage										=0;
	/// <summary>
	/// Number of continue-prompt choices; with 3 the choices map to touchButt[6], [7] and [8].
	/// </summary>
	public	int					wantedGuiButton_max							=3;
	/// <summary>
	/// Seconds between highlight moves while the stick is held; reset from init_buttChangeDelay
	/// after each move.
	/// </summary>
	public	float				buttChangeDelay								=0.25f;
	private	float				init_buttChangeDelay						=0.25f;
		
	
	public Transform			textPopup;									
	/// <summary>
	/// Wait in seconds before TextPopup spawns its text; at 0 the text appears after the
	/// coroutine's first yield.
	/// </summary>
	public	float				textPopupDelay								=0;
	
	
	
	/// <summary>
	/// Coroutine run when play begins: it marks the game as started, hides the controls instruction
	/// and tells the branch parent and the gamestick manager to stop tracking.
	/// </summary>
	public	IEnumerator			PlayHasBegun								()
	{
		
		gameHasStarted = true;
		
		controlsInstructionObj.SetActive(false);
		
		branchesParent.SendMessage("StopTracking", SendMessageOptions.DontRequireReceiver);
		if (gamestickManager != null)
			gamestickManager.SendMessage("StopTracking", SendMessageOptions.DontRequireReceiver);
		
		
		// Half-second pause before the first-level instruction text is spawned at a fixed world
		// position, then recording starts unless either platform flag is set or no recording
		// object was found.
		yield return new WaitForSeconds(0.5f);
		
		//Set up first level Text
		TextPopup2(
			"avoid the" + "\n"
			 + "branches"
			, new Vector3(
		                             	250,
		                             	-4.4f,
		                                -6
		                             	)
		          );
		if (!initialLoader_logic.static_isGameStick && !initialLoader_logic.static_isOUYA)
			if (everyplayObj != null)
				EveryplayManager.use.StartRecording();
	}
	
	
	
	
	/// <summary>
	/// Resets per-scene flags before Start; playerObj must be found here by the "Player" tag, as
	/// Start, TextPopup and the game-over coroutines read its position.
	/// </summary>
	public	void				Awake				()
	{
		gameHasStarted = false;
		gameHasEnded = false;
		
		if (guiButts[6] != null)
				guiButts[6].gameObject.SetActive(false);
		// Keeps the configured full delay in init_ and replaces the current value with the static
		// countdown, which persists across reloads (15 seconds on first load).
		init_canShowGameAdsDelay = canShowGameAdsDelay;
		canShowGameAdsDelay = static_canShowGameAdsDelay;
		
		
		if (fpsObj != null)
		{
			// Applies the static debug flag so the FPS object matches the choice made before a
			// reload.
			fpsObj.gameObject.SetActive(debugActiveBool);
		}
		
		
		if (guiCamera != null)
				guiCamera.camera.enabled = true;
		
		if (goCounterObj != null)
			goCounterObj.SetActive(false);
		
		
		playerObj = GameObject.FindWithTag("Player");
	}
	
	
	
	/// <summary>
	/// Hides the banner button object and asks the ad manager, if found, to hide its banner;
	/// DestroyBannerAd does the same but asks for destruction.
	/// </summary>
	public	void				HideBannerAd		()
	{
		if (guiButts[6] != null)
			guiButts[6].gameObject.SetActive(false);
		
		if (MoPubAdManager != null)
			MoPubAdManager.SendMessage("HideBanner", SendMessageOptions.DontRequireReceiver);
	}
	
	public	void				DestroyBannerAd		()
	{
		if (guiButts[6] != null)
			guiButts[6].gameObject.SetActive(false);
		
		if (MoPubAdManager != null)
			MoPubAdManager.SendMessage("DestroyBanner", SendMessageOptions.DontRequireReceiver);
	}
	
	public	void				ShowBannerAd		()
	{
		if (MoPubAdManager != null)
			MoPubAdManager.SendMessage("ShowBanner", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Second stage of setup after Awake: it publishes the singleton, re-enables control and
	/// chooses between a fresh start and a continued one.
	/// </summary>
	public	void				Start				()
	{
		use = this;
		canControl = true;
		static_playerHasDied = false;
		
		GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		
		// Continue path: the previous round's branch parent, renamed "_MGcontinued", is adopted in
		// place of this scene's own, and the go counter is placed at the player's height.
		if (static_ContinueWhereLeftOff)
			{
				AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.5f);
				
				controlsInstructionObj.SetActive(false);
				
				////Turn on Go Count With Show
				if (goCounterObj != null)
					{
						goCounterObj.SetActive(true);
						goCounterObj.transform.position = new Vector3(
																							goCounterObj.transform.position.x,
																							playerObj.transform.position.y,
																							goCounterObj.transform.position.z
																							);
						
					}
				//Turn Off Some Buttons
				if (guiButts[14] != null)
							guiButts[14].gameObject.SetActive(false);
				if (guiButts[15] != null)
							guiButts[15].gameObject.SetActive(false);
				
				
				// The freshly loaded branch parent is destroyed so only the carried-over one
				// remains; GameObject.Find returns null if no "_MGcontinued" object exists.
				Destroy(branchesParent);
				branchesParent = GameObject.Find("_MGcontinued");
			}
		else
			{
			// Fresh start: any "_MGcontinued" object from an earlier continue is removed so stale
			// branches do not stay in the scene.
			GameObject branchesObj = GameObject.Find("_MGcontinued");
			Destroy(branchesObj);
		}
		
		
		//Get Everyplay Objs
		Invoke("FindEveryplayObjs", 1); // will call after 1 sec delay
		// TransitionOpen runs after 0.5 s and both lookups after 1 s, which gives the tagged
		// objects time to exist before they are searched for.
		Invoke("TransitionOpen", 0.5f); // will call after 0.5 sec delay
		Invoke("FindButtons", 1); // will call after 1 sec delay
	}
	
	
	
	/// <summary>
	/// Looks up the recording and game-ads objects by tag; either may stay null, and the code that
	/// uses them checks for null first.
	/// </summary>
	public	void				FindEveryplayObjs		()
	{
		everyplayObj = GameObject.FindGameObjectWithTag("EveryplayObj");
		
		
		everyplayGameAdsObj = GameObject.FindGameObjectWithTag("EveryplayGameAdsObj");
	}
	
	/// <summary>
	/// Sets the two static transitionsManager flags that the open transition reads.
	/// </summary>
	public	void				TransitionOpen			()
	{
		
		
		transitionsManager.STATICtransitionActivate = true;
		transitionsManager.STATICtransitionShouldBeShown = false;
	}
	
	/// <summary>
	/// Fills only the empty slots 0..8 of guiButt by tag and leaves slot 9 (FPS toggle) as assigned
	/// in the inspector; guiButt must therefore hold at least 10 entries.
	/// </summary>
	public	void				FindButtons			()
	{
		if (guiButt[0] == null)
			guiButt[0] =						GameObject.FindWithTag("GuiButtRetry");
		
		if (guiButt[1] == null)
			guiButt[1] =						GameObject.FindWithTag("GuiButtScores");
		
		if (guiButt[2] == null)
			guiButt[2] =						GameObject.FindWithTag("GuiButtRate");
		
		if (guiButt[3] == null)
			guiButt[3] =						GameObject.FindWithTag("GuiButtAwards");
		
		if (guiButt[4] == null)
			guiButt[4] =						GameObject.FindWithTag("GuiButtHome");
		
		if (guiButt[5] == null)
			guiButt[5] =						GameObject.FindWithTag("GuiButtLike");
		
		if (guiButt[6] == null)
			guiButt[6] =						GameObject.FindWithTag("GuiButtContinueYes");
		
		if (guiButt[7] == null)
			guiButt[7] =						GameObject.FindWithTag("GuiButtContinueNo");
		
		if (guiButt[8] == null)
			guiButt[8] =						GameObject.FindWithTag("GuiButtContinueBuy");
		
		
		if (MoPubAdManager == null)
			MoPubAdManager = 					GameObject.FindWithTag("adbarManager");
		
		// Hides the banner and the panels used later by the death flow, so they stay hidden until
		// PlayerDied or DoScoreCountEnding turns them on.
		HideBannerAd();
		
		
		if (guiButts[12] != null)
			guiButts[12].gameObject.SetActive(false);
		if (guiButts[11] != null)
			guiButts[11].gameObject.SetActive(false);
		// Needs guiButt[0] to be found; its grandparent is the fader background that
		// DoScoreCountEnding turns back on.
		if (guiButt[0].transform.parent.parent != null)
			guiButt[0].transform.parent.parent.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Per-frame driver: it forces a garbage collection on some frames, polls controls, counts down
	/// the ad delay, fades menu music and restores time scale.
	/// </summary>
	public	void				Update				()
	{
		if (!initialLoader_logic.static_isGameStick)
			{
			//Clean the Garbage, every now and then
			if (Time.frameCount % 30 == 0)
				{
					// Runs on every frame whose count is divisible by 30, e.g. frames 30, 60, 90,
					// and is skipped when the gamestick flag is set.
					System.GC.Collect();
				}
		}
		
		// A new UpdateControls coroutine is started each frame, so canPress is cleared before any
		// yield to keep later frames out of a button that is still running.
		StartCoroutine(UpdateControls());
		
		if (!initialLoader_logic.static_isGameStick && !initialLoader_logic.static_isOUYA)
			UpdateGameAds();
		
		// Lerp with factor 4*deltaTime moves the volume a fixed share of the way to zero each
		// frame, so it approaches silence smoothly.
		if (fadeMenuMusic)
			menuMusicObj.audio.volume = Mathf.Lerp(menuMusicObj.audio.volume, 0, 4 * Time.deltaTime);
		
		if (returnTimeToNormalSpeed)
			{
			if (Time.timeScale < 1)
				{
				// Time.deltaTime is scaled, so the rate grows with timeScale: from 0.5 it takes
				// about 7 real seconds to reach 1. fixedDeltaTime follows at 0.02*timeScale to
				// keep about 50 physics steps per real second, e.g. 0.01 at half speed.
				Time.timeScale += 0.1f * Time.deltaTime;
				Time.fixedDeltaTime = 0.02F * Time.timeScale;
			}
			else
				{
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02f;
				returnTimeToNormalSpeed = false;
			}
		}
	}
	
	
	
	
	/// <summary>
	/// Counts the static ad delay down in seconds; once it reaches zero, canShowGameAds allows a
	/// full-screen ad on the next retry.
	/// </summary>
	public		void		UpdateGameAds		()
	{
		// The static value persists across reloads, so the countdown carries over from round to
		// round until an ad resets it.
		thestatic_canShowGameAdsDelay = static_canShowGameAdsDelay;
		
		if (static_canShowGameAdsDelay > 0)
			{
			static_canShowGameAdsDelay -= 1 * Time.deltaTime;
		}
		else
			{
			canShowGameAds = true;
		}
	}
	
	
	/// <summary>
	/// Switches straight to the score-screen page without the waits in DoScoreCountEnding.
	/// </summary>
	public	void		SetGuiPage	()
	{
		guiPage = 2;
	}
	
	
	/// <summary>
	/// Turns keyboard or controller input into the same touchButt flags the on-screen buttons set;
	/// UpdateControls calls it only after the player has died.
	/// </summary>
	public	void		GuiPagesManager			()
	{
		if (!canControlGUI)
			return;
		
		// Continue page: the horizontal axis moves the highlight between the choices, at most once
		// every buttChangeDelay seconds.
		if (guiPage == 1)
			{
			hAxis = Input.GetAxisRaw("Horizontal");
			
			
			if (buttChangeDelay > 0)
				{
				buttChangeDelay -= 1 * Time.deltaTime;
			}
			else
				{
					if (hAxis < -0.1f)
						{
						wantedGuiButton --;
						buttChangeDelay = init_buttChangeDelay;
						
						PlayButtSound(2);
					}	
					
					if (hAxis > 0.1f)
							{
							wantedGuiButton ++;
							buttChangeDelay = init_buttChangeDelay;
							PlayButtSound(2);
					}
				}
			
			// Wraps the index. With max 3, moving right from 2 gives 3 % 3 = 0. Moving left from 0
			// gives -1, C# % keeps it at -1, and the next check turns it into 2.
			wantedGuiButton %= wantedGuiButton_max;
			
			if (wantedGuiButton < 0)
				{
					wantedGuiButton = wantedGuiButton_max - 1;
			}
			
			
			
			static_wantedGuiButton = wantedGuiButton;
			
			
			// Input is ignored while time is frozen at scale 0.
			if (Time.timeScale > 0)
					{
					
						if (Input.GetButtonDown("Fire1"))
							{
							// Fire1 presses the highlighted choice: 0 is yes, 1 is no, 2 is buy.
							if (wantedGuiButton == 0)
								{
								touchButt[6] = true;
							}
						
							if (wantedGuiButton == 1)
								{
								touchButt[7] = true;
							}
						
							if (wantedGuiButton == 2)
								{
								touchButt[8] = true;
							}
							
							if (sounds[3] != null)
							AudioSource.PlayClipAtPoint(sounds[3], transform.position, 0.5f);
						}

					}
		}
		else if (guiPage == 2)
			{
			// Score page: the fire buttons map to retry (0), home (4), leaderboard (1) and
			// achievements (3).
			if (Time.timeScale > 0)
					{
					if (Input.GetButtonDown("Fire1"))
							touchButt[0] = true;
						
						if (Input.GetButtonDown("Fire2"))
							touchButt[4] = true;
						
						if (Input.GetButtonDown("Fire3"))
							touchButt[1] = true;
						
						
						if (Input.GetButtonDown("Fire4"))
							touchButt[3] = true;
					}
		}
		else if (guiPage == 3)
			{
	
		}
	}
	
	
	/// <summary>
	/// Copies each GUI button's thisIsActive.enabled into touchButt, then handles at most the
	/// buttons that are set while canPress is true. touchButt must be at least as long as guiButt.
	/// </summary>
	public IEnumerator 				UpdateControls	()
	{
		for (int i = 0; i < guiButt.Length; i++)
				{
				if (guiButt[i] != null)
						{
						if (((thisIsActive)guiButt[i].GetComponent(typeof(thisIsActive))).enabled)
							touchButt[i] = true;
						else
							touchButt[i] = false;
					}
			}
		
		// Runs after the copy, so a controller press here can set a flag the copy has just
		// cleared.
		if (static_playerHasDied)
			GuiPagesManager();
		
		// Each handled button clears canPress and sets a cooldown, 0.1 s on gamestick or OUYA and
		// longer elsewhere; the else branch below counts it down on later frames.
		if (canPress == true)
			{
			if (touchButt[9] == true)
			{
				canPress = false;
				if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
				
				// Button 9 toggles the static debug flag and the FPS display with it.
				debugActiveBool = !debugActiveBool;
				
				if (fpsObj != null)
				{
					fpsObj.gameObject.SetActive(debugActiveBool);
				}
				
				touchButt[9] = false;
			}
			
			
			
			// Retry: starts the transition and music fade and removes the banner, then after 0.5 s
			// shows one of two full-screen ads before reloading the current scene.
			if (touchButt[0] == true)
			{
				canPress = false;
				if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
				
				
				transitionsManager.STATICtransitionShouldBeShown = true;
				
				fadeMenuMusic = true;
				
				if (guiButts[6] != null)
						guiButts[6].gameObject.SetActive(false);
				
				if (MoPubAdManager != null)
					MoPubAdManager.SendMessage("DestroyBanner", SendMessageOptions.DontRequireReceiver);
				
				
				yield return new WaitForSeconds(0.5f);
				
				// While game ads are still on cooldown the other provider's ad is shown. When they
				// are allowed and the game-ads object exists, that object's ad is shown and the
				// static countdown restarts from init_canShowGameAdsDelay.
				if (!canShowGameAds)
					AdBuddizBinding.ShowAd();
				
				if (everyplayGameAdsObj != null && canShowGameAds)
					{
						everyplayGameAdsObj.SendMessage("ShowImpact", SendMessageOptions.DontRequireReceiver);
						static_canShowGameAdsDelay = init_canShowGameAdsDelay;
						canShowGameAds = false;
				}
				
				
				
				yield return new WaitForSeconds(1.0f);
				
				// Reloading by name restarts the same scene with static_ContinueWhereLeftOff
				// unchanged.
				Application.LoadLevel(Application.loadedLevelName);
			}
			
			// Buttons 1, 2, 3, 5 and 8 stop the slow-motion recovery and put time back to normal
			// before leaving for an outside screen.
			if (touchButt[1] == true)
			{
				canPress = false;
				if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
				
				
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				if (GameCenterManagerObj != null){
					GameCenterManagerObj.SendMessage("OpenLeaderboard", SendMessageOptions.DontRequireReceiver);
				}
			}
			if (touchButt[2] == true)
			{
				canPress = false;
				canPressDelay = 1.0f;
				
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				// Chooses the link by platform: iPhone uses iTunesURL, Android googlePlayStoreURL,
				// anything else facebookURL.
				if (Application.platform == RuntimePlatform.IPhonePlayer){
					Application.OpenURL(iTunesURL);
				}
				else if(Application.platform == RuntimePlatform.Android){
					Application.OpenURL(googlePlayStoreURL);
				}
				else{
					Application.OpenURL(facebookURL);
				}
			}

			if (touchButt[3] == true)
			{
				canPress = false;
				if (initialLoader_logic.static_isGameStick || initialLoader_logic.static_isOUYA)
					canPressDelay = 0.1f;
				else
					canPressDelay = 1.0f;
				
				
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				if (GameCenterManagerObj != null)
					GameCenterManagerObj.SendMessage("OpenAchievements", SendMessageOptions.DontRequireReceiver);
			}

			// Home: the same transition and banner cleanup as retry, then loads the scene one
			// build index below the current one, so it depends on build order.
			if (touchButt[4] == true)
			{
				canPress = false;
				canPressDelay = 1.0f;
				
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				fadeMenuMusic = true;

				transitionsManager.STATICtransitionShouldBeShown = true;
				
				if (guiButts[6] != null)
						guiButts[6].gameObject.SetActive(false);
				
				if (MoPubAdManager != null)
					MoPubAdManager.SendMessage("DestroyBanner", SendMessageOptions.DontRequireReceiver);

				
				yield return new WaitForSeconds(0.5f);
				
				Application.LoadLevel(Application.loadedLevel - 1);
			}
			
			if (touchButt[5] == true)
			{
				canPress = false;
				canPressDelay = 1.0f;
				
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				Application.OpenURL(facebookURL);

			}
			
			// Continue choices reset their own flag after handling, though the copy loop sets it
			// again from the button's state on the next frame.
			if (touchButt[6])
				{
				canPress = false;
				canPressDelay = 0.5f;
				StartCoroutine(ContinueFromHere_AnsweredYes());
				touchButt[6] = false;
			}
			
			if (touchButt[7])
				{
				canPress = false;
				canPressDelay = 0.5f;
				ContinueFromHere_AnsweredNo();
				touchButt[7] = false;
			}
			
			if (touchButt[8])
				{
				canPress = false;
				canPressDelay = 0.25f;
				returnTimeToNormalSpeed = false;
				Time.timeScale = 1;
				Time.fixedDeltaTime = 0.02F;
				ContinueFromHere_AnsweredBuy();
				touchButt[8] = false;
			}
		}
		else
			{
			// Cooldown: at 60 frames per second a 1.0 s delay lasts about 60 frames before
			// canPress returns.
			if (canPressDelay > 0)
				{
				canPressDelay -= 1 * Time.deltaTime;
			}
			else
				{
				canPress = true;
			}
		}
	}
	
	/// <summary>
	/// Coroutine for the player's death: it locks the GUI, signals the object named "SkippyCat" and
	/// either opens the continue prompt or goes straight to the score screen.
	/// </summary>
	public	IEnumerator 		PlayerDied		()
	{
		static_playerHasDied = true;
		canControlGUI = false;
		
		
		// Looked up by name only once; ContinueFromHere_AnsweredNo relies on this field having
		// been filled here.
		if (skippyCatObj == null)
			skippyCatObj = GameObject.Find("SkippyCat");
		if (skippyCatObj != null)
		{
			skippyCatObj.SendMessage("StopTracking", SendMessageOptions.DontRequireReceiver);
			skippyCatObj.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
		}
		
		// Starts raising time scale back toward 1.
		returnTimeToNormalSpeed = true;
		
		
		//Hide the Fire2 and Fire Buttons
		if (guiButts[14] != null)
				guiButts[14].gameObject.transform.parent.gameObject.SetActive(false);
		if (guiButts[15] != null)
				guiButts[15].gameObject.transform.parent.gameObject.SetActive(false);
		
		// With the continue system, the prompt panel (guiButts[12]) is shown and tweened in, page
		// 1 is selected, and input is accepted after a 1-second wait, which lasts longer in real
		// time while timeScale is below 1.
		if (useContinueSystem)
			{
			if (guiButts[12] != null)
					guiButts[12].gameObject.SetActive(true);
			
			if (guiButts[12] != null)
					guiButts[12].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
			
			guiPage = 1;
			
			yield return new WaitForSeconds(1);
			
			canControlGUI = true;
		}
		else
			{
				StartCoroutine(DoScoreCountEnding());
		}
	}
	
	
	
	/// <summary>
	/// Continue needs more than 9 feathers, i.e. at least 10; with 12 the player keeps 2. With
	/// fewer, nothing happens and the prompt stays open.
	/// </summary>
	public	IEnumerator			ContinueFromHere_AnsweredYes			()
	{
		//If they have enough feathers
		if (FallingBird_ScoreManager.static_feathersCollected > 9)
			{
			//Subtract feathers
			FallingBird_ScoreManager.static_pluckFeathers(10);
			
			FallingBird_ScoreManager.use.pp_SaveFeathers();
			
			// Short pause after saving before the prompt tweens out and the reload begins.
			yield return new WaitForSeconds(0.25f);
			
			if (guiButts[12] != null)
					guiButts[12].SendMessage("TweenOff", SendMessageOptions.DontRequireReceiver);
			
			//then Start from here
			StartCoroutine(SetupToContinuePlay());
		}
	}
	
	
	
	/// <summary>
	/// Declining a continue tweens the prompt out, starts the score screen and sends "Fire2" to the
	/// object found in PlayerDied.
	/// </summary>
	public	void				ContinueFromHere_AnsweredNo			()
	{
		//Show Scores
		if (guiButts[12] != null)
				guiButts[12].SendMessage("TweenOff", SendMessageOptions.DontRequireReceiver);
		
		StartCoroutine(DoScoreCountEnding());
		
		skippyCatObj.SendMessage("Fire2", SendMessageOptions.DontRequireReceiver);
	}
	
	/// <summary>
	/// Opens the purchase list through the leaderboard manager object and saves the current feather
	/// count first.
	/// </summary>
	public	void				ContinueFromHere_AnsweredBuy			()
	{
		if (GameCenterManagerObj != null)
			GameCenterManagerObj.SendMessage("OpenIAPList", SendMessageOptions.DontRequireReceiver);
		//Save Those Feathers!
		FallingBird_ScoreManager.use.pp_SaveFeathers();
	}
	
	/// <summary>
	/// Maps a purchase id to its effect: "136" adds 50 feathers, "137" adds 100 and "138" is stored
	/// as a one-time purchase. Any other id changes nothing, and the count is saved in every case.
	/// </summary>
	public	void				PlayerHasPurchasedIAP			(string theId		)
	{
		//Increment The Feathers Based on How Much they Spent
		if (theId == "136")
				{
				FallingBird_ScoreManager.STATIC_purchaseFeathers(50);
		}
		else if (theId == "137")
				{
				FallingBird_ScoreManager.STATIC_purchaseFeathers(100);
		}
		else if (theId == "138")
				{
				IAP_PurchasedNonconsumableIAP(theId);
		}
		//Save Those Feathers!
		FallingBird_ScoreManager.use.pp_SaveFeathers();
	}
	
	
	/// <summary>
	/// Records the purchase under the key "IAP_Id_" plus the id, e.g. "IAP_Id_138".
	/// </summary>
	public	void			IAP_PurchasedNonconsumableIAP			(string theId)
	{
		FallingBird_ScoreManager.use.pp_PurchasedIAP("IAP_Id_" + theId);
	}
	
	/// <summary>
	/// Prepares the reload that resumes play: the flag makes the next Start take the continue path,
	/// and the branch parent is kept under the name Start looks for.
	/// </summary>
	public	IEnumerator			SetupToContinuePlay			()
	{
		static_ContinueWhereLeftOff = true;
		
		
		// Adds a component by the name "DontDestroy" and broadcasts "Reinitialize" to the branches
		// before the reload.
		branchesParent.AddComponent("DontDestroy");
		
		branchesParent.BroadcastMessage("Reinitialize", SendMessageOptions.DontRequireReceiver);
		// This name is the one Start searches for with GameObject.Find; renaming either side
		// breaks the handoff.
		branchesParent.name = "_MGcontinued";
		
		transitionsManager.STATICtransitionShouldBeShown = true;
		
		fadeMenuMusic = true;
		
		yield return new WaitForSeconds(0.5f);
		
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	/// <summary>
	/// Shows the score screen: it halves time, marks the round as over, swaps the GUI panels with
	/// tweens and then enables menu input in stages.
	/// </summary>
	public	IEnumerator			DoScoreCountEnding		()
	{
		Time.timeScale = 0.5f;
		static_playerHasDied = true;
		gameHasEnded = true;
		
		// Clears the continue flag so a later retry starts a fresh round instead of resuming.
		static_ContinueWhereLeftOff = false;
		
		canControlGUI = false;
		
		//Turn On Gui Fader Background
		if (guiButt[0].transform.parent.parent != null)
			guiButt[0].transform.parent.parent.gameObject.SetActive(true);
		
		// Game panels 0 and 1 tween off while the score-screen panels tween on.
		if (guiButts[0] != null)
				guiButts[0].SendMessage("TweenOff", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[1] != null)
			guiButts[1].SendMessage("TweenOff", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[2] != null)
			guiButts[2].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[3] != null)
			guiButts[3].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[4] != null)
			guiButts[4].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[5] != null)
			guiButts[5].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[7] != null)
			guiButts[7].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[8] != null)
			guiButts[8].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[9] != null)
			guiButts[9].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		if (guiButts[10] != null)
			guiButts[10].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		
		//Continue Fader Button
		if (guiButts[11] != null)
				guiButts[11].gameObject.SetActive(true);
		
		if (guiButts[11] != null)
			guiButts[11].SendMessage("TweenOn", SendMessageOptions.DontRequireReceiver);
		

		
		// Only the parent of guiButts[13] is tweened off, and only when both exist.
		if (guiButts[13] != null)
			if (guiButts[13].parent != null)
				guiButts[13].parent.SendMessage("TweenOff", SendMessageOptions.DontRequireReceiver);
		
		// Time climbs from 0.5 back to 1 through Update while the waits below run; WaitForSeconds
		// counts scaled time, so each 1-second wait takes up to 2 real seconds.
		returnTimeToNormalSpeed = true;
		
		yield return new WaitForSeconds(1);
		
		// Menu page 2 is selected a second before input is enabled, so a press held from gameplay
		// cannot trigger the score buttons at once.
		guiPage = 2;
		
		yield return new WaitForSeconds(1);
		
		canControlGUI = true;
		
		if (MoPubAdManager != null)
			MoPubAdManager.SendMessage("ShowBanner", SendMessageOptions.DontRequireReceiver);
		
		// Stops recording 3 scaled seconds later, through the method below.
		Invoke("EveryplayStopRecording", 3);
	}
	
		
	public	void				EveryplayStopRecording		()
	{
		// Skipped when the scene has been loaded for less than 4 seconds.
		if (Time.timeSinceLevelLoad < 4)
			return;
		
		if (everyplayObj != null)
			EveryplayManager.use.StopRecording();
	}
	
	/// <summary>
	/// Plays the clip at the main camera at half volume; soundId must be a valid index in sounds.
	/// </summary>
	public	void				PlayButtSound		(int soundId)
	{
		if (sounds[soundId] != null)
				AudioSource.PlayClipAtPoint(sounds[soundId], Camera.main.transform.position, 0.5f);
	}
	
	/// <summary>
	/// Sets the static difficulty values for stageNumber. Stages 1 to 10 use fixed values; above 10
	/// the enemy cap is 30 and the quota is stage+2, e.g. stage 12 needs 14.
	/// </summary>
	public	void				ManageDifficulty	()
	{
		//STATIC DIFFICULTY SETUP
		if (stageNumber == 1)
			{
			STATICenemyCountMax = 10;
			STATICenemiesNeeded = 3;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if (stageNumber == 2)
			{
			STATICenemyCountMax = 11;
			STATICenemiesNeeded = 4;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if (stageNumber == 3)
			{
			STATICenemyCountMax = 12;
			STATICenemiesNeeded = 5;
			STATICAddOnSecondsFromEnemy = 4;
		}
		if (stageNumber == 4)
			{
			STATICenemyCountMax = 14;
			STATICenemiesNeeded = 6;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if (stageNumber == 5)
					{
			STATICenemyCountMax = 16;
			STATICenemiesNeeded = 7;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if (stageNumber == 6)
					{
			STATICenemyCountMax = 18;
			STATICenemiesNeeded = 8;
			STATICAddOnSecondsFromEnemy = 3;
		}
		if (stageNumber == 7)
					{
			STATICenemyCountMax = 20;
			STATICenemiesNeeded = 9;
			STATICAddOnSecondsFromEnemy = 2;
		}
		if (stageNumber == 8)
					{
			STATICenemyCountMax = 22;
			STATICenemiesNeeded = 10;
			STATICAddOnSecondsFromEnemy = 2;
		}
		if (stageNumber == 9)
					{
			STATICenemyCountMax = 24;
			STATICenemiesNeeded = 11;
			STATICAddOnSecondsFromEnemy = 1;
		}
		if (stageNumber == 10)
					{
			STATICenemyCountMax = 26;
			STATICenemiesNeeded = 12;
			STATICAddOnSecondsFromEnemy = 1;
		}
		
		if (stageNumber > 10)
					{
			STATICenemyCountMax = 30;
			STATICenemiesNeeded = stageNumber + 2;
			STATICAddOnSecondsFromEnemy = 1;
		}
		
		// Two-digit padding: 3 gives "Need:03" and 14 gives "Need:14".
		STATICstringEnemiesNeeded = "Need:" + zeroPad(STATICenemiesNeeded, 2);
	}
	
	/// <summary>
	/// The stage ends when each of the six colour totals exceeds needed-1, i.e. is at least needed:
	/// with 3 needed every colour needs 3 or more.
	/// </summary>
	public	void				QuotaCompleteChecker	()
	{
		if (! canEndStage)
			return;
		
		if(
		   ScoreManager.STATICpointsRedTotal > STATICenemiesNeeded - 1
		   && ScoreManager.STATICpointsGreenTotal > STATICenemiesNeeded - 1
		   && ScoreManager.STATICpointsBlueTotal > STATICenemiesNeeded - 1
		   && ScoreManager.STATICpointsPurpleTotal > STATICenemiesNeeded - 1
		   && ScoreManager.STATICpointsOrangeTotal > STATICenemiesNeeded - 1
		   && ScoreManager.STATICpointsWhiteTotal > STATICenemiesNeeded - 1
		  )
			{
			StartCoroutine(NextStage());
			// Cleared at once so calls on later frames don't start NextStage again while it runs.
			canEndStage = false;
		}
	}
	
	/// <summary>
	/// Coroutine that celebrates a finished stage, then increments the stage, resets the quotas and
	/// shows the next stage's goal.
	/// </summary>
	public	IEnumerator			NextStage			()
	{
		StartCoroutine(TextPopup("Oh Yeah!"));
		
		StageCompleteText("Stage Complete!",
		                  new Vector3(
		                              0,
		                              0,
		                              0
		                              )
		                  );
		
		AudioSource.PlayClipAtPoint(sounds[3], transform.position, 0.25f);
		
		// Quotas are reset only after this 2-second pause, and only then can a new completion be
		// detected.
		yield return new WaitForSeconds(2);
		
		stageNumber += 1;
		scoreManager.SendMessage("ResetQuotas", SendMessageOptions.DontRequireReceiver);
		
		canEndStage = true;
		
		yield return new WaitForSeconds(1);
		
		
		StageCompleteText("-Level Up!-",
		                  new Vector3(
		                              0,
		                              -10,
		                              0
		                              )
		                  );
		
		yield return new WaitForSeconds(1);
		
		// Shows the value STATICenemiesNeeded holds when this line runs.
		TextPopup2("-Stage " + stageNumber + "-" +"\n" + "You need " + STATICenemiesNeeded + " of each colour"
		           , new Vector3(
		                             0,
		                             -2,
		                             1
		                             )
		          );
	}
	
	

	
	/// <summary>
	/// Spawns the popup prefab at the player's position, 1 unit nearer on z, after textPopupDelay,
	/// and writes the text into every TextMesh.
	/// </summary>
	public	IEnumerator			TextPopup			(string myString	)
	{
		yield return new WaitForSeconds(textPopupDelay);
		
		// The cast needs textPopup to be a Transform prefab, and playerObj must be set.
		Transform textOBJ = (Transform)Instantiate(
		                                           textPopup,
		                                           new Vector3(
		                                                       playerObj.transform.position.x,
		                                                       playerObj.transform.position.y + 0,
		                                                       playerObj.transform.position.z - 1
		                                                       ),
		                                           Quaternion.Euler(0,0,0)
		                                           );
		
		// GetComponentsInChildren also returns the root's own TextMesh, so the root gets the text
		// twice; child meshes get the same text.
		textOBJ.gameObject.GetComponent<TextMesh>().text = myString;
		Component[] textMeshes = null;
		textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		foreach(Component tObj in textMeshes)
			{
			tObj.GetComponent<TextMesh>().text = myString;
		}
		
		
	}
	
	/// <summary>
	/// Same as TextPopup but at a given position with no delay, and it puts the root and every
	/// TextMesh child on layer 9.
	/// </summary>
	public	void				TextPopup2			(string myString, Vector3 myPos	)
	{
		Transform textOBJ = (Transform)Instantiate(
		                                           textPopup,
		                                           new Vector3(
		                                                       myPos.x + 0,
		                                                       myPos.y + 0,
		                                                       myPos.z + 0
		                                                       ),
		                                           Quaternion.Euler(0,0,0)
		                                           );
		
		
		textOBJ.gameObject.GetComponent<TextMesh>().text = myString;
		textOBJ.gameObject.layer = 9;
		Component[] textMeshes = null;
		textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		foreach(Component tObj in textMeshes)
			{
			tObj.GetComponent<TextMesh>().text = myString;
			tObj.gameObject.layer = 9;
		}
		

	}
	
	
	/// <summary>
	/// Left-pads the text form of num with zeros to at least count characters: (3, 2) gives "03".
	/// Longer values stay unchanged, e.g. (123, 2) gives "123".
	/// </summary>
	public	static	string		zeroPad		( object num,  int count)
		{
		
		//make sure it's a string
		string new_num = num + "";
		
		//as long as the new number's length is less than the count...
		while (new_num.Length < count) {
			//add a zero to it
			new_num = "0" + new_num;
		}
		
		//return the new number with our zero padding
		return new_num;
	}
	
	
	/// <summary>
	/// Spring-eased iTween move to the target after tweenDelay, naming OnComplete as the callback.
	/// </summary>
	public	void				FireTo		(GameObject objToTween, float ToX, float ToY, float ToZ, float tweenTime, float tweenDelay	)
	{	
		iTween.MoveTo(objToTween, iTween.Hash("position", new Vector3(ToX, ToY, ToZ), "time", tweenTime, "delay", tweenDelay, "easetype", iTween.EaseType.spring, "looptype", iTween.LoopType.none, "oncomplete", "OnComplete"));
	}
	
	/// <summary>
	/// Empty handler named as the tween callback in FireTo; FireOff names OffComplete the same way.
	/// </summary>
	public	void				OnComplete			()
	{
	}
	
	public	void				OnCompletely			()
	{
	}
	
	/// <summary>
	/// A fast linear move: 0.1 s with no delay.
	/// </summary>
	public	void				FireOff		(GameObject objToTween, float ToX, float ToY, float ToZ)
	{	
		iTween.MoveTo(objToTween, iTween.Hash("position", new Vector3(ToX, ToY, ToZ), "time", 0.1f, "delay", 0, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.none, "oncomplete", "OffComplete"));
	}
	
	public	void				OffComplete			()
	{
	}
	
	
	/// <summary>
	/// Spawns the game-over text prefab shifted by (+500, +2, 0) from myPos and copies the root's
	/// text into every TextMesh under it.
	/// </summary>
	public	void				StageCompleteText		(string myString, Vector3 myPos	)
	{
		Transform textOBJ = (Transform)Instantiate(
		                                           txtPopupGameover,
		                                           new Vector3(
		                                                       myPos.x + 500,
		                                                       myPos.y + 2,
		                                                       myPos.z + 0
		                                                       ),
		                                           Quaternion.Euler(0,0,0)
		                                           );
		
		
		textOBJ.gameObject.GetComponent<TextMesh>().text = myString;
		Component[] textMeshes = null;
		textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		foreach(Component tObj in textMeshes)
			{
			tObj.GetComponent<TextMesh>().text = textOBJ.gameObject.GetComponent<TextMesh>().text;
		}
		
	}
	
	
	/// <summary>
	/// Ends the round when time runs out: it blocks control, plays sounds 0 and 2, notifies the
	/// player object, then shows "Time Out!" and loads nextLevel.
	/// </summary>
	public 	IEnumerator 		TimeUp			()
	{
		canControl = false;
		
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1);
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1);
		
		playerObj.SendMessage("VentBreachEnergyGameOver", SendMessageOptions.DontRequireReceiver);
		
		// With the defaults of 2 and 6 seconds the text appears after 2 scaled seconds and the
		// next level loads 6 seconds later.
		yield return new WaitForSeconds(gameoverPopupDelay);
		
		StageCompleteText("Time Out!",
		                  new Vector3(
		                              0,
		                              0,
		                              0
		                              )
		                  );
		
		yield return new WaitForSeconds(gameoverEndDelay);
		
		Application.LoadLevel(nextLevel);
		
	}
	
	
	/// <summary>
	/// Same sequence as TimeUp, but it shows gameoverMessage through GameOverText instead of the
	/// time-out text.
	/// </summary>
	public 	IEnumerator 		GameOver			()
	{
		canControl = false;
		
		AudioSource.PlayClipAtPoint(sounds[0], transform.position, 1);
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1);
		
		playerObj.SendMessage("VentBreachEnergyGameOver", SendMessageOptions.DontRequireReceiver);
		
		yield return new WaitForSeconds(gameoverPopupDelay);
		
		GameOverText();
		
		yield return new WaitForSeconds(gameoverEndDelay);
		
		Application.LoadLevel(nextLevel);
		
	}
	

	
	/// <summary>
	/// Spawns the game-over prefab at (500, 2, 0), the same place StageCompleteText uses for a zero
	/// offset, and fills every TextMesh with gameoverMessage.
	/// </summary>
	public	void				GameOverText			()
	{
		Transform textOBJ = (Transform)Instantiate(
		                                           txtPopupGameover,
		                                           new Vector3(
		                                                       500,
		                                                       2,
		                                                       0
		                                                       ),
		                                           Quaternion.Euler(0,0,0)
		                                           );
		
		
		textOBJ.gameObject.GetComponent<TextMesh>().text = gameoverMessage;
		Component[] textMeshes = null;
		textMeshes = textOBJ.gameObject.GetComponentsInChildren(typeof(TextMesh));
		foreach(Component tObj in textMeshes)
			{
			tObj.GetComponent<TextMesh>().text = textOBJ.gameObject.GetComponent<TextMesh>().text;
		}
		
	}
	
	
}
