using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// Local top list: entries is always kept at maxEntryCount items, sorted by score from highest
/// down. A score of 0 marks an empty slot.
/// </summary>
[System.Serializable]
public class LocalHighscoresManager : MonoBehaviour {
	public Transform onlineHighscoresManager;
	public string playerUniqueId =  string.Empty;
	public bool ResetPlayerPrefs;
	public bool wipeUniqueId;
	[System.NonSerialized]
	public static bool STATICwipeUniqueId;
	public Transform[] highscoreObject;
	public string[] entryName;
	public int[] entryScore;
	public int maxEntries = 11;
	public int digitCount = 10;
	public int count;
	public Transform buttOK;
	public int state;
	public Transform buttLOCAL;
	public Transform buttONLINE;
	public Transform tableLocal;
	public Transform tableOnline;
	public string blinkingName;
	private ArrayList entries = new ArrayList ();
	public int maxEntryCount = 11;
	public int maxNameLength = 10;
	[System.NonSerialized]
	public static string STATICplayerUniqueId =  string.Empty;
	public string text = string.Empty;
	public int endScore;
	public int highestHighScoreSent;
	[System.NonSerialized]
	public static int STATIChighestHighScoreSent;
	[System.NonSerialized]
	public static bool reReadScores = true;
	[System.NonSerialized]
	public static string STATIChighestHighScoreSentString = "000000";
	/// <summary>
	/// Order matters here. The static wipe flag is copied before any delete, the id check runs
	/// after the deletes so a wiped id gets a new one, and entries are loaded before the table is
	/// drawn.
	/// </summary>
	public virtual void  Awake (){
		//call static versions of Scriptvariables for global use
		STATICwipeUniqueId = wipeUniqueId;
		// get final score
		endScore = ScoreManager.STATICpointsTotal;
		// On first launch storage is wiped and the defaults are written. PlayerPrefsDeleteAll sets
		// "FirstRun", so later launches skip this.
		if (!PlayerPrefs.HasKey ("FirstRun")) {
			PlayerPrefsDeleteAll ();
			PlayerPrefsCreateDefault ();
		}
		//Do reset
		if (ResetPlayerPrefs) {
			// Inspector reset request, cleared once it has been applied.
			PlayerPrefsDeleteAll ();
			PlayerPrefsCreateDefault ();
			ResetPlayerPrefs = false;
		}
		// Check if uniqueId is found or is empty and if empty create new one
		if (!PlayerPrefs.HasKey ("playerUniqueId") || PlayerPrefs.GetString ("playerUniqueId") == string.Empty) {
			// GetString returns an empty string for a missing key, so both cases get a fresh GUID
			// here.
			playerUniqueId = System.Guid.NewGuid ().ToString ();
			PlayerPrefs.SetString ("playerUniqueId", playerUniqueId);
		}
		//Read the scores if new or refreshed
		reReadScores = true;
		if (!PlayerPrefs.HasKey ("HighScore")) {
			// Check if first time played and create scoreboard
			PlayerPrefsCreateDefault ();
		} else {
			if (reReadScores) {
				PlayerPrefsReadAll ();
				reReadScores = false;
			}
		}
		LoadEntries ();
		SetupHighscoreTableText ();
	}

	public virtual void  Start (){
		state = 0;
		//shows local high score table
		tableLocal.gameObject.SendMessage ("ShowHide", SendMessageOptions.DontRequireReceiver);
		//hides online high score table
		tableOnline.gameObject.SendMessage ("Hide", SendMessageOptions.DontRequireReceiver);
		// Started by name so it can also be stopped by name. endScore was read in Awake.
		StartCoroutine ("EnterHighScore", endScore);
	}

	public virtual void  SwitchScoreBoards (){
		// if state 0
		// state 1: local off, turn on local / online off, turn on online
		// state 2: local off, turn on local / online off, turn on online
		if (state == 0) {
			state++;
		}		
		if (state == 1) {
			buttONLINE.gameObject.SendMessage ("FireOff", SendMessageOptions.DontRequireReceiver);
			buttLOCAL.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
			tableLocal.gameObject.SendMessage ("ShowHide", SendMessageOptions.DontRequireReceiver);
			tableOnline.gameObject.SendMessage ("ShowHide", SendMessageOptions.DontRequireReceiver);
			state++;
		} else {
			if (state == 2) {
				state++;
			}
			if (state == 3) {
				buttONLINE.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
				buttLOCAL.gameObject.SendMessage ("FireOff", SendMessageOptions.DontRequireReceiver);
				tableLocal.gameObject.SendMessage ("ShowHide", SendMessageOptions.DontRequireReceiver);
				tableOnline.gameObject.SendMessage ("ShowHide", SendMessageOptions.DontRequireReceiver);
				state++;
			}
			if (state == 4) {
				state = 0;
			}
		}
	}

	public virtual void  Update (){
		// PlayerPrefsDeleteAll and PlayerPrefsStageEndSave set this flag, so storage is reloaded
		// on the next frame.
		if (reReadScores) {
			PlayerPrefsReadAll ();
			reReadScores = false;
		}
		// put variables to static for global use
		STATICplayerUniqueId = playerUniqueId;
		STATIChighestHighScoreSent = highestHighScoreSent;
		STATICwipeUniqueId = wipeUniqueId;
		// For example, 4500 becomes "004500".
		STATIChighestHighScoreSentString = zeroPad (STATIChighestHighScoreSent, 6);
	}

	public virtual void  checkForNewOnlineHighScore ( int scoreToCheck  ){
		//Check if score is higher than the highest one sent online
		int oldHighestHighScoreSent = PlayerPrefs.GetInt ("HighestHighScoreSent");
		
		// The check is strictly greater, so an equal score is not sent again. A missing key reads
		// as 0, and the new value is stored before sending.
		if (scoreToCheck > oldHighestHighScoreSent) {
			PlayerPrefs.SetInt ("HighestHighScoreSent", scoreToCheck);
			onlineHighscoresManager.SendMessage ("SendHighscore");
		}
	}

	//Wait for name input from user and save new highscores from local table to internal playerPrefs file
	public virtual IEnumerator  EnterHighScore ( int score  ){
		SetupHighscoreTableText ();
		// -1 means the score did not make the list. The buttons fire and no name is asked for.
		int entryIndex = InsertEntry (score);
		if (entryIndex == -1) {
			buttOK.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
			buttONLINE.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
			yield break;
		}
		
		// Starts from the last name used, so the player can just press Return.
		string inputName = PlayerPrefs.GetString ("LastHighscoreName");
		while ( true ) {
			foreach (char c in Input.inputString){
				if (c == "\b" [0]) {
					//Backspace
					if (inputName.Length != 0) {
						inputName = inputName.Substring (0, inputName.Length - 1);
					}
				} else {
					// Return with an empty name is ignored, and the loop keeps waiting.
					if (c == "\n" [0] || c == "\r" [0]) {
						//Return (done)
						if (inputName.Length != 0) {
							// Overwrites the blinking name with the plain one before saving, so no
							// "_" is ever stored.
							ChangeName (entryIndex, inputName);
							
							SaveEntries ();
							PlayerPrefs.SetString ("LastHighscoreName", inputName);
							checkForNewOnlineHighScore (endScore);
							
							//set table view to local
							buttOK.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);
							// online score button off and local on
							buttONLINE.gameObject.SendMessage ("Fire", SendMessageOptions.DontRequireReceiver);			
							yield break;
						}
					} else {
						//Process actual characters
						if (c < "a" [0] || c > "z" [0]) {
							if (c < "A" [0] || c > "Z" [0]) {
								if (c < "0" [0] || c > "9" [0]) {
									continue;
								}
							}
						}
						inputName = inputName + c;
					}
				}
			
			}
			// The cap is applied once per frame, after all typed characters. With a limit of 10,
			// twelve letters become the first ten.
			if (inputName.Length > maxNameLength) {
				inputName = inputName.Substring (0, maxNameLength);
			}
			blinkingName = inputName;
			// The cursor "_" shows during the second half of every second.
			float time = Mathf.Repeat (Time.time, 1.0f);
			if (time > 0.5f) {
				blinkingName += "_";
			} else {
				blinkingName = inputName;
			}
			ChangeName (entryIndex, blinkingName);
			// Waits one frame per pass. The coroutine ends only on Return with a non-empty name.
			yield return null;
		}
	}

	//Add entry in at position according to score 
	public virtual int  InsertEntry ( int score  ){
		Entry entry = new Entry ();
		entry.score = score;
		for(int i = 0; i < entries.Count; i++){
			Entry localEntry = (Entry)entries[i];
			// The new entry goes before the first lower score or empty slot, so a tie lands below
			// existing equal scores. For example, 4200 into 5000, 4500, 4000 lands at index 2.
			if (entry.score > localEntry.score || localEntry.score == 0) {
				entries.Insert (i, entry);
				break;
			}
		}
		// An insert grows the list by one, and the last entry drops off. If no slot qualified,
		// nothing was inserted and IndexOf returns -1.
		if (entries.Count > maxEntryCount) {
			entries.RemoveRange (entries.Count - 1, 1);
		}
		SetupHighscoreTableText ();
		return (entries.IndexOf (entry));
	}

	//Replace name
	public virtual void  ChangeName ( int index, string name  ){
		// index must be within entries.
		Entry entry = (Entry)entries[index];
		entry.name = name;
		SetupHighscoreTableText ();
	}

	//Load local entries
	public virtual void  LoadEntries (){
		// Stored keys are 1-based, from "HighScore Score 1" to "HighScore Score 11".
		entries.Clear ();
		//clear text for recreation
		(highscoreObject[0].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[1].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[2].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		for (int i = 0; i < (maxEntryCount); i++) {
			Entry entry = new Entry ();
			entry.name = PlayerPrefs.GetString ("HighScore Name " + (i + 1));
			entry.score = PlayerPrefs.GetInt ("HighScore Score " + (i + 1));
			//we need to add the entires so that the entry exists for the insert entry functions.
			//only add if the score is not 0
			if (entry.score != 0) {
				entries.Add (entry);
			}
		}
		while (entries.Count < (maxEntryCount)) {
			//positions that didn't exist
			Entry entry = new Entry ();
			entry.name = "Empty";
			entry.score = 0;
			entries.Add (entry);
		}
			//last entry but over the max, remove it, just used for sort
		if (entries.Count > (maxEntryCount)) {
			entries.RemoveRange (entries.Count - 1, 1);
		}
	}

	//Save local entries
	public virtual void  SaveEntries (){
		// "Empty" slots are saved with score 0 and are skipped again on the next load.
		for (int i = 0; i < entries.Count; i++) {
			Entry entry = (Entry)entries[i];
			PlayerPrefs.SetString ("HighScore Name " + (i + 1), entry.name);
			PlayerPrefs.SetInt ("HighScore Score " + (i + 1), entry.score);
		}
	}

	//(Re)Draw highscore table
	public virtual void  SetupHighscoreTableText (){
		// zero out text fields
		(highscoreObject[0].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[1].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		(highscoreObject[2].GetComponent(typeof (TextMesh))as TextMesh).text = string.Empty;
		// Rank is 1-based. highscoreObject needs three TextMesh columns: rank, name and score.
		count = 1;
		foreach (Entry entry in entries) {
			(highscoreObject[0].GetComponent(typeof( TextMesh))as TextMesh).text += count + "\n";
			(highscoreObject[1].GetComponent(typeof( TextMesh))as TextMesh).text += entry.name + "\n";
			(highscoreObject[2].GetComponent(typeof( TextMesh))as TextMesh).text += entry.score + "\n";
			count++;
		}
	}
	public virtual void  PlayerPrefsReadAll (){
		PlayerPrefsRead ();
		PlayerPrefsStaticRead ();
	}
	/// <summary>
	/// Static so it can run without an instance. Keeps the player id unless the wipe flag is set,
	/// and sets "FirstRun" so Awake does not wipe again.
	/// </summary>
	static public void  PlayerPrefsDeleteAll (){
		//Get the saved uniqueId
		string oldUniqueId = PlayerPrefs.GetString ("playerUniqueId");
		//Delete all
		PlayerPrefs.DeleteAll ();
		//Put back the UniqueId to retain same player
		if (!STATICwipeUniqueId) {
			PlayerPrefs.SetString ("playerUniqueId", oldUniqueId);
		}
		PlayerPrefs.SetInt ("FirstRun", 1);
		//set to reread highscores next update
		reReadScores = true;
	}
	/// <summary>
	/// Defaults fill all eleven slots, from 5000 down to 100. HighestHighScoreSent goes back to 0,
	/// so the next positive score is sent online.
	/// </summary>
	public virtual void  PlayerPrefsCreateDefault (){
		// Check if uniqueId is found or is empty and if empty create new one
		if (!PlayerPrefs.HasKey ("FirstRun")) {
			playerUniqueId = System.Guid.NewGuid ().ToString ();
			PlayerPrefs.SetString ("playerUniqueId", playerUniqueId);
		}
		PlayerPrefs.SetInt ("FirstRun", 1);
		PlayerPrefs.SetInt ("HighScore", 0);
		PlayerPrefs.SetInt ("HighestHighScoreSent", 0);
		PlayerPrefs.SetString ("HighScore Name " + 1, "AceR");
		PlayerPrefs.SetInt ("HighScore Score " + 1, 5000);
		PlayerPrefs.SetString ("HighScore Name " + 2, "NovaK");
		PlayerPrefs.SetInt ("HighScore Score " + 2, 4500);
		PlayerPrefs.SetString ("HighScore Name " + 3, "ZedQ");
		PlayerPrefs.SetInt ("HighScore Score " + 3, 4000);
		PlayerPrefs.SetString ("HighScore Name " + 4, "RubyF");
		PlayerPrefs.SetInt ("HighScore Score " + 4, 3500);
		PlayerPrefs.SetString ("HighScore Name " + 5, "OrinV");
		PlayerPrefs.SetInt ("HighScore Score " + 5, 3000);
		PlayerPrefs.SetString ("HighScore Name " + 6, "LunaX");
		PlayerPrefs.SetInt ("HighScore Score " + 6, 2500);
		PlayerPrefs.SetString ("HighScore Name " + 7, "MiloJ");
		PlayerPrefs.SetInt ("HighScore Score " + 7, 2000);
		PlayerPrefs.SetString ("HighScore Name " + 8, "IvyW");
		PlayerPrefs.SetInt ("HighScore Score " + 8, 1500);
		PlayerPrefs.SetString ("HighScore Name " + 9, "KaiY");
		PlayerPrefs.SetInt ("HighScore Score " + 9, 1000);
		PlayerPrefs.SetString ("HighScore Name " + 10, "RexN");
		PlayerPrefs.SetInt ("HighScore Score " + 10, 500);
		PlayerPrefs.SetString ("HighScore Name " + 11, "SkyL");
		PlayerPrefs.SetInt ("HighScore Score " + 11, 100);
		// Sent without options, so onlineHighscoresManager must have a SendHighscore receiver or
		// Unity logs an error.
		onlineHighscoresManager.SendMessage ("SendHighscore");
		print ("Created Default PlayerPrefs");
	}
	/// <summary>
	/// Update copies these fields into the statics every frame.
	/// </summary>
	public virtual void  PlayerPrefsRead (){
		//Make sure variables aren't using static value
		playerUniqueId = PlayerPrefs.GetString ("playerUniqueId");
		highestHighScoreSent = PlayerPrefs.GetInt ("HighestHighScoreSent");
	}
	static public void  PlayerPrefsStaticRead (){
	}
	/// <summary>
	/// Only flags a reload. The next Update reads storage.
	/// </summary>
	static public void  PlayerPrefsStageEndSave (){
		reReadScores = true;
	}

	//Add special formatting for include leading 0 in numbers
	public virtual string  zeroPad ( object num, int count  ){
		// Longer numbers pass through unchanged: zeroPad(42, 6) is "000042" and zeroPad(1234567,
		// 6) is "1234567".
		string result = num + "";
		while (result.Length < count) {
			result = "0" + result; 
		}
		return result;
	}
}
