/*
 * Receives service callbacks by overriding ServiceResponseHandler methods and forwards most of
 * them to PlayJamServices.events. For leaderboards, achievements and in-app purchases it also
 * parses the JSON response into parallel string lists and draws them in one of four sliding IMGUI
 * windows. The shared myState field drives the flow. A public FireOn method moves it from 0 to an
 * odd value and pauses time and audio, and the response callbacks fill the lists that OnGUI draws
 * each frame. Fire2 in Update then calls the matching FireOff, which sets the next even value,
 * clears the lists and slides the window out. Update restores time and audio and returns myState
 * to 0 once the window is off screen.
 */
using System.Collections;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Security.Cryptography;

namespace PlayJamUnity
{
	/// <summary>
	/// Component that uses Unity's Start, Update and OnGUI messages and StartCoroutine. Its public
	/// fields are meant to be set in the inspector, such as the textures, the GUI skin and the IAP
	/// flag arrays.
	/// </summary>
	public class GameStickServiceResponseHandler : ServiceResponseHandler {
		/// <summary>
		/// Recomputed on every Update: it is true only during the first second after a level loads
		/// and only while the director object has not been found yet.
		/// </summary>
		public bool canCheckForGameplayDirector = true;
		/// <summary>
		/// Looked up by the name "_gameplayDirector". When a purchase completes, it receives the
		/// message PlayerHasPurchasedIAP with the product id.
		/// </summary>
		public GameObject gameplayDirectorObj;
		/// <summary>
		/// Found by name in Start. In the shop window, Fire1 sends it IAP_PurchaseItem with the
		/// selected row index, not a product id.
		/// </summary>
		public GameObject ServiceRequester;
				
		/// <summary>
		/// Matches the 960x540 reference size that OnGUI scales to, so these values centre labels
		/// and groups in reference pixels whatever the real screen size.
		/// </summary>
		public int myScreenWidth = 960;
		public int myScreenHeight = 540;
		public GUISkin MenuSkin;
		public Texture2D gameIconTexture;
		public Texture2D closeButtonTexture;
		public Texture2D nextpageButtonTexture;
		public Texture2D prevpageButtonTexture;
		
		/// <summary>
		/// 0 means no window is active. 7 and 8 are the purchased-items window while open and while
		/// closing. Every FireOn returns early unless this is 0, so only one window runs at a time,
		/// and only Update sets it back to 0.
		/// </summary>
		public int myState = 0;
		// 1:leaderboardFireOn
		// 2:leaderboardFireOff
		
		// 3:AllAchievementsFireOn
		// 4:AllAchievementsFireOff
		
		// 5:IAP_ItemsForPurchaseFireOn
		// 6:IAP_ItemsForPurchaseFireOff
		
		public bool showingLeaderboard = false;
		
		public string leaderboard_windowHeader = "Online Leaderboard";
		
		public Texture2D championTexture;
		
		/// <summary>
		/// Vertical offset of the window in reference pixels. 700 puts it below the 540-high screen
		/// and 0 shows it fully. OnGUI eases the value toward the target; Update treats a value
		/// under 2 as fully in (input accepted) and over 690 as fully out.
		/// </summary>
		public float leaderboard_posY_slideVal = 700;
		public float leaderboard_posY_slideValTarget = 700;
		
		public int leaderboard_entryHeight = 60;
		/// <summary>
		/// Overwritten on every draw as entry height times entry count, for example 60 * 10 = 600
		/// pixels of scrollable content.
		/// </summary>
		public int leaderboard_scrollWindowHeight = 2260;
		
		/// <summary>
		/// Parallel lists that ReadLeaderboardData appends to in JSON order. Row i of the window
		/// reads index i from each list.
		/// </summary>
		public List<string> leaderboardNames = new List<string>();
		public List<string> leaderboardScores = new List<string>();
		public List<string> leaderboardPositions = new List<string>();
		
		/// <summary>
		/// The singular suffix is used only when the score text is exactly "1". Any other text,
		/// "01" included, gets the plural suffix.
		/// </summary>
		public string leaderboard_suffix_singular = " branch";
		public string leaderboard_suffix = " branches";
		
		public bool showingAllAchievements = false;
		
		public string allAchievements_windowHeader = "All Achievements";
		
		public float allAchievements_posY_slideVal = 700;
		public float allAchievements_posY_slideValTarget = 700;
		
		public int allAchievements_entryHeight = 132;
		public int allAchievements_scrollWindowHeight = 2260;
		public int allAchievements_leftMargin = 42;
		
		/// <summary>
		/// Parallel lists filled by ReadAchievementData. The earned list keeps the raw JSON text of
		/// isCurrentUserOwner, which the window compares with "1" and "0".
		/// </summary>
		public List<string> myAchievementsId = new List<string>();
		public List<string> myAchievementsName = new List<string>();
		public List<string> myAchievementsEarned = new List<string>();
		public List<string> myAchievementsIconURL = new List<string>();
		public List<string> myAchievementsDescription = new List<string>();
		/// <summary>
		/// Holds one placeholder texture per icon URL, created by LoadAchievementIcons and filled
		/// in place as each download finishes.
		/// </summary>
		public List<Texture2D> myAchievementsIcon = new List<Texture2D>();

		public int allAchievements_iconSize = 88;
		
		public Texture2D myAchievementsIconMask;
		public Texture2D myAchievementsIconLoading;
		public Texture2D myAchievementsComplete;
		
		/// <summary>
		/// Only one download runs at a time. Each new request disposes the previous one first.
		/// </summary>
		private WWW www;
		
		public bool showingIAP_ItemsForPurchase = false;

		public string IAP_ItemsForPurchase_windowHeader = "Shop Items";
		
		public float IAP_ItemsForPurchase_posY_slideVal = 700;
		public float IAP_ItemsForPurchase_posY_slideValTarget = 700;
		
		public int IAP_ItemsForPurchase_entryHeight = 132;
		public int IAP_ItemsForPurchase_scrollWindowHeight = 2260;
		public int IAP_ItemsForPurchase_leftMargin = 42;
		public int IAP_ItemsForPurchase_costPos = 440;
		
		/// <summary>
		/// Parallel shop lists filled by IAP_ReadData. Costs are stored after dollarandcents has
		/// normalised them to two decimal places.
		/// </summary>
		public List<string> myIAP_ItemsId = new List<string>();
		public List<string> myIAP_ItemsName = new List<string>();
		public List<string> myIAP_ItemsDescription = new List<string>();
		public List<string> myIAP_ItemsURL = new List<string>();
		public List<string> myIAP_ItemsCost = new List<string>();
		public List<string> myIAP_ItemsCurrency = new List<string>();
		
		public bool showingIAP_ItemsPurchased = false;
		public string IAP_ItemsPurchased_windowHeader = "My Purchases";
		
		public float IAP_ItemsPurchased_posY_slideVal = 700;
		public float IAP_ItemsPurchased_posY_slideValTarget = 700;
		
		public int IAP_ItemsPurchased_entryHeight = 132;
		public int IAP_ItemsPurchased_scrollWindowHeight = 2260;
		public int IAP_ItemsPurchased_leftMargin = 42;
		public int IAP_ItemsPurchased_costPos = 440;
		
		/// <summary>
		/// Filled from the purchased-items response. Their ids are matched against myIAP_ItemsId to
		/// mark non-consumable shop items as bought.
		/// </summary>
		public List<string> myIAP_PreviouslyPurchasedItemsId = new List<string>();
		public List<string> myIAP_PreviouslyPurchasedItemsName = new List<string>();
		public List<string> myIAP_PreviouslyPurchasedItemsDescription = new List<string>();
		public List<string> myIAP_PreviouslyPurchasedItemsURL = new List<string>();
		public List<string> myIAP_PreviouslyPurchasedItemsCost = new List<string>();
		public List<string> myIAP_PreviouslyPurchasedItemsCurrency = new List<string>();
		
		/// <summary>
		/// Only element 0 of each result list is read. The id list holds the product id recorded by
		/// IAP_PurchaseItem_productId before the purchase result arrives.
		/// </summary>
		public List<string> IAP_PurchaseItemSuccess_Success = new List<string>();
		public List<string> IAP_PurchaseItemSuccess_Message = new List<string>();
		public List<string> IAP_PurchaseItemSuccess_Action = new List<string>();
		public List<string> IAP_PurchaseItemSuccess_Id = new List<string>();
		
		/// <summary>
		/// Indexed by shop row when drawn. An entry that Unity's bool conversion treats as false is
		/// skipped rather than drawn.
		/// </summary>
		public List<Texture2D> myIAP_ItemsIcon = new List<Texture2D>();
		public int myIAP_Items_iconSize = 88;
		/// <summary>
		/// Refreshed from the PlayerPrefs keys "IAP_IsConsumable" plus index and "IAP_IsPurchased"
		/// plus index. Their lengths come from assignment, not from the number of shop items, and
		/// the shop window indexes them by row.
		/// </summary>
		public bool[] IAP_IsConsumable;
		public bool[] IAP_IsPurchased;
		
		/// <summary>
		/// Static, and drawn at half size: 300 / 2 = 150 pixels square.
		/// </summary>
		public static int strikethrough_iconSize = 300;
		public Texture2D myIAP_ItemsIconMask;
		public Texture2D myIAP_ItemsIconLoading;
		public Texture2D myIAP_ItemsComplete;
		public Texture2D myIAP_isPurchasedStrikethrough;
		
		/// <summary>
		/// The Failed callbacks append the raw response here. Each list-clearing method empties it,
		/// so it holds only failures since the last clear.
		/// </summary>
		public List<string> myFailedMessages = new List<string>();
		
		public AudioClip[] sounds = {};
		
		/// <summary>
		/// These values hold the time scale, fixed step and audio volume from before a window
		/// opened. Update writes them back when the window has closed. Being static, they are
		/// shared by every instance.
		/// </summary>
		private static float _savedTimeScale = 1.0f;
		private static float _savedFixedDeltaTime = 0.02f;
		private static float _savedAudioVolume = 1.0f;

		/// <summary>
		/// This class keeps its own timing with realtimeSinceStartup because the windows set
		/// Time.timeScale to 0, and that would freeze the scaled Time.deltaTime while a window is
		/// open.
		/// </summary>
		private float _timeAtLastFrame;
		private float _timeAtCurrentFrame;
		private float deltaTime;
		/// <summary>
		/// Set when a window opens. After 8 real seconds with no entries, the windows switch from a
		/// connecting message to "Connection Failed..".
		/// </summary>
		private float _timeRequestBegan;
		
		/// <summary>
		/// A real-time deadline: after one stick step, another is accepted only 0.25 seconds later.
		/// </summary>
		public float nextJoystickInputTime;
		public int theSelectedIAP;

		/// <summary>
		/// One scroll position is shared by all four windows. Each FireOn resets it to the top.
		/// </summary>
		public Vector2 scrollPosition = Vector2.zero;

		/// <summary>
		/// Runs once: it finds the request sender and puts the leaderboard window off screen and
		/// scrolled to the top.
		/// </summary>
		public void Start () {
			// Find ServiceRequest instance
			ServiceRequester = GameObject.Find("GameStickServiceRequests"); 
			
			CreateDefaultLeaderboard();	
	
			leaderboard_posY_slideVal = 700;
			leaderboard_posY_slideValTarget = 700;
			scrollPosition.y = 0;
		}
		
		public void FixedUpdate () {
		}
        
		/// <summary>
		/// Measures unscaled seconds between Update calls. On the first call the previous time is
		/// 0, so the first delta equals the whole time since startup.
		/// </summary>
		public void UpdateDeltaTime()
		{
			this._timeAtCurrentFrame = Time.realtimeSinceStartup;
	        this.deltaTime = this._timeAtCurrentFrame - this._timeAtLastFrame;
	        this._timeAtLastFrame = this._timeAtCurrentFrame;
		}
		
		/// <summary>
		/// Runs the window state machine. Each odd state scrolls with the vertical axis and closes
		/// on Fire2 once the window is fully in. Each even state waits until the window has slid
		/// out, then restores time and audio.
		/// </summary>
		public void Update() {
			UpdateDeltaTime();
			
			// The director is looked up by name only during the first second after a level load,
			// and stops being looked up once found.
			if(Time.timeSinceLevelLoad < 1 && gameplayDirectorObj == null) {
				canCheckForGameplayDirector = true;
			} else {
				canCheckForGameplayDirector = false;
			}
			if(gameplayDirectorObj == null && canCheckForGameplayDirector) {
				gameplayDirectorObj = GameObject.Find("_gameplayDirector");
			}
			
			if(myState == 1) {		// onlineLeaderboard		
				var v = Input.GetAxis ("Vertical");
				// Lerp from y toward y - 800v with t = deltaTime gives y - 800 * v * dt. With the
				// stick fully up (v = 1) and dt = 0.016, y drops by about 12.8 pixels, so the view
				// scrolls toward the top at about 800 pixels per second.
				scrollPosition.y = Mathf.Lerp(scrollPosition.y, scrollPosition.y - v * 800, 1f*deltaTime);
				
				// The slide animation only approaches 0 and never reaches it exactly, so under 2
				// is the test for a window that has finished sliding in.
				if (leaderboard_posY_slideVal < 2) {
					if (Input.GetButtonDown ("Fire2")) {
						LeaderboardFireOff();
					}
				}
				
			} else if (myState == 2) {
				if(leaderboard_posY_slideVal > 690f) {
					// Restores the saved values only while the current time scale is no higher
					// than the saved one. Since FireOn set it to 0, this normally holds; if other
					// code raised it above the saved value, the state stays closing.
					if ( Time.timeScale <= _savedTimeScale ) {
						AudioListener.pause = false;
						AudioListener.volume = _savedAudioVolume;
						Time.timeScale = _savedTimeScale;
						Time.fixedDeltaTime = _savedFixedDeltaTime;
						// Back to idle, so any FireOn may open a window again.
						myState = 0;
					}
				}
			} else if (myState == 3) {		// onlineAllAchievements		
				// Same real-time scrolling as the leaderboard, applied to the shared scroll
				// position.
				var v = Input.GetAxis ("Vertical");
				scrollPosition.y = Mathf.Lerp(scrollPosition.y, scrollPosition.y - v * 800, 1f*deltaTime);
				if (allAchievements_posY_slideVal < 2) {
					if (Input.GetButtonDown ("Fire2")) {
						AllAchievementsFireOff();
					}
				}
				
			} else if (myState == 4) {
				// Same restore as state 2, gated on the achievements window having slid below 690.
				if(allAchievements_posY_slideVal > 690f) {
					if ( Time.timeScale <= _savedTimeScale ) {
						AudioListener.pause = false;
						AudioListener.volume = _savedAudioVolume;
						Time.timeScale = _savedTimeScale;
						Time.fixedDeltaTime = _savedFixedDeltaTime;
						myState = 0;
					}
				}
			} else if (myState == 5) {		// onlineIAP_ItemsForPurchase		
				var v = Input.GetAxis ("Vertical");
				scrollPosition.y = Mathf.Lerp(scrollPosition.y, scrollPosition.y - v * 800, 1f*deltaTime);
				
				if (IAP_ItemsForPurchase_posY_slideVal < 2) {
					if (Input.GetButtonDown ("Fire2")) {
						IAP_ItemsForPurchaseFireOff();
					}
				}
				
				// Moves the highlighted row with the stick and wraps it within the current number
				// of shop items.
				theSelectedIAP = PollStick(myIAP_ItemsName.Count, theSelectedIAP);
				
				if (IAP_ItemsForPurchase_posY_slideVal < 2) {
					if (Input.GetButtonDown ("Fire1")) {
						// Purchase is only possible once the window is fully in. The receiver gets
						// the row index, and it is optional.
						ServiceRequester.SendMessage("IAP_PurchaseItem",theSelectedIAP,SendMessageOptions.DontRequireReceiver);
					}
				}
		
			} else if (myState == 6) {
				// Same restore as state 2, gated on the shop window's slide value.
				if(IAP_ItemsForPurchase_posY_slideVal > 690f) {
					if ( Time.timeScale <= _savedTimeScale ) {
						AudioListener.pause = false;
						AudioListener.volume = _savedAudioVolume;
						Time.timeScale = _savedTimeScale;
						Time.fixedDeltaTime = _savedFixedDeltaTime;
						myState = 0;
					}
				}
			} else if (myState == 7) {		// onlineIAP_ItemsPurchased		
				// Same real-time scrolling, applied to the purchased-items window.
				var v = Input.GetAxis ("Vertical");
				scrollPosition.y = Mathf.Lerp(scrollPosition.y, scrollPosition.y - v * 800, 1f*deltaTime);
				if (IAP_ItemsPurchased_posY_slideVal < 2) {
					if (Input.GetButtonDown ("Fire2")) {
						IAP_PreviouslyPurchasedItemsFireOff();
					}
				}
				
			} else if (myState == 8) {
				// Same restore as state 2, gated on the purchased-items window having slid below
				// 690.
				if(IAP_ItemsPurchased_posY_slideVal > 690f) {
					if ( Time.timeScale <= _savedTimeScale ) {
						AudioListener.pause = false;
						AudioListener.volume = _savedAudioVolume;
						Time.timeScale = _savedTimeScale;
						Time.fixedDeltaTime = _savedFixedDeltaTime;
						myState = 0;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the selection moved by one when the vertical axis passes 0.9 in either
		/// direction, wrapped into 0..count-1. For example, with 3 items and row 0 selected,
		/// pushing up gives -1, then +3 = 2, and 2 % 3 = 2. Pushing down from 2 gives 3 % 3 = 0.
		/// With no items the selection comes back unchanged.
		/// </summary>
		private int PollStick(int theItemsCount, int theSelectedItem) {
			if(theItemsCount > 0) {
				// Stick input is ignored until the 0.25-second repeat delay set by an earlier step
				// has passed.
				if(nextJoystickInputTime < _timeAtLastFrame) {
					if(Input.GetAxis("Vertical") > 0.9) {
						theSelectedItem--;
					}
					if(Input.GetAxis("Vertical") < -0.9) {
						theSelectedItem++;
					}
					
					if(theSelectedItem < 0) {
						theSelectedItem += theItemsCount;
					}
					
					theSelectedItem = theSelectedItem%theItemsCount;

					if(Input.GetAxis("Vertical") > 0.9 || Input.GetAxis("Vertical") < -0.9) { 
						// The delay starts only when the stick was actually pushed past the
						// threshold, so a centred stick leaves the next push free.
						nextJoystickInputTime = _timeAtLastFrame + 0.25f;
					}
				}
			}
			return theSelectedItem;
		}

		/// <summary>
		/// Draws whichever window is opening, open or closing. The slide animation lives here, so
		/// it advances once per OnGUI call.
		/// </summary>
		void OnGUI () {
			// Scale so dynamic windows always scale proportionally to screen
			GUIUtility.ScaleAroundPivot(new Vector2(Screen.width/960f, Screen.height/540f), Vector2.zero);
			
			// The skin must supply the custom styles named in the windows, such as
			// LeaderboardEntryPosition, AchievementBox and IAPBox.
			GUI.skin = MenuSkin;
			
			if(myState == 1 || myState == 2) {
				// Eases toward the target at a rate of 4 * real delta. From 700 with dt = 0.016,
				// the first step gives 700 - 700 * 0.064 = 655.2.
				leaderboard_posY_slideVal = Mathf.Lerp(leaderboard_posY_slideVal, leaderboard_posY_slideValTarget, 4f*deltaTime);
				// A full 960x540 window pushed down by the slide value. The even states are drawn
				// too, so a closing window animates off screen.
				Rect windowRect = new Rect(0, 0 + leaderboard_posY_slideVal, 960, 540);
				// Each window uses its own id, 0 to 3, so IMGUI keeps them apart.
				windowRect = GUI.Window(0, windowRect, DoMyWindow, leaderboard_windowHeader);
			}
			
			if(myState == 3 || myState == 4) {
				allAchievements_posY_slideVal = Mathf.Lerp(allAchievements_posY_slideVal, allAchievements_posY_slideValTarget, 4f*deltaTime);
				Rect windowRect = new Rect(0, 0 + allAchievements_posY_slideVal, 960, 540);
				windowRect = GUI.Window(1, windowRect, AllAchievements_DoMyWindow, allAchievements_windowHeader);
			}
			
			if(myState == 5 || myState == 6) {
				IAP_ItemsForPurchase_posY_slideVal = Mathf.Lerp(IAP_ItemsForPurchase_posY_slideVal, IAP_ItemsForPurchase_posY_slideValTarget, 4f*deltaTime);
				Rect windowRect = new Rect(0, 0 + IAP_ItemsForPurchase_posY_slideVal, 960, 540);
				windowRect = GUI.Window(2, windowRect, IAP_ItemsForPurchase_DoMyWindow, IAP_ItemsForPurchase_windowHeader);
			}
			
			if(myState == 7 || myState == 8) {
				IAP_ItemsPurchased_posY_slideVal = Mathf.Lerp(IAP_ItemsPurchased_posY_slideVal, IAP_ItemsPurchased_posY_slideValTarget, 4f*deltaTime);
				Rect windowRect = new Rect(0, 0 + IAP_ItemsPurchased_posY_slideVal, 960, 540);
				windowRect = GUI.Window(3, windowRect, IAP_PreviouslyPurchasedItems_DoMyWindow, IAP_ItemsPurchased_windowHeader);
			}
		}
		
		/// <summary>
		/// Draws the leaderboard window contents. Coordinates inside it are relative to the window
		/// and in reference pixels.
		/// </summary>
		private void DoMyWindow(int windowID) {
			GUI.Label(new Rect(20, 3, 64, 64), gameIconTexture);
			// The close icon sits 20 pixels from the right edge and is vertically centred on y =
			// 35. It is only a picture: closing happens through Fire2 in Update.
			GUI.Label(new Rect(myScreenWidth-20-closeButtonTexture.width, 35 - closeButtonTexture.height/2, closeButtonTexture.width, closeButtonTexture.height), closeButtonTexture);
			
			// With no entries, the window shows a connecting message, which turns into "Connection
			// Failed.." once 8 real seconds have passed since the window opened.
			if(leaderboardNames.Count == 0) {
				if(_timeRequestBegan + 8 < _timeAtCurrentFrame) {
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connection Failed..","LeaderboardEntryPosition");
				} else {
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connecting to server..","LeaderboardEntryPosition");
				}
			}

			// A 920x500 group placed at x = 480 - 420 = 60 and y = 270 - 200 = 70.
			GUI.BeginGroup (new Rect (myScreenWidth/2 - 420, (myScreenHeight/2) - 200, 920, 500));
			
			leaderboard_scrollWindowHeight = leaderboard_entryHeight*leaderboardNames.Count;
			
			if(showingLeaderboard) {
				// A 900x470 viewport over content 800 wide and as tall as all the rows. The
				// returned position is stored back, so scrolling persists between frames.
				scrollPosition = GUI.BeginScrollView (new Rect(0,0,900,470), scrollPosition, new Rect(0, 0, 800, leaderboard_scrollWindowHeight));
				for (int i = 0; i < leaderboardNames.Count; i++) {
					GUI.Box (new Rect (0, 0 + i*leaderboard_entryHeight, 840, leaderboard_entryHeight),string.Empty);
					// Only the first row, which the response lists first, gets the champion image.
					if(i == 0) {
						GUI.Label(new Rect(700, 0 + i*leaderboard_entryHeight, leaderboard_entryHeight, leaderboard_entryHeight ), championTexture);
					}
					string theText;
					// The position text is padded to two characters: "3" becomes "03", while "12"
					// is left unchanged.
					theText = zeroPad(leaderboardPositions[i].ToString(),2);
					GUI.Label(new Rect(120, 0 + i*leaderboard_entryHeight, leaderboard_entryHeight, leaderboard_entryHeight ), theText,"LeaderboardEntryPosition");
					theText = leaderboardNames[i];
					GUI.Label(new Rect(220, 0 + i*leaderboard_entryHeight, 0, leaderboard_entryHeight ), theText,"LeaderboardEntryName");
					// The score is compared as raw JSON text to choose the suffix.
					if(leaderboardScores[i] == "1") {
						theText = leaderboardScores[i] + leaderboard_suffix_singular;
					} else {
						theText = leaderboardScores[i] + leaderboard_suffix;
					}
					GUI.Label(new Rect(500, 0 + i*leaderboard_entryHeight, 0, leaderboard_entryHeight ), theText,"LeaderboardEntryText");
				}
				GUI.EndScrollView();
			}
			GUI.EndGroup();
		}
		
		public void CreateDefaultLeaderboard() {
		}
		
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		////==================================== LEADERBOARD METHODS =============================================////
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		
		private void LeaderboardFireOn() {
			// Opens the leaderboard only from idle. Rows arrive later through
			// LeaderBoard_GetTop50Success.
			if(myState > 0) {
				return;
			}
			myState = 1;
			showingLeaderboard = true;
			// The current settings must be saved before they are zeroed, or Update would restore
			// the paused values.
			_savedTimeScale = Time.timeScale;
			_savedFixedDeltaTime = Time.fixedDeltaTime;
			_savedAudioVolume = AudioListener.volume;
			
			AudioListener.pause = true;
			AudioListener.volume = 0;
			// Gameplay stops because the time scale is 0. The fixed step is set to 0.02 while
			// paused, and the saved step is put back on close.
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02f;
			// A target of 0 makes OnGUI slide the window up into view.
			leaderboard_posY_slideValTarget = 0;
			scrollPosition.y = 0;
			// Starts the 8-second timer behind the connection-failed message.
			_timeRequestBegan = _timeAtCurrentFrame;
		}
		
		/// <summary>
		/// State 2 lets the window slide out before Update restores time. The lists are cleared at
		/// once, so during the slide-out the window shows only its status text.
		/// </summary>
		private void LeaderboardFireOff() {
			myState = 2;
			showingLeaderboard = false;
			leaderboard_posY_slideValTarget = 700;
			
			leaderboardNames.Clear();
			leaderboardScores.Clear();
			leaderboardPositions.Clear();
		}
		
		/// <summary>
		/// Walks the whole JSON tree and appends every value found under the keys userPlayTag,
		/// score and position, at any depth and in document order. It never clears the lists; the
		/// caller does that. For [{"userPlayTag":"Ann","score":5,"position":1}] it adds "Ann", "5"
		/// and "1". Names lose every double quote, while scores and positions keep their JSON text.
		/// </summary>
		private void ReadLeaderboardData(JSONObject obj) {
			
			switch(obj.type){
			case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = obj.keys[i];
					JSONObject j = obj.list[i];
					if (key == "userPlayTag")
					{
						Debug.Log(j);
						leaderboardNames.Add(removeQuotes(j.ToString()));
					}
					
					if (key == "score")
					{
						Debug.Log(j);
						leaderboardScores.Add(j.ToString());
					}					
					
					if (key == "position")
					{
						Debug.Log(j);
						leaderboardPositions.Add(j.ToString());
					}
					// Every child is visited, matched ones included. Scalar children fall through
					// the switch without effect.
					ReadLeaderboardData(j);
				}
			break;
			case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					ReadLeaderboardData(j);
				}
			break;
			}
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		////==================================== ACHIEVEMENT METHODS =============================================////
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		
		private void AllAchievements_DoMyWindow(int windowID) {
			// Draws the achievements window. Icons are layered in order: a larger backing image
			// for earned items, then the icon, then a mask over unearned ones, then a status
			// column. Each icon is centred at x = 88 + 42 = 130 and y = i * 132 + 66.
			GUI.Label(new Rect(20, 3, 64, 64), gameIconTexture);
			GUI.Label(new Rect(myScreenWidth-20-closeButtonTexture.width, 35 - closeButtonTexture.height/2, closeButtonTexture.width, closeButtonTexture.height), closeButtonTexture);
			
			if(myAchievementsName.Count == 0) {
				if(_timeRequestBegan + 8 < _timeAtCurrentFrame) {
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connection Failed..","LeaderboardEntryPosition");
				} else {
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connecting to server..","LeaderboardEntryPosition");
				}
			}
			
			GUI.BeginGroup (new Rect (myScreenWidth/2 - 420, (myScreenHeight/2) - 200, 920, 500));
			
			// 132 pixels per achievement. For example, 5 achievements make 660 pixels of
			// scrollable content.
			allAchievements_scrollWindowHeight = allAchievements_entryHeight*myAchievementsName.Count;
			
			if(showingAllAchievements) {
				scrollPosition = GUI.BeginScrollView (new Rect(0,0,900,470), scrollPosition, new Rect(0, 0, 800, allAchievements_scrollWindowHeight));
				for (int i = 0; i < myAchievementsName.Count; i++) {
					GUI.Box (new Rect (0, 0 + i*allAchievements_entryHeight, 840, allAchievements_entryHeight),string.Empty,"AchievementBox");
					string theText;
					// The trailing newline and the leading newline on the description put the two
					// labels, drawn in the same rectangle, on separate lines.
					theText = myAchievementsName[i].ToString()+'\n';
					GUI.Label(new Rect(0 + allAchievements_leftMargin, 0 + i*allAchievements_entryHeight, 840, allAchievements_entryHeight), theText, "AchievementHeader");
					theText = ('\n'+myAchievementsDescription[i].ToString());
					GUI.Label(new Rect(0 + allAchievements_leftMargin, 0 + i*allAchievements_entryHeight, 840, allAchievements_entryHeight), theText, "AchievementDescription");

				}

				// These loops run over the icon count but index the earned list with the same i,
				// so the earned list needs at least as many entries as there are icons.
				for (int i = 0; i < myAchievementsIcon.Count; i++) {
					if(myAchievementsEarned[i] == "1") {
						// Drawn at 1.25 times the icon size, 110 pixels, centred on the icon: x =
						// 130 - 55 = 75.
						GUI.Label(new Rect(allAchievements_iconSize + allAchievements_leftMargin-allAchievements_iconSize*1.25f/2, i*allAchievements_entryHeight + allAchievements_entryHeight/2 - allAchievements_iconSize*1.25f/2, allAchievements_iconSize*1.25f, allAchievements_iconSize*1.25f), myAchievementsIconLoading);
					}
				}
				
				for (int i = 0; i < myAchievementsIcon.Count; i++) {
					if (myAchievementsIcon[i]) {
						GUI.Label(new Rect(allAchievements_iconSize + allAchievements_leftMargin-allAchievements_iconSize/2, i*allAchievements_entryHeight + allAchievements_entryHeight/2 - allAchievements_iconSize/2, allAchievements_iconSize, allAchievements_iconSize), myAchievementsIcon[i]);
					}
				}
				
				for (int i = 0; i < myAchievementsIcon.Count; i++) {
					if(myAchievementsEarned[i] == "0") {
						// The mask is 2 pixels larger than the icon (90 pixels) and offset by 1,
						// so it covers the icon's edge.
						GUI.Label(new Rect(allAchievements_iconSize + allAchievements_leftMargin-allAchievements_iconSize/2-1, i*allAchievements_entryHeight + allAchievements_entryHeight/2 - allAchievements_iconSize/2-1, allAchievements_iconSize+2, allAchievements_iconSize+2), myAchievementsIconMask);
					}
				}
				
				for (int i = 0; i < myAchievementsIcon.Count; i++) {
					// The status column is centred at x = 88 + 550 = 638. The loading image is
					// always drawn, and the complete image is laid over it when the achievement is
					// earned.
					GUI.Label(new Rect(allAchievements_iconSize + 550-allAchievements_iconSize/2, i*allAchievements_entryHeight + allAchievements_entryHeight/2 - allAchievements_iconSize/2, allAchievements_iconSize, allAchievements_iconSize), myAchievementsIconLoading);
					if(myAchievementsEarned[i] == "1") {
						GUI.Label(new Rect(allAchievements_iconSize + 550-allAchievements_iconSize/2, i*allAchievements_entryHeight + allAchievements_entryHeight/2 - allAchievements_iconSize/2, allAchievements_iconSize, allAchievements_iconSize), myAchievementsComplete);
					}
				}
				
				GUI.EndScrollView();
			}
			GUI.EndGroup();
		}
		
		/// <summary>
		/// Opens the achievements window only from idle, with the same pause and save steps as the
		/// leaderboard.
		/// </summary>
		public void AllAchievementsFireOn() {
			if(myState > 0) {
				return;
			}
			
			myState = 3;
			showingAllAchievements = true;
			_savedTimeScale = Time.timeScale;
			_savedFixedDeltaTime = Time.fixedDeltaTime;
			_savedAudioVolume = AudioListener.volume;
			
			AudioListener.pause = true;
			AudioListener.volume = 0;
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02f;
			allAchievements_posY_slideValTarget = 0;
			scrollPosition.y = 0;
			_timeRequestBegan = _timeAtCurrentFrame;
		}
		
		/// <summary>
		/// State 4 lets the window slide out. Clearing the lists also drops the icon textures.
		/// </summary>
		private void AllAchievementsFireOff() {
			myState = 4;
			showingAllAchievements = false;
			allAchievements_posY_slideValTarget = 700;
			
			myAchievements_ClearLists();
		}
		

		/// <summary>
		/// Empties every achievement list and the shared failure list. Both the close path and a
		/// fresh response rely on this.
		/// </summary>
		private void myAchievements_ClearLists() {
			myAchievementsId.Clear();
			myAchievementsName.Clear();
			myAchievementsEarned.Clear();
			myAchievementsIcon.Clear();
			myAchievementsIconURL.Clear();
			myAchievementsDescription.Clear();
			
			myFailedMessages.Clear();
		}
		
		/// <summary>
		/// Same recursive walk as the leaderboard parser, collecting id, achievementName,
		/// isCurrentUserOwner, fileUrl and description. Text values are stored with all double
		/// quotes removed.
		/// </summary>
		private void ReadAchievementData(JSONObject obj) {
			switch(obj.type){
				case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = obj.keys[i];
					JSONObject j = obj.list[i];
					if(key == "id")
					{
						Debug.Log(j);
						myAchievementsId.Add(j.ToString());
					}
					
					if(key == "achievementName")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myAchievementsName.Add(removeQuotes(j.ToString()));
					}					
					
					if(key == "isCurrentUserOwner")
					{
						Debug.Log(j);
						myAchievementsEarned.Add(j.ToString());
					}
					
					if(key == "fileUrl")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myAchievementsIconURL.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "description")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myAchievementsDescription.Add(removeQuotes(j.ToString()));
					}
						
					ReadAchievementData(j);
				}
				break;
				case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					ReadAchievementData(j);
				}
				break;
			}
		}
		
		/// <summary>
		/// A coroutine that creates one placeholder texture per parsed URL, so the window can index
		/// them at once. It then downloads the icons one after another into those placeholders.
		/// </summary>
		public IEnumerator LoadAchievementIcons() {
			for(int i = 0; i < myAchievementsIconURL.Count; i++) {
				// Each 0x0 placeholder keeps its slot until a download replaces its contents.
				myAchievementsIcon.Add(new Texture2D(0,0,TextureFormat.DXT5,false));
			}
			
			for(int i = 0; i < myAchievementsIconURL.Count; i++) {
				// Disposes any earlier request before replacing the field.
				if (www != null) {
					www.Dispose ();
				}
				www = new WWW (myAchievementsIconURL[i]);
				// Resumes only when this download has finished.
				yield return www;
				if(!showingAllAchievements) {	// Need to break this loop if we close the window, because if Object has been destroyed, the WWW Im/Text will fail..
					break;
				}
				// Skips the copy if the placeholder was destroyed, since Unity treats a destroyed
				// texture as false.
				if (myAchievementsIcon[i]) {
		    		www.LoadImageIntoTexture (myAchievementsIcon [i]);
				}
			}
			// Releases the last request whether the loop ran to the end or stopped early.
			if (www != null) {
				www.Dispose ();
				www = null;
			}
		}
		
		
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		///////////////======================================= IAP METHODS =========================================///////
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		
		private void IAP_ItemsForPurchase_DoMyWindow(int windowID) {
			GUI.Label(new Rect(20, 3, 64, 64), gameIconTexture);
			GUI.Label(new Rect(myScreenWidth-20-closeButtonTexture.width, 35 - closeButtonTexture.height/2, closeButtonTexture.width, closeButtonTexture.height), closeButtonTexture);
			
			if(myIAP_ItemsName.Count == 0) {
				if(_timeRequestBegan + 8 < _timeAtCurrentFrame) {
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connection Failed..","LeaderboardEntryPosition");
				} else {
					// Unlike the other windows, this one says it is connecting to the store. It
					// still switches to "Connection Failed.." after 8 seconds.
					GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connecting to store..","LeaderboardEntryPosition");
				}
			}
			
			GUI.BeginGroup (new Rect (myScreenWidth/2 - 420, (myScreenHeight/2) - 200, 920, 500));
			
			// 132 pixels per shop item, all in one scroll view.
			IAP_ItemsForPurchase_scrollWindowHeight = IAP_ItemsForPurchase_entryHeight*myIAP_ItemsName.Count;
			
			if(showingIAP_ItemsForPurchase) {
				scrollPosition = GUI.BeginScrollView (new Rect(0,0,900,470), scrollPosition, new Rect(0, 0, 800, IAP_ItemsForPurchase_scrollWindowHeight));
				for (int i = 0; i < myIAP_ItemsName.Count; i++) {
					if(theSelectedIAP == i) {
						GUI.Box (new Rect (0, 0 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight),string.Empty,"IAPBoxSelected");
						GUI.Box (new Rect (0, 0 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight),string.Empty,"IAPBox");
						GUI.Box (new Rect (0, 0 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight),string.Empty,"IAPBox");
					} else {
						GUI.Box (new Rect (0, 0 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight),string.Empty,"IAPBox");
					}
					string theText;
					theText = myIAP_ItemsName[i].ToString()+'\n';
					GUI.Label(new Rect(0 + IAP_ItemsForPurchase_leftMargin, 0 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight), theText, "IAPBoxHeader");
					theText = ('\n'+myIAP_ItemsDescription[i].ToString());
					// The description sits 50 pixels below the name, on top of the newline prefix.
					GUI.Label(new Rect(0 + IAP_ItemsForPurchase_leftMargin, 0 + 50 + i*IAP_ItemsForPurchase_entryHeight, 840, IAP_ItemsForPurchase_entryHeight), theText, "IAPBoxDescription");
					theText = myIAP_ItemsCost[i].ToString() + " " + myIAP_ItemsCurrency[i].ToString();
					GUI.Label(new Rect(IAP_ItemsForPurchase_costPos, 0 + i*IAP_ItemsForPurchase_entryHeight, 300, IAP_ItemsForPurchase_entryHeight), theText, "IAPBoxPrice");
					
					// Both flag arrays are indexed by shop row, so they need at least as many
					// entries as there are shop items.
					if((IAP_IsConsumable[i] == false)) {
						if(IAP_IsPurchased[i] == true) {
							// The strikethrough is 150 pixels square, centred at x = 150 + 510 =
							// 660, so its left edge is at 585.
							GUI.Label(new Rect(strikethrough_iconSize/2 + 510-strikethrough_iconSize/4, i*IAP_ItemsForPurchase_entryHeight + IAP_ItemsForPurchase_entryHeight/2 - strikethrough_iconSize/4, strikethrough_iconSize/2, strikethrough_iconSize/2), myIAP_isPurchasedStrikethrough);
							// The complete mark is sized by the achievement icon size: 88 pixels,
							// centred at x = 88 + 700 = 788.
							GUI.Label(new Rect(allAchievements_iconSize + 700-allAchievements_iconSize/2, i*IAP_ItemsForPurchase_entryHeight + IAP_ItemsForPurchase_entryHeight/2 - allAchievements_iconSize/2, allAchievements_iconSize, allAchievements_iconSize), myAchievementsComplete);
						}
					}
					
					if (myIAP_ItemsIcon[i]) {
						// The icon is centred on x = 42, the achievements left margin, so with an
						// 88-pixel icon its left edge is at -2.
						GUI.Label(new Rect(allAchievements_leftMargin-myIAP_Items_iconSize/2, i*IAP_ItemsForPurchase_entryHeight + IAP_ItemsForPurchase_entryHeight/2 - myIAP_Items_iconSize/2, myIAP_Items_iconSize, myIAP_Items_iconSize), myIAP_ItemsIcon[i]);
					}
				}
				
				GUI.EndScrollView();
			}
			GUI.EndGroup();
		}
		
		/// <summary>
		/// Opens the shop only from idle. The consumable and purchased flags are reloaded from
		/// PlayerPrefs before the first draw.
		/// </summary>
		public void IAP_ItemsForPurchaseFireOn() {
			if(myState > 0) {
				return;
			}
			
			myState = 5;
			GetIsConsumableInfo();
			GetIsPurchasedInfo();
			
			showingIAP_ItemsForPurchase = true;
			
			_savedTimeScale = Time.timeScale;
			_savedFixedDeltaTime = Time.fixedDeltaTime;
			_savedAudioVolume = AudioListener.volume;
			
			AudioListener.pause = true;
			AudioListener.volume = 0;
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02f;
			IAP_ItemsForPurchase_posY_slideValTarget = 0;
			scrollPosition.y = 0;
			_timeRequestBegan = _timeAtCurrentFrame;
		}
		
		/// <summary>
		/// State 6 lets the window slide out. The shop lists are cleared, while the flag arrays and
		/// icons are kept.
		/// </summary>
		private void IAP_ItemsForPurchaseFireOff() {
			myState = 6;
			showingIAP_ItemsForPurchase = false;
			IAP_ItemsForPurchase_posY_slideValTarget = 700;
			
			myIAP_ClearLists();
		}
		
		/// <summary>
		/// Empties the shop text lists and the shared failure list. The icon list and flag arrays
		/// are left as they are.
		/// </summary>
		private void myIAP_ClearLists() {
			myIAP_ItemsId.Clear();
			myIAP_ItemsName.Clear();
			myIAP_ItemsDescription.Clear();
			myIAP_ItemsURL.Clear();
			myIAP_ItemsCost.Clear();
			myIAP_ItemsCurrency.Clear();
			
			myFailedMessages.Clear();
		}
		
		/// <summary>
		/// Same recursive walk, collecting id, name, description, url, cost and currency. Each cost
		/// is padded to two decimals.
		/// </summary>
		private void IAP_ReadData(JSONObject obj) {
			switch(obj.type){
			case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
					if(key == "id")
					{
						Debug.Log(j);
						myIAP_ItemsId.Add(j.ToString());
					}
					
					if(key == "name")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_ItemsName.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "description")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_ItemsDescription.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "url")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_ItemsURL.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "cost")
					{
						Debug.Log(j);
						myIAP_ItemsCost.Add(dollarandcents(j.ToString()));
					}
					
					if(key == "currency")
					{
						Debug.Log(j);
						myIAP_ItemsCurrency.Add(removeQuotes(j.ToString()));
					}
					
					IAP_ReadData(j);
				}
				break;
			case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					IAP_ReadData(j);
				}
				break;
			}
		}
		
		
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		/////////////////==============================  IAP PREVIOUSLY PURCHASED ITEMS METHODS  ==============================///////
		///////////////////////////////////////////////////////////////////////////////////////////////////////////////
		
		private void IAP_PreviouslyPurchasedItems_DoMyWindow(int windowID) {
			GUI.Label(new Rect(20, 3, 64, 64), gameIconTexture);
			GUI.Label(new Rect(myScreenWidth-20-closeButtonTexture.width, 35 - closeButtonTexture.height/2, closeButtonTexture.width, closeButtonTexture.height), closeButtonTexture);
			
			if(myIAP_PreviouslyPurchasedItemsName.Count == 0) {
				GUI.Label(new Rect(myScreenWidth/2, (myScreenHeight/2) - 100, 0, 0), "Connecting to store..","LeaderboardEntryPosition");
			}
			
			GUI.BeginGroup (new Rect (myScreenWidth/2 - 420, (myScreenHeight/2) - 200, 920, 500));
			
			IAP_ItemsPurchased_scrollWindowHeight = IAP_ItemsPurchased_entryHeight*myIAP_PreviouslyPurchasedItemsName.Count;
			
			if(showingIAP_ItemsPurchased) {
				scrollPosition = GUI.BeginScrollView (new Rect(0,0,900,470), scrollPosition, new Rect(0, 0, 800, IAP_ItemsPurchased_scrollWindowHeight));
				for (int i = 0; i < myIAP_PreviouslyPurchasedItemsName.Count; i++) {
					GUI.Box (new Rect (0, 0 + i*IAP_ItemsPurchased_entryHeight, 840, IAP_ItemsPurchased_entryHeight),string.Empty,"AchievementBox");
					string theText;
					theText = myIAP_PreviouslyPurchasedItemsName[i].ToString()+'\n';
					GUI.Label(new Rect(0 + IAP_ItemsPurchased_leftMargin, 0 + i*IAP_ItemsPurchased_entryHeight, 840, IAP_ItemsPurchased_entryHeight), theText, "AchievementHeader");
					theText = ('\n'+myIAP_PreviouslyPurchasedItemsDescription[i].ToString());
					GUI.Label(new Rect(0 + IAP_ItemsPurchased_leftMargin, 0 + i*IAP_ItemsPurchased_entryHeight, 840, IAP_ItemsPurchased_entryHeight), theText, "AchievementDescription");
					theText = myIAP_PreviouslyPurchasedItemsCost[i].ToString() + " " + myIAP_PreviouslyPurchasedItemsCurrency[i].ToString();
					// Price text uses the header style and the same 440-pixel column as the shop.
					GUI.Label(new Rect(IAP_ItemsPurchased_costPos, 0 + i*IAP_ItemsPurchased_entryHeight, 300, IAP_ItemsPurchased_entryHeight), theText, "AchievementHeader");
				}
				GUI.EndScrollView();
			}
			GUI.EndGroup();
		}
		
		/// <summary>
		/// Opens the purchased-items window only from idle. Unlike the shop, it does not reload the
		/// purchase flags.
		/// </summary>
		public void IAP_PreviouslyPurchasedItemsFireOn() {
			if(myState > 0) {
				return;
			}
			
			myState = 7;
			showingIAP_ItemsPurchased = true;
			_savedTimeScale = Time.timeScale;
			_savedFixedDeltaTime = Time.fixedDeltaTime;
			_savedAudioVolume = AudioListener.volume;
			AudioListener.pause = true;
			AudioListener.volume = 0;
			Time.timeScale = 0;
			Time.fixedDeltaTime = 0.02f;
			IAP_ItemsPurchased_posY_slideValTarget = 0;
			scrollPosition.y = 0;
			_timeRequestBegan = _timeAtCurrentFrame;
		}
		
		/// <summary>
		/// State 8 lets the window slide out while the lists are emptied.
		/// </summary>
		private void IAP_PreviouslyPurchasedItemsFireOff() {
			myState = 8;
			showingIAP_ItemsPurchased = false;
			IAP_ItemsPurchased_posY_slideValTarget = 700;
			myIAP_PreviouslyPurchasedItems_ClearLists();
		}
		
		/// <summary>
		/// Empties the purchased-item lists and the shared failure list.
		/// </summary>
		private void myIAP_PreviouslyPurchasedItems_ClearLists() {
			myIAP_PreviouslyPurchasedItemsId.Clear();
			myIAP_PreviouslyPurchasedItemsName.Clear();
			myIAP_PreviouslyPurchasedItemsDescription.Clear();
			myIAP_PreviouslyPurchasedItemsURL.Clear();
			myIAP_PreviouslyPurchasedItemsCost.Clear();
			myIAP_PreviouslyPurchasedItemsCurrency.Clear();
			
			myFailedMessages.Clear();
		}
		
		/// <summary>
		/// Same recursive walk and keys as IAP_ReadData, writing into the purchased-item lists.
		/// </summary>
		private void IAP_PreviouslyPurchasedItems_ReadData(JSONObject obj) {
			switch(obj.type){
				case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
					if(key == "id")
					{
						Debug.Log(j);
						myIAP_PreviouslyPurchasedItemsId.Add(j.ToString());
					}
					
					if(key == "name")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_PreviouslyPurchasedItemsName.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "description")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_PreviouslyPurchasedItemsDescription.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "url")
					{
						Debug.Log(removeQuotes(j.ToString()));
						myIAP_PreviouslyPurchasedItemsURL.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "cost")
					{
						Debug.Log(j);
						myIAP_PreviouslyPurchasedItemsCost.Add(dollarandcents(j.ToString()));
					}
					
					if(key == "currency")
					{
						Debug.Log(j);
						myIAP_PreviouslyPurchasedItemsCurrency.Add(removeQuotes(j.ToString()));
					}
					
					IAP_PreviouslyPurchasedItems_ReadData(j);
				}
				break;
				case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					IAP_PreviouslyPurchasedItems_ReadData(j);
				}
				break;
			}
		}

		/// <summary>
		/// The id list is left alone, so the product id recorded before the purchase survives the
		/// reset.
		/// </summary>
		private void IAP_PurchaseItemSuccess_ClearLists() {
			IAP_PurchaseItemSuccess_Success.Clear();
			IAP_PurchaseItemSuccess_Message.Clear();
			IAP_PurchaseItemSuccess_Action.Clear();			
			
			myFailedMessages.Clear();
		}
		
		/// <summary>
		/// Keeps only the most recent product id; InAppPurchase_PurchaseItemSuccess reads it as
		/// element 0.
		/// </summary>
		public void IAP_PurchaseItem_productId(string theId) {
			IAP_PurchaseItemSuccess_Id.Clear();
			IAP_PurchaseItemSuccess_Id.Add(theId);
			Debug.Log("the IAP productId wanted for purchase: " + theId);
		}
		
		/// <summary>
		/// PlayerPrefs.GetInt returns 0 for a missing key, so an index that was never stored reads
		/// as not consumable.
		/// </summary>
		private void GetIsConsumableInfo() {
			for(int i=0; i<IAP_IsConsumable.Length; i++) {
				if(PlayerPrefs.GetInt("IAP_IsConsumable" + i.ToString()) == 1) {
					IAP_IsConsumable[i] = true;
				} else {
					IAP_IsConsumable[i] = false;
				}
			}
		}
		
		/// <summary>
		/// A missing key reads as 0, so the item counts as not purchased. Only pp_PurchasedIAP
		/// writes these keys in this class.
		/// </summary>
		private void GetIsPurchasedInfo() {
			for(int i=0; i<IAP_IsPurchased.Length; i++) {
				if(PlayerPrefs.GetInt("IAP_IsPurchased" + i.ToString()) == 1) {
					IAP_IsPurchased[i] = true;
				} else {
					IAP_IsPurchased[i] = false;
				}
			}
		}
		
		/// <summary>
		/// Collects success, message and action at any depth. The success value keeps its raw JSON
		/// text, so a JSON boolean true is stored as "true".
		/// </summary>
		private void IAP_PurchaseItemSuccess_ReadData(JSONObject obj) {
			switch(obj.type){
				case JSONObject.Type.OBJECT:
				for(int i = 0; i < obj.list.Count; i++){
					string key = (string)obj.keys[i];
					JSONObject j = (JSONObject)obj.list[i];
					if(key == "success")
					{
						Debug.Log("the IAP purchase success was: " + j.ToString());
						IAP_PurchaseItemSuccess_Success.Add(j.ToString());
					}
					
					if(key == "message")
					{
						Debug.Log("the IAP purchase message was: " + removeQuotes(j.ToString()));
						IAP_PurchaseItemSuccess_Message.Add(removeQuotes(j.ToString()));
					}
					
					if(key == "action")
					{
						Debug.Log("the IAP purchase action was: " + removeQuotes(j.ToString()));
						IAP_PurchaseItemSuccess_Action.Add(removeQuotes(j.ToString()));
					}
					
					IAP_PurchaseItemSuccess_ReadData(j);
				}
				break;
				case JSONObject.Type.ARRAY:
				foreach(JSONObject j in obj.list){
					IAP_PurchaseItemSuccess_ReadData(j);
				}
				break;
			}
		}
		
		/// <summary>
		/// Left-pads with zeros to at least count characters: ("7", 2) gives "07", and ("123", 2)
		/// stays "123".
		/// </summary>
		private string zeroPad(string num, int count) {
		    string result = num;
		    while(result.Length < count) {
		        result = "0" + result;
			}
		    return result;
		}
		
		/// <summary>
		/// Right-pads with spaces to at least count characters. Longer strings are returned
		/// unchanged.
		/// </summary>
		private string spacePad(string myString, int count) {
		    string result = myString;
		    while(result.Length < count) {
		        result += " ";
			}
		    return result;
		}
		
		/// <summary>
		/// Removes every double quote, inner ones included, so the JSON text "\"Gem\"" becomes Gem.
		/// </summary>
		private string removeQuotes(string myString) {
			string result = myString.Replace("\"", string.Empty);
			return result;
		}
		
		/// <summary>
		/// Formats a cost with at least two decimals. "5" becomes "5.00", "4.5" becomes "4.50" and
		/// "4.99" stays as it is. Only the parts before and after the first dot are kept.
		/// </summary>
		private string dollarandcents(string myString) {
			string theString = myString;
			if(myString.Contains(".")) {
				string[] strValue = myString.Split(new char[]{'.'});
				if(strValue[1].Length == 1) {
					theString = strValue[0] + "." +  strValue[1] + "0";
				} else {
					theString = strValue[0] + "." +  strValue[1];
				}
			} else {
				theString = myString + ".00";
			}
			return theString;
		}

		///////////////////////////////////////////////////////////////////////////////////////////////////
		////================================ OVERRIDE CALLBACKS ===========================================////
		///////////////////////////////////////////////////////////////////////////////////////////////////
		
		public override void OnTestJNI(string response)
		{
			Debug.Log("TestJNI Success! " + response);
		}
		
		public override void OnConnectSuccess(string response)
		{
			Debug.Log("OnConnectSuccess");
			Debug.Log(response);
		}
		
		////============================ LEADERBOARD METHODS OVERRIDE =====================================////
		
		public override void LeaderBoard_GetTop50Success(string response)
		{
			// Subscribers are notified first. The local lists are then rebuilt from scratch, so a
			// repeated response does not duplicate rows.
			PlayJamServices.events.__OnLeaderBoardGetTop50Success(new LeaderboardData(response));
			
			leaderboardNames.Clear();
			leaderboardScores.Clear();
			leaderboardPositions.Clear();
			
			var jsonData = new JSONObject(response);
			
			ReadLeaderboardData(jsonData);
		}
		
		public void LeaderBoard_GetTop50Failed(string response)
		{
			// Records the failure. The window notices it only through the 8-second timeout.
			myFailedMessages.Add(response);
		}
		
		public override void LeaderBoard_GetRangeSuccess(string response)
		{
			PlayJamServices.events.__OnLeaderBoardGetRangeSuccess(new LeaderboardData(response));
		}
		
		public override void LeaderBoard_GetNearestSuccess(string response)
		{
			PlayJamServices.events.__OnLeaderBoardGetNearestSuccess(new LeaderboardData(response));
		}
		
		public override void LeaderBoard_SaveScoreSuccess(string response)
		{
			PlayJamServices.events.__OnLeaderBoardSaveScoreSuccess(response);
		    Debug.Log(response);
		}
		
		////============================ ACHIEVEMENT METHODS OVERRIDE =====================================////
		
		public override void Achievement_GetAllAchievementsSuccess(string response)
		{
			// The lists must be parsed before the coroutine starts, because it creates
			// placeholders from the number of URLs present at that moment.
			PlayJamServices.events.__OnAchievementGetAllAchievementsSuccess(new Achievements(response));
			myAchievements_ClearLists();
			
			var jsonData = new JSONObject(response);
			
			ReadAchievementData(jsonData);
			StartCoroutine (LoadAchievementIcons ());
		}
		
		public void Achievement_GetAllAchievementsFailed(string response)
		{
			myFailedMessages.Add(response);
		}
		
		public override void Achievement_SetAchievementCompleteSuccess(string response)
		{
			PlayJamServices.events.__OnAchievementSetAchievementCompleteSuccess(response);
			Debug.Log(response);
		}

		////============================ INAPP METHODS OVERRIDE =====================================////
		
		public override void InAppPurchase_GetPurchasedItemsSuccess(string response)
		{
			// After parsing, every shop item whose id appears among the purchases and that is not
			// consumable is saved as purchased. This needs the shop list to be loaded already;
			// with no shop items the loop does nothing.
			PlayJamServices.events.__OnInAppPurchaseGetPurchasedItemsSuccess(new AppItems(response));
			myIAP_PreviouslyPurchasedItems_ClearLists();
			
			string theString = response;
			var jsonData = new JSONObject(theString);
			
			IAP_PreviouslyPurchasedItems_ReadData(jsonData);
			
			GetIsConsumableInfo();
			for(int i = 0; i < myIAP_ItemsId.Count; i++) {
				if(myIAP_PreviouslyPurchasedItemsId.Contains(myIAP_ItemsId[i]) && (IAP_IsConsumable[i] == false)) {
					pp_PurchasedIAP(myIAP_ItemsId[i]);
					// Reloads the flags after each save so the shop window shows the strikethrough
					// at once.
					GetIsPurchasedInfo();
				}
			}
		}
		
		public override void InAppPurchase_GetItemsForPurchaseSuccess(string response)
		{
			PlayJamServices.events.__OnInAppPurchaseGetItemsForPurchaseSuccess(new AppItems(response));
			myIAP_ClearLists();
			
			string theString = response;
			var jsonData = new JSONObject(theString);
			
			IAP_ReadData(jsonData);
		}
		
		public void InAppPurchase_GetPurchasedItemsFailed(string response)
		{
			myFailedMessages.Add(response);
		}
		
		public void InAppPurchase_GetItemsForPurchaseFailed(string response)
		{
			myFailedMessages.Add(response);
		}
		
		public override void InAppPurchase_PurchaseItemSuccess(string response)
		{
			// Subscribers are notified before local parsing. The code then reads element 0 of the
			// success, action and id lists, so the response must contain those keys and a product
			// id must have been recorded first.
			PlayJamServices.events.__OnInAppPurchasePurchaseItemSuccess(new AppItems(response).GetPurchaseResult());
			Debug.Log(response);
			
			IAP_PurchaseItemSuccess_ClearLists();
			string theString = response;
			var jsonData = new JSONObject(theString);
			IAP_PurchaseItemSuccess_ReadData(jsonData);
			if(IAP_PurchaseItemSuccess_Success[0] == "true") {
				if(IAP_PurchaseItemSuccess_Action[0] == "CLOSEPAYMENT") {
					if(gameplayDirectorObj) {
						// The director is told only when it was found. Sending with
						// DontRequireReceiver means it need not handle the message.
						gameplayDirectorObj.SendMessage("PlayerHasPurchasedIAP",IAP_PurchaseItemSuccess_Id[0],SendMessageOptions.DontRequireReceiver);
					}
					pp_PurchasedIAP(IAP_PurchaseItemSuccess_Id[0]);
					GetIsPurchasedInfo();
					// Results other than CLOSEPAYMENT or CANCELPAYMENT on a successful response
					// are only ignored.
					Debug.Log("IAP item " + IAP_PurchaseItemSuccess_Id[0] + " purchased ok!");
				} else if(IAP_PurchaseItemSuccess_Action[0] == "CANCELPAYMENT") {
					Debug.Log("IAP item " + IAP_PurchaseItemSuccess_Id[0] + " purchase cancelled! :( ");
				}
			} else {
				Debug.Log("IAP item " + IAP_PurchaseItemSuccess_Id[0] + " purchase unsuccessful! :( ");
			}
		}
		
		public override void InAppPurchase_GetPurchasedItemURLSuccess(string response)
		{
			PlayJamServices.events.__OnInAppPurchaseGetPurchasedItemURLSuccess(new AppItems(response));
			Debug.Log(response);
		}
		
		/// <summary>
		/// Saves a purchase under two PlayerPrefs keys: one by product id and one by shop row
		/// index. An id missing from the shop list falls back to the currently selected row, so
		/// with row 2 selected it writes "IAP_IsPurchased2".
		/// </summary>
		public void pp_PurchasedIAP(string theId) {
			Debug.Log("saving IAP_Id_" + theId + "to the playerprefs");
			PlayerPrefs.SetInt("IAP_Id_" + theId,1);
			int theIndex = myIAP_ItemsId.IndexOf(theId);
			if(theIndex < 0) {
				theIndex = theSelectedIAP;
			}
			PlayerPrefs.SetInt("IAP_IsPurchased" + theIndex.ToString(),1);
		}
		
		
		////============================ ANALYTICS METHODS OVERRIDE =====================================////
		
		public override void Analytics_GameEventSuccess(string response)
		{
			// Forwarded unchanged; nothing local is updated.
			PlayJamServices.events.__OnAnalyticsGameEventSuccess(response);
		}
		
		////============================ GAME STATE METHODS OVERRIDE =====================================////
		
		public override void Game_SaveStateSuccess(string response)
		{
			PlayJamServices.events.__OnGameSaveStateSuccess(response);
		}
		
		public override void Game_LoadStateSuccess(string response)
		{
			PlayJamServices.events.__OnGameLoadStateSuccess(new GameSaveData(response));
		}
		
		////============================ DATABASE METHODS OVERRIDE =====================================////
		
		public override void OnDatabaseFailed(string response)
		{
			PlayJamServices.events.__OnDatabaseFailed(response);
		}
		
		public override void OnDatabaseSuccess(string response)
		{
			Debug.Log(response);
		}
		
		////============================ DOWNLOAD METHODS OVERRIDE =====================================////
		
		public void OnDownloadPackageSuccess(string response)
		{
			// Package and resource downloads both go through the shared success path.
			OnDownloadSuccess(response);
		}
		
		public void OnDownloadResourceSuccess(string response)
		{
			// Shares the same success path as package downloads.
			OnDownloadSuccess(response);
		}
		
		public override void OnDownloadSuccess(string response)
		{
			// Passes null as the first argument and the raw response as the second.
			PlayJamServices.events.__OnDownloadSuccess(null, response);
		}
		
		public override void OnDownloadFailed(string response)
		{
			// Same null first argument as the success path.
			PlayJamServices.events.__OnDownloadFailed(null, response);
		}
		
		public override void OnDownloadProgress(string response)
		{
			// Expects comma-separated text and parses the second field as an integer. For example,
			// "pkg,42" reports 42; int.Parse throws if that field is missing or not a number.
			string[] parts = response.Split(new char[] {','});
			
			PlayJamServices.events.__OnDownloadProgress(null, int.Parse(parts[1]));
		}
	}

}
