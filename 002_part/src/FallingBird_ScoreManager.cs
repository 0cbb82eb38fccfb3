/*
 * Tracks a run's score and feathers, shows them on TextMesh counters, and at the run's end tallies
 * the score, saves a new best to PlayerPrefs and sends medal achievements and the score to a
 * tagged manager object via SendMessage. Gameplay code adds to shared static counters through the
 * static add methods, which reach the scene instance through use. Update copies those statics into
 * instance fields and runs a state machine: state 0 follows the live score until gameplayDirector
 * reports the game ended, 1 waits, 2 counts the final score up, 3 pauses, and 4 runs
 * Update_Highscores every frame. Start must run before any static add method, since those play
 * sounds through use.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class FallingBird_ScoreManager : MonoBehaviour
{
	/// <summary>
	/// Set to the scene instance in Start; the static add methods play sounds through it, so they
	/// need Start to have run first.
	/// </summary>
	[NonSerialized]
	public static FallingBird_ScoreManager use;

	public GameObject GameCenterManagerObj;

	/// <summary>
	/// Start wipes saved prefs and writes defaults when this or ResetPlayerPrefs is set, then
	/// clears both.
	/// </summary>
	[NonSerialized]
	public static bool static_ResetPlayerPrefs;

	public bool ResetPlayerPrefs;

	public bool featherDoubler;

	/// <summary>
	/// Read by STATICaddFeatherPoints; PlayerPrefsRead sets it and featherDoubler from whether IAP
	/// 138 was bought.
	/// </summary>
	[NonSerialized]
	public static bool static_featherDoubler;

	public Transform scoreObject;

	public Transform scoreObject2;

	public Transform[] feathersCounter;

	public int runningBranchesPassedCount;

	/// <summary>
	/// The live score for the current run; STATICaddPoints adds to it and Update copies it into
	/// pointsTotal every frame in state 0.
	/// </summary>
	[NonSerialized]
	public static int STATICpointsTotal;

	public int pointsTotal;

	public int pointsTotalStatic;

	public int highscore;

	[NonSerialized]
	public static int STATIChighscore;

	public Transform highscoreObject;

	public GameObject highscoreNewBestTagObject;

	/// <summary>
	/// The score on display, which climbs toward pointsTotal in state 0 at about scoreCountSpeed
	/// points per second.
	/// </summary>
	private int pointsToShow;

	public float scoreCountSpeed = 100f;

	/// <summary>
	/// Minimum width passed to zeroPad; with 2, a score of 7 shows as "07".
	/// </summary>
	public int digitCount = 2;

	public int newScore_pointsToShow;

	/// <summary>
	/// Holds ten times the tallied score so the lerp in state 2 keeps a fractional part between
	/// frames.
	/// </summary>
	public float float_newScore_pointsToShow;

	public float float_pointsTotal;

	public int feathersCollectedNew;

	/// <summary>
	/// Feathers gained in this run only, shown with a leading "+" during the tally.
	/// </summary>
	[NonSerialized]
	public static int static_feathersCollectedNew;

	public int feathersCollected;

	[NonSerialized]
	public static int static_feathersCollected;

	/// <summary>
	/// Set by PlayerPrefsDeleteAll so the next Update_Highscores writes the defaults once more.
	/// </summary>
	[NonSerialized]
	public static bool reCreateDefaultPlayerPrefs;

	/// <summary>
	/// Set when this run beats the high score, so the save in Update_Highscores happens once.
	/// </summary>
	public bool canSaveNewHighScore;

	public bool newHighscore;

	[NonSerialized]
	public static bool static_newHighscore;

	public Transform medalObj;

	public Transform medalParticlesObj;

	/// <summary>
	/// Cleared after the medal check, so that block runs once per run even though state 4 calls
	/// Update_Highscores every frame.
	/// </summary>
	public bool canCheckForMedal = true;

	public Texture[] medalTexture;

	/// <summary>
	/// A score reaches tier i when it is greater than medalAwardValue[i] - 1, which for whole
	/// numbers means at least that value.
	/// </summary>
	public int[] medalAwardValue = new int[7];

	/// <summary>
	/// Step of the end-of-run sequence in Update, from 0 to 4.
	/// </summary>
	public int myState;

	public float myDelay = 1f;

	/// <summary>
	/// Index 0 is played by CheckForDrumroll, 1 and 2 by PlayMedalWinSound, 3 when state 1 ends
	/// with a score above zero.
	/// </summary>
	public AudioClip[] sounds = new AudioClip[0];

	public GameObject menuMusicObj;

	public GameObject soundsObj_AddPoint;

	public GameObject soundsObj_AddFeather;

	public GameObject soundsObj_CoinCollect;

	[NonSerialized]
	public static string STATICpointsToShow = "000000";

	[NonSerialized]
	public static string STATICpointsSavedToShow = "000";

	/// <summary>
	/// When true, the next Start or Update_Highscores reloads saved values; PlayerPrefsStageEndSave
	/// and PlayerPrefsDeleteAll set it.
	/// </summary>
	[NonSerialized]
	public static bool reReadScores = true;

	/// <summary>
	/// Clears the per-run statics so a new run starts from zero; the saved feather total is not
	/// cleared here because Start reloads it.
	/// </summary>
	public virtual void ResetStatics()
	{
		STATICpointsTotal = 0;
		pointsTotal = 0;
		STATICpointsToShow = "00";
		STATIChighscore = 0;
		STATICpointsSavedToShow = "00";
		reReadScores = true;
		reCreateDefaultPlayerPrefs = false;
		static_newHighscore = false;
		static_feathersCollectedNew = 0;
	}

	/// <summary>
	/// Hides the medal and its particles and fills the thresholds; the GameStick table also fills
	/// indices 7 to 10, which Update_Highscores uses as lifetime thresholds for achievements 8 to
	/// 11.
	/// </summary>
	public virtual void Awake()
	{
		medalObj.gameObject.SetActive(false);
		medalParticlesObj.gameObject.SetActive(false);
		if (initialLoader_logic.static_isGameStick)
		{
			medalAwardValue[0] = 10;
			medalAwardValue[1] = 30;
			medalAwardValue[2] = 50;
			medalAwardValue[3] = 80;
			medalAwardValue[4] = 100;
			medalAwardValue[5] = 150;
			medalAwardValue[6] = 200;
			medalAwardValue[7] = 100;
			medalAwardValue[8] = 200;
			medalAwardValue[9] = 500;
			medalAwardValue[10] = 1000;
		}
		else
		{
			medalAwardValue[0] = 10;
			medalAwardValue[1] = 30;
			medalAwardValue[2] = 50;
			medalAwardValue[3] = 100;
			medalAwardValue[4] = 150;
			medalAwardValue[5] = 200;
			medalAwardValue[6] = 300;
		}
		canCheckForMedal = true;
	}

	public virtual void Start()
	{
		use = this;
		// When gameplayDirector asks to continue, the statics are kept, so score and feathers from
		// before carry over.
		if (!gameplayDirector.static_ContinueWhereLeftOff)
		{
			ResetStatics();
		}
		GameCenterManagerObj = GameObject.FindWithTag("GameCenterManagerObj");
		// DontRequireReceiver means an object without the named method raises no error.
		if ((bool)GameCenterManagerObj)
		{
			GameCenterManagerObj.SendMessage("GetItemsForPurchase", SendMessageOptions.DontRequireReceiver);
			GameCenterManagerObj.SendMessage("GetPurchasedItems", SendMessageOptions.DontRequireReceiver);
		}
		menuMusicObj.SetActive(false);
		if (ResetPlayerPrefs || static_ResetPlayerPrefs)
		{
			PlayerPrefsDeleteAll();
			PlayerPrefsCreateDefault();
			ResetPlayerPrefs = false;
			static_ResetPlayerPrefs = false;
			if (GameCenterManagerObj)
			{
				GameCenterManagerObj.SendMessage("ResetAchievements", SendMessageOptions.DontRequireReceiver);
			}
		}
		reReadScores = true;
		// With no saved HighScore key, defaults are written and the fields keep their current
		// values instead of being read.
		if (!PlayerPrefs.HasKey("HighScore"))
		{
			PlayerPrefsCreateDefault();
		}
		else if (reReadScores)
		{
			PlayerPrefsReadAll();
			reReadScores = false;
		}
		// Seeds the shared feather total from the saved value, so pickups in this run add to it.
		static_feathersCollected = feathersCollected;
		foreach (Transform counter in feathersCounter)
		{
			((TextMesh)counter.GetComponent(typeof(TextMesh))).text = feathersCollected.ToString();
		}
		((TextMesh)scoreObject2.GetComponent(typeof(TextMesh))).text = "0";
		highscoreNewBestTagObject.SetActive(false);
	}

	public virtual void Update()
	{
		if (myState == 0)
		{
			// Text and the "Fire" message are only sent on frames where the total changed.
			int previousFeathers = feathersCollected;
			feathersCollected = static_feathersCollected;
			foreach (Transform counter in feathersCounter)
			{
				if (previousFeathers != feathersCollected)
				{
					((TextMesh)counter.GetComponent(typeof(TextMesh))).text = feathersCollected.ToString();
					counter.transform.parent.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
				}
			}
			int previousPoints = pointsTotal;
			pointsTotal = STATICpointsTotal;
			pointsTotalStatic = STATICpointsTotal;
			if (pointsToShow < pointsTotal)
			{
				// The cast truncates, so a frame shorter than 1 / scoreCountSpeed would add nothing;
				// the step is kept at 1 or more. At 100 and 0.016 s that gives 1 point per frame.
				pointsToShow += Mathf.Max(1, (int)(scoreCountSpeed * Time.deltaTime));
			}
			// Clamps overshoot or a falling total: shown 98, total 99 and a step of 3 give 101,
			// cut back to 99.
			if (pointsToShow > pointsTotal)
			{
				pointsToShow = pointsTotal;
			}
			string text = zeroPad(pointsToShow, digitCount);
			STATICpointsToShow = RuntimeServices.op_Addition(string.Empty, text);
			((TextMesh)scoreObject.GetComponent(typeof(TextMesh))).text = STATICpointsToShow;
			if (previousPoints != pointsTotal)
			{
				scoreObject.SendMessage("Fire", SendMessageOptions.DontRequireReceiver);
			}
			// The game's end moves to state 1 with a 1.25 s wait and schedules the drumroll at 0.7
			// s and menu music at 1 s.
			if (gameplayDirector.use.gameHasEnded)
			{
				myState++;
				myDelay = 1.25f;
				Invoke("CheckForDrumroll", 0.7f);
				Invoke("PlayMenuMusic", 1f);
			}
		}
		else
		{
			if (myState == 1)
			{
				// The lines after this block run on every frame of state 1, hiding the live score
				// and resetting the tally to zero.
				if (myDelay > 0f)
				{
					myDelay -= Time.deltaTime;
				}
				else
				{
					myState++;
					myDelay = 20000f;
					if (pointsTotal > 0)
					{
						AudioSource.PlayClipAtPoint(sounds[3], transform.position, 1f);
					}
				}
				float_pointsTotal = pointsTotal;
				float_newScore_pointsToShow = 0f;
				newScore_pointsToShow = 0;
				scoreObject.gameObject.SetActive(false);
			}
			else if (myState == 2)
			{
				// Each frame closes about 10 × deltaTime of the gap to ten times the total; the
				// tally is that value divided by 10, so whole points appear as the float passes
				// each multiple of ten.
				float_newScore_pointsToShow = Mathf.Lerp(float_newScore_pointsToShow, float_pointsTotal * 10f, 10f * Time.deltaTime);
				newScore_pointsToShow = (int)float_newScore_pointsToShow / 10;
				// Lerp nears but never reaches its target, so the tally snaps once it is within
				// one point: with a total of 5, a float of 40 gives 4, which is at least 4, so 5
				// is shown. A total of 0 passes on the first frame.
				if (newScore_pointsToShow >= pointsTotal - 1)
				{
					newScore_pointsToShow = pointsTotal;
					myState++;
					myDelay = 0.25f;
				}
				string tallyText = zeroPad(newScore_pointsToShow, digitCount);
				((TextMesh)scoreObject2.GetComponent(typeof(TextMesh))).text = tallyText;
				((TextMesh)feathersCounter[0].GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition("+", static_feathersCollectedNew.ToString());
				((TextMesh)feathersCounter[1].GetComponent(typeof(TextMesh))).text = feathersCollected.ToString();
				((TextMesh)feathersCounter[2].GetComponent(typeof(TextMesh))).text = runningBranchesPassedCount.ToString();
			}
			else if (myState == 3)
			{
				// State 3 is a 0.25 s pause before the high score step.
				if (myDelay > 0f)
				{
					myDelay -= Time.deltaTime;
				}
				else
				{
					myState++;
				}
			}
			else if (myState == 4)
			{
				// State 4 repeats every frame; canSaveNewHighScore and canCheckForMedal keep its
				// saving and medal parts from repeating.
				newHighscore = static_newHighscore;
				Update_Highscores();
			}
		}
		((TextMesh)feathersCounter[2].GetComponent(typeof(TextMesh))).text = runningBranchesPassedCount.ToString();
	}

	/// <summary>
	/// Adds to the shared run score, which Update shows on the next frame.
	/// </summary>
	public static void STATICaddPoints(int points)
	{
		STATICpointsTotal += points;
		use.soundsObj_AddPoint.audio.Play();
	}

	public static void STATICaddCoin()
	{
		use.soundsObj_CoinCollect.audio.Play();
	}

	/// <summary>
	/// With the doubler, 3 feathers add 6 to both the total and this run's count.
	/// </summary>
	public static void STATICaddFeatherPoints(int points)
	{
		if ((bool)static_featherDoubler)
		{
			static_feathersCollected += points * 2;
			static_feathersCollectedNew += points * 2;
		}
		else
		{
			static_feathersCollected += points;
			static_feathersCollectedNew += points;
		}
		use.soundsObj_AddFeather.audio.Play();
	}

	/// <summary>
	/// Bought feathers go to the total only, not to this run's count.
	/// </summary>
	public static void STATIC_purchaseFeathers(int points)
	{
		static_feathersCollected += points;
	}

	/// <summary>
	/// Takes feathers from the shared total; pp_SaveFeathers stores the result.
	/// </summary>
	public static void static_pluckFeathers(int points)
	{
		static_feathersCollected -= points;
	}

	/// <summary>
	/// Called every frame in state 4, so the stored total follows purchases and plucks made then.
	/// </summary>
	public virtual void pp_SaveFeathers()
	{
		PlayerPrefs.SetInt("FeathersCollected", static_feathersCollected);
	}

	/// <summary>
	/// pp_hasPlayerPurchasedIAP reads the key "IAP_Id_" plus a number, so theID must carry that
	/// prefix for the two to match.
	/// </summary>
	public virtual void pp_PurchasedIAP(string theID)
	{
		PlayerPrefs.SetInt(theID, 1);
	}

	public virtual bool pp_hasPlayerPurchasedIAP(int theID)
	{
		int num = 0;
		// A missing key reads as 0, which counts as not bought.
		num = PlayerPrefs.GetInt(RuntimeServices.op_Addition("IAP_Id_", theID.ToString()));
		int result;
		if (num == 0)
		{
			result = 0;
		}
		else
		{
			result = 1;
		}
		return result != 0;
	}

	/// <summary>
	/// Reloads or recreates prefs if flagged, saves feathers, then handles the new best, and once
	/// per death the lifetime count, medals and score report.
	/// </summary>
	public virtual void Update_Highscores()
	{
		if (reReadScores)
		{
			PlayerPrefsReadAll();
			reReadScores = false;
		}
		if (reCreateDefaultPlayerPrefs)
		{
			PlayerPrefsCreateDefault();
			reCreateDefaultPlayerPrefs = false;
		}
		pp_SaveFeathers();
		// A better score copies the shown score text into the high score display and shows the
		// new-best tag.
		if (highscore < pointsTotal)
		{
			highscore = pointsTotal;
			((TextMesh)highscoreObject.GetComponent(typeof(TextMesh))).text = ((TextMesh)scoreObject.GetComponent(typeof(TextMesh))).text;
			highscoreNewBestTagObject.SetActive(true);
			canSaveNewHighScore = true;
		}
		if (highscore == pointsTotal && canSaveNewHighScore)
		{
			PlayerPrefsStageEndSave();
			canSaveNewHighScore = false;
		}
		STATIChighscore = highscore;
		// Only after the player died and only once, because canCheckForMedal is cleared at the end
		// of this block.
		if (gameplayDirector.static_playerHasDied && canCheckForMedal)
		{
			// Adds this run's score to the lifetime count and stores it at once.
			runningBranchesPassedCount += pointsTotal;
			PlayerPrefs.SetInt("RunningBranchesPassedCount", runningBranchesPassedCount);
			if (Debug.isDebugBuild)
			{
				MonoBehaviour.print(RuntimeServices.op_Addition("new runningBranchesPassedCount = ", runningBranchesPassedCount));
			}
			if (initialLoader_logic.static_isGameStick)
			{
				// With the GameStick table, a lifetime count of 200 passes the 100 and 200 checks
				// and reports achievements 8 and 9.
				if (runningBranchesPassedCount > medalAwardValue[7] - 1)
				{
					if (GameCenterManagerObj)
					{
						GameCenterManagerObj.SendMessage("ReportAchievement", 8, SendMessageOptions.DontRequireReceiver);
					}
				}
				if (runningBranchesPassedCount > medalAwardValue[8] - 1)
				{
					if (GameCenterManagerObj)
					{
						GameCenterManagerObj.SendMessage("ReportAchievement", 9, SendMessageOptions.DontRequireReceiver);
					}
				}
				if (runningBranchesPassedCount > medalAwardValue[9] - 1)
				{
					if (GameCenterManagerObj)
					{
						GameCenterManagerObj.SendMessage("ReportAchievement", 10, SendMessageOptions.DontRequireReceiver);
					}
				}
				if (runningBranchesPassedCount > medalAwardValue[10] - 1)
				{
					if (GameCenterManagerObj)
					{
						GameCenterManagerObj.SendMessage("ReportAchievement", 11, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			// Tiers are checked from the highest down; the first match shows that medal and
			// reports its achievement and every lower one. With the default table, 120 fails 150
			// but passes 100, so medalTexture[3] shows and achievements 4 to 1 are sent.
			if (pointsTotal > medalAwardValue[6] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[6];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 7, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 6, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 5, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 4, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[5] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[5];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 6, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 5, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 4, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[4] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[4];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 5, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 4, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[3] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[3];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 4, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[2] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[2];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 3, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[1] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[1];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 2, SendMessageOptions.DontRequireReceiver);
				}
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else if (pointsTotal > medalAwardValue[0] - 1)
			{
				medalObj.gameObject.SetActive(true);
				medalParticlesObj.gameObject.SetActive(true);
				medalObj.renderer.sharedMaterial.mainTexture = medalTexture[0];
				PlayMedalWinSound();
				if (GameCenterManagerObj)
				{
					GameCenterManagerObj.SendMessage("ReportAchievement", 1, SendMessageOptions.DontRequireReceiver);
				}
			}
			else
			{
				// Scores below the lowest threshold leave the medal hidden.
				medalParticlesObj.gameObject.SetActive(false);
				medalObj.gameObject.SetActive(false);
			}
			// Sends the best score, not this run's score.
			ReportScore();
			canCheckForMedal = false;
		}
	}

	/// <summary>
	/// Invoked 0.7 s after the game ends; only runs that scored more than 9 get the clip.
	/// </summary>
	public virtual void CheckForDrumroll()
	{
		if (pointsTotal > 9)
		{
			AudioSource.PlayClipAtPoint(sounds[0], transform.position, 0.88f);
		}
	}

	public virtual void PlayMenuMusic()
	{
		menuMusicObj.SetActive(true);
	}

	/// <summary>
	/// Plays two clips at once at different volumes.
	/// </summary>
	public virtual void PlayMedalWinSound()
	{
		AudioSource.PlayClipAtPoint(sounds[1], transform.position, 0.42f);
		AudioSource.PlayClipAtPoint(sounds[2], transform.position, 1f);
	}

	/// <summary>
	/// Loads saved values, then shows the saved high score padded to digitCount.
	/// </summary>
	public virtual void PlayerPrefsReadAll()
	{
		PlayerPrefsRead();
		PlayerPrefsStaticRead();
		string text = zeroPad(highscore, digitCount);
		((TextMesh)highscoreObject.GetComponent(typeof(TextMesh))).text = RuntimeServices.op_Addition(string.Empty, text);
	}

	/// <summary>
	/// playerUniqueId is read before the wipe and written back, so it survives; FirstRun is set
	/// again and both flags make later code rewrite defaults and reload.
	/// </summary>
	public static void PlayerPrefsDeleteAll()
	{
		string playerUniqueId = PlayerPrefs.GetString("playerUniqueId");
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("playerUniqueId", playerUniqueId);
		PlayerPrefs.SetInt("FirstRun", 1);
		reCreateDefaultPlayerPrefs = true;
		reReadScores = true;
	}

	/// <summary>
	/// RunningBranchesPassedCount is not written; reading it later returns 0 by default.
	/// </summary>
	public virtual void PlayerPrefsCreateDefault()
	{
		PlayerPrefs.SetInt("FirstRun", 1);
		PlayerPrefs.SetInt("HighScore", 0);
		PlayerPrefs.SetInt("HighestHighScoreSent", 0);
		PlayerPrefs.SetInt("FeathersCollected", 0);
		MonoBehaviour.print("Created Default PlayerPrefs");
	}

	public virtual void PlayerPrefsRead()
	{
		// GetInt returns 0 for any missing key.
		highscore = PlayerPrefs.GetInt("HighScore");
		feathersCollected = PlayerPrefs.GetInt("FeathersCollected");
		runningBranchesPassedCount = PlayerPrefs.GetInt("RunningBranchesPassedCount");
		if (Debug.isDebugBuild)
		{
			MonoBehaviour.print(RuntimeServices.op_Addition("runningBranchesPassedCount is = ", runningBranchesPassedCount));
		}
		static_featherDoubler = pp_hasPlayerPurchasedIAP(138) ? true : false;
		featherDoubler = static_featherDoubler;
		MonoBehaviour.print("Reading PlayerPrefs");
	}

	public static void PlayerPrefsStaticRead()
	{
	}

	/// <summary>
	/// After sending, static_newHighscore is cleared, so the flag set by PlayerPrefsStageEndSave
	/// lasts only until this call.
	/// </summary>
	public virtual void ReportScore()
	{
		MonoBehaviour.print(RuntimeServices.op_Addition(RuntimeServices.op_Addition("ScoreManager requesting to send your score! (", STATIChighscore), ")"));
		if (GameCenterManagerObj)
		{
			GameCenterManagerObj.SendMessage("ReportScore", STATIChighscore, SendMessageOptions.DontRequireReceiver);
		}
		static_newHighscore = false;
	}

	/// <summary>
	/// Stores STATIChighscore only if it beats the saved value and flags the new best; a reload is
	/// always requested.
	/// </summary>
	public static void PlayerPrefsStageEndSave()
	{
		if (STATIChighscore > PlayerPrefs.GetInt("HighScore"))
		{
			PlayerPrefs.SetInt("HighScore", STATIChighscore);
			static_newHighscore = true;
		}
		reReadScores = true;
	}

	/// <summary>
	/// Converts by string concatenation and adds zeros on the left until count is reached; longer
	/// values are not cut, so 5 with count 2 gives "05" and 1234 stays "1234".
	/// </summary>
	public virtual string zeroPad(object num, int count)
	{
		string text = RuntimeServices.op_Addition(num, string.Empty);
		while (text.Length < count)
		{
			text = RuntimeServices.op_Addition("0", text);
		}
		return text;
	}
}
