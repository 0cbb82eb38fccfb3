/*
 * Wraps a GameCenter object, created and initialized in Start, to reset achievements, show the
 * leaderboard, award medal achievements and report scores. Start must run before the other
 * methods, since each of them dereferences the field it sets. Leaderboard, achievement and score
 * calls reach GameCenter only while the user is authenticated.
 */
using UnityEngine;

public class GameCenterManager : MonoBehaviour
{
	private GameCenter gameCenterManager;

	void Start () 
	{
		gameCenterManager = new GameCenter();
		gameCenterManager.Initialize();
	}
	
	void ResetAchievements()
	{
		gameCenterManager.ResetAchievements();
	}
	
	void OpenLeaderboard()
	{
		if (gameCenterManager.IsUserAuthenticated())
		{
			gameCenterManager.ShowLeaderboardUI();
		}
	}

	/// <summary>
	/// Ids 1 to 7 each complete medal_01 to medal_07 with progress 100, and id 0 adds partial
	/// progress to four progress medals; any other id awards nothing.
	/// </summary>
	void ReportAchievement(int theId)
	{
			
		if (gameCenterManager.IsUserAuthenticated())
		{
			if (theId == 1)
			{
				gameCenterManager.AddAchievementProgress("medal_01", 100);
			}
			else if (theId == 2)
			{
				gameCenterManager.AddAchievementProgress("medal_02", 100);
			}
			else if (theId == 3)
			{
				gameCenterManager.AddAchievementProgress("medal_03", 100);
			}
			else if (theId == 4)
			{
				gameCenterManager.AddAchievementProgress("medal_04", 100);
			}
			else if (theId == 5)
			{
				gameCenterManager.AddAchievementProgress("medal_05", 100);
			}
			else if (theId == 6)
			{
				gameCenterManager.AddAchievementProgress("medal_06", 100);
			}
			else if (theId == 7)
			{
				gameCenterManager.AddAchievementProgress("medal_07", 100);
			}
			// Runs for every id, including 0 and unmatched ids, whenever the user is
			// authenticated.
			Debug.Log ("awarding you a medal!");
			
			// Id 0 adds steps of 10, 5, 2 and 1 to the four progress medals on each call.
			if (theId == 0)
			{
				gameCenterManager.AddAchievementProgress("progressMedal_100",10);
				gameCenterManager.AddAchievementProgress("progressMedal_200" ,5);
				gameCenterManager.AddAchievementProgress("progressMedal_500" ,2);
				gameCenterManager.AddAchievementProgress("progressMedal_1000",1);
			}
		}
	}
	
	void ReportScore(int theScore)
	{
		if (gameCenterManager.IsUserAuthenticated())
		{
			gameCenterManager.ReportScore(theScore);
		}

		// Logged even when the user is not authenticated and no score was sent.
		Debug.Log ("reporting your new score!");
	}
	
	void Update ()
	{
	
	}
}
