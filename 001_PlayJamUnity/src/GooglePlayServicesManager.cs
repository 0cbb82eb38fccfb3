/*
 * Connects to Google Play games services and forwards leaderboard, achievement and score requests
 * to the GooglePlayManager singleton. Start registers the connection and manager listeners before
 * connecting, so events raised by the connect call reach them. When the connection is already up,
 * the player is loaded directly. A successful player load on an early scene shows a welcome toast.
 * Score reports also add progress to four progress achievements, gated by a skip count.
 */
using UnityEngine;

public class GooglePlayServicesManager : MonoBehaviour 
{
	private const string LEADERBOARD_NAME = "leaderboard_easy";
	private const string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";

	/// <summary>
	/// Set through SetRunningSkipsCount; ReportScore reads it to decide which progress achievements
	/// still receive increments.
	/// </summary>
	public int theRunningSkipsCount = 0;
	// Use this for initialization
	void Start () 
	{
		Singletone<GooglePlayConnection>.instance.addEventListener("player_connected", OnPlayerConnected);    
		Singletone<GooglePlayConnection>.instance.addEventListener("player_disconnected", OnPlayerDisconnected);    
		
		Singletone<GooglePlayManager>.instance.addEventListener ("achievement_updated", OnAchivmentUpdated);
		Singletone<GooglePlayManager>.instance.addEventListener ("player_loaded", OnPlayerInfoLoaded);
		Singletone<GooglePlayManager>.instance.addEventListener ("score_submited", OnScoreSubmited);
		
		ConnectAccount();
		// ConnectAccount does nothing when already connected, so OnPlayerConnected is called here
		// to load the player.
		if(GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
			OnPlayerConnected();
		}
		
		Singletone<GooglePlayConnection>.instance.start(5);
	}

	private void ConnectAccount()
	{
		if (GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED)
		{
			Singletone<GooglePlayConnection>.instance.connect();
		}
	}

	void ResetAchievements()
	{
	}
	
	void OpenLeaderboard()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			Singletone<GooglePlayManager>.instance.showLeaderBoard(LEADERBOARD_NAME);
		}
		else
		{
			// When not connected, a connect is requested and the leaderboard is asked for straight
			// after, without waiting for the connection to finish.
			Singletone<GooglePlayConnection>.instance.connect();
			Singletone<GooglePlayManager>.instance.showLeaderBoard(LEADERBOARD_NAME);
		}
	}
	
	void OpenAchievements()
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			Singletone<GooglePlayManager>.instance.showAchivmentsUI();
		}
		else
		{
			// Same pattern as OpenLeaderboard: the achievements UI is requested right after asking
			// to connect.
			Singletone<GooglePlayConnection>.instance.connect();
			Singletone<GooglePlayManager>.instance.showAchivmentsUI();
		}
	}
	
	private void ReportAchievement(int theId)
	{
		// Ids 1 to 7 unlock medal_01 to medal_07; any other id unlocks nothing, but the log line
		// still runs while connected.
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			if (theId == 1)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_01");
			}
			else if (theId == 2)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_02");
			}
			else if (theId == 3)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_03");
			}
			else if (theId == 4)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_04");
			}
			else if (theId == 5)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_05");
			}
			else if (theId == 6)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_06");
			}
			else if (theId == 7)
			{
				Singletone<GooglePlayManager>.instance.reportAchievement("medal_07");
			}
			Debug.Log ("awarding you a medal!");
		}
	}

	void SetRunningSkipsCount (int theCount)
	{
		theRunningSkipsCount = theCount;
	}
	
	void ReportScore(int theScore)
	{
		if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED)
		{
			// Each progress achievement is incremented by the full score only while the skip count
			// is below its threshold. For example, a count of 150 skips progressMedal_100 but
			// increments the 200, 500 and 1000 ones.
			if (theRunningSkipsCount < 100)
			{
				Singletone<GooglePlayManager>.instance.incrementAchievement("progressMedal_100",theScore);
			}
			
			if (theRunningSkipsCount < 200)
			{
				Singletone<GooglePlayManager>.instance.incrementAchievement("progressMedal_200",theScore);
			}
			
			if (theRunningSkipsCount < 500)
			{
				Singletone<GooglePlayManager>.instance.incrementAchievement("progressMedal_500",theScore);
			}
			
			if (theRunningSkipsCount < 1000)
			{
				Singletone<GooglePlayManager>.instance.incrementAchievement("progressMedal_1000",theScore);
			}

			Singletone<GooglePlayManager>.instance.submitScore(LEADERBOARD_NAME, theScore);
		
			Debug.Log ("reporting your new score!");
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	
	
	private void OnAchivmentUpdated(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
	}
	
	private void OnScoreSubmited(CEvent e) {
		GooglePlayResult result = e.data as GooglePlayResult;
	}
	
	
	private void OnPlayerInfoLoaded(CEvent e) {
		
		GooglePlayResult result = e.data as GooglePlayResult;
		// The toast is shown only on success and only when the loaded scene index is below 3, that
		// is, for scenes 0, 1 and 2.
		if(result.isSuccess) {
			if(Application.loadedLevel < 3) {
				AndroidNative.ShowToastNotification("Welcome back " + Singletone<GooglePlayManager>.instance.player.name + "!", GoogleToastLength.LENGTH_SHORT);
			}
		}
		
	}
	
	
	
	private void OnPlayerDisconnected() {
	}
	
	/// <summary>
	/// Requests player info; the outcome arrives through the player_loaded listener,
	/// OnPlayerInfoLoaded.
	/// </summary>
	private void OnPlayerConnected() {
		Singletone<GooglePlayManager>.instance.loadPlayer();
		
	}
	
	
}
