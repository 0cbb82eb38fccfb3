// Issue 5: the platform services on the object tagged GameCenterManagerObj (Game Center, Google Play, the GameStick
// leaderboard, achievements and shop windows) and leaderboardGUI.
using System.Linq;
using PlayJamUnity;
using UnityEngine;
using Xunit;

/// <summary>
/// The tests drive the services by SendMessage to the tagged object, the same way the scenes reach
/// them.
/// </summary>
public class ServicesTests
{
	/// <summary>
	/// The object is looked up on each use because every Play.Start loads new scene objects.
	/// </summary>
	static GameObject Services { get { return GameObject.FindWithTag("GameCenterManagerObj"); } }
	static GameStickServiceResponseHandler Handler { get { return Services.GetComponent<GameStickServiceResponseHandler>(); } }
	/// <summary>
	/// DontRequireReceiver lets a message that the platform's components do not handle pass without
	/// an error.
	/// </summary>
	static void Send(string message, object value = null) { Services.SendMessage(message, value, SendMessageOptions.DontRequireReceiver); }

	static void StartGameStick()
	{
		// Purchases are cancelled unless a test sets PayNextPurchase. The audio is reset because
		// opening a window silences it and closing the window puts back 1.
		Play.Start("splash", "gamestick");
		GameStickServiceRequests.PayNextPurchase = false;
		AudioListener.volume = 1f;
		AudioListener.pause = false;
		Engine.Step();
	}

	[Fact]
	public void GameCenterKeepsScoresAndAchievementsAndShowsTheBoard()
	{
		Play.Start("splash", "ios");
		Engine.Step();
		Send("ReportScore", 9001);
		Send("ReportAchievement", 0);
		// Achievement 3 is kept as medal_03 at 100 percent, and a progressMedal_100 entry appears
		// beside it.
		Send("ReportAchievement", 3);
		Assert.Contains(9001L, GameCenter.Scores);
		Assert.Equal(100f, GameCenter.Achievements["medal_03"]);
		Assert.True(GameCenter.Achievements.ContainsKey("progressMedal_100"));
		Send("OpenLeaderboard");
		Assert.True(Play.Printed("gamecenter: leaderboard: 9001"));
		Send("ResetAchievements");
		Assert.Empty(GameCenter.Achievements);
	}

	// A reset made on the settings page reaches Game Center when the play scene starts.
	[Fact]
	public void GameCenterTakesTheSettingsResetInThePlayScene()
	{
		// The flag is set before the scene starts, as the settings page's reset leaves it.
		FallingBird_ScoreManager.static_ResetPlayerPrefs = true;
		Play.Start("Gameplay Endless", "ios");
		Engine.Step();
		Assert.True(Play.Printed("gamecenter: achievements reset"));
		Assert.False(Play.Printed("exception"));
	}

	[Fact]
	public void GooglePlayConnectsGreetsThePlayerAndTakesReports()
	{
		// Starting disconnected means a score reported on the first frame does not reach
		// leaderboard_easy. One more frame connects and greets the player.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Play.Start("splash", "android");
		Engine.Step();
		Send("ReportScore", 4321);
		Assert.False(GooglePlayManager.Scores.TryGetValue("leaderboard_easy", out var early) && early.Contains(4321));
		Engine.Step();
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.True(Play.Printed("toast: Welcome back Player!"));
		Send("ReportScore", 4321);
		Send("ReportAchievement", 5);
		Send("OpenAchievements");
		Assert.Contains(4321L, GooglePlayManager.Scores["leaderboard_easy"]);
		Assert.True(GooglePlayManager.Achievements.ContainsKey("medal_05"));
		Assert.True(Play.Printed("googleplay: achievements:"));
	}

	[Fact]
	public void TheSplashReconnectsALostAccount()
	{
		Play.Start("splash", "android");
		Engine.Step(2);
		// The account is dropped after two frames, and the splash restores it within 0.6 seconds.
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		Play.Seconds(0.6f);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
	}

	[Fact]
	public void TheGameStickLeaderboardPausesListsTheScoresAndClosesOnFire2()
	{
		StartGameStick();
		// The scores are reported out of order and listed highest first.
		foreach (int s in new[] { 1500, 1700, 1600 }) Send("ReportScore", s);
		Send("OpenLeaderboard");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, AudioListener.volume);
		Engine.Step();
		Assert.Equal(new[] { "1700", "1600", "1500" }, Handler.leaderboardScores.Take(3));
		Assert.True(Play.Printed("label '1700 branches'"));
		// Fire2 before the window has slid in is not taken
		Commands.Run("tap Fire2");
		// In these tests myState is 1 while the leaderboard is open, 3 for achievements and 0 when
		// closed.
		Assert.Equal(1, Handler.myState);
		// It takes 1.6 seconds for a window to slide in and take Fire2, and 1.2 seconds for it to
		// slide out.
		Play.Seconds(1.6f);
		Commands.Run("tap Fire2");
		Play.Seconds(1.2f);
		Assert.Equal(0, Handler.myState);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(1f, AudioListener.volume);
	}

	// A window opened while the game is already paused closes again and lets the next window open.
	[Fact]
	public void AWindowOpenedWhilePausedClosesAndTheNextOpens()
	{
		StartGameStick();
		Time.timeScale = 0f;
		Send("OpenLeaderboard");
		Play.Seconds(1.6f);
		Commands.Run("tap Fire2");
		Play.Seconds(1.2f);
		Assert.Equal(0, Handler.myState);
		// A window opened with time already stopped leaves time stopped when it closes.
		Assert.Equal(0f, Time.timeScale);
		Send("OpenAchievements");
		Assert.Equal(3, Handler.myState);
	}

	[Fact]
	public void GameStickAchievementsShowEarnedMarksAndIcons()
	{
		StartGameStick();
		Send("ReportAchievement", 9);
		Send("ReportAchievement", 0);
		// Achievement ids start at 1, so id 0 is refused and id 9 is kept at index 8.
		Assert.True(Play.Printed("Achievement_SetAchievementComplete 0: no such achievement"));
		Send("OpenAchievements");
		Engine.Step(2);
		Assert.Equal("1", Handler.myAchievementsEarned[8]);
		Assert.True(Play.Printed("label 'Achievement 9\n'"));
		Assert.True(Play.Printed("image 'achievementComplete'"));
		Play.Seconds(1.6f);
		// Eleven icons have loaded with a width above 0 by the time the window has slid in.
		Assert.Equal(11, Handler.myAchievementsIcon.Count(t => t.width > 0));
		Commands.Run("tap Fire2");
		Play.Seconds(1.2f);
		Assert.Equal(0, Handler.myState);
	}

	static void BuyTheSecondItem()
	{
		Send("OpenIAPList");
		Play.Seconds(1.6f);
		// A single frame of Vertical -1 followed by 0 moves the selection one step, from item 0 to
		// item 1.
		Commands.Run("axis Vertical -1");
		Engine.Step();
		Commands.Run("axis Vertical 0");
		Assert.Equal(1, Handler.theSelectedIAP);
		Commands.Run("tap Fire1");
	}

	// The shop is opened in the play scene, whose director the handler finds by name and hands a paid purchase to.
	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void OnlyAPaidPurchaseIsSavedAndAddsTheFeathersInThePlayScene(bool paid)
	{
		Play.Start("Gameplay Endless", "gamestick");
		Engine.Step();
		GameStickServiceRequests.PayNextPurchase = paid;
		BuyTheSecondItem();
		Assert.Equal(!paid, Play.Printed("IAP item 137 purchase cancelled"));
		Assert.Equal(paid, PlayerPrefs.HasKey("IAP_Id_137"));
		// Item 137 adds 100 feathers and saves both its pref and the feather count, but only when
		// it is paid for.
		Assert.Equal(paid ? 100 : 0, FallingBird_ScoreManager.static_feathersCollected);
		Assert.Equal(paid ? 100 : 0, PlayerPrefs.GetInt("FeathersCollected"));
	}

	[Fact]
	public void MyPurchasesListsWhatWasBoughtAndCloses()
	{
		StartGameStick();
		GameStickServiceRequests.PayNextPurchase = true;
		// Item 138 is bought through the requests object, and the lists are refreshed before the
		// My Purchases window opens.
		GameObject.Find("GameStickServiceRequests").SendMessage("IAP_PurchaseItem", 138);
		Send("GetItemsForPurchase");
		Send("GetPurchasedItems");
		Handler.IAP_PreviouslyPurchasedItemsFireOn();
		Engine.Step();
		Assert.True(Play.Printed("window 'My Purchases'"));
		Assert.True(Play.Printed("label 'Feather Doubler\n'"));
		Play.Seconds(1.6f);
		Commands.Run("tap Fire2");
		Play.Seconds(1.2f);
		Assert.Equal(0, Handler.myState);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void LeaderboardGUISlidesInWhilePausedAndOut()
	{
		StartGameStick();
		var board = GameObject.Find("leaderboardGUI").GetComponent<leaderboardGUI>();
		board.SetLeaderboardNames("Ann");
		board.LeaderboardFireOn();
		Play.Seconds(1.5f);
		Assert.Equal(0f, Time.timeScale);
		// posY_slideVal is under 5 when the board is in and over 695 when it is out.
		Assert.True(board.posY_slideVal < 5f);
		Assert.True(Play.Printed("textarea 'Ann'"));
		Engine.ClickGUI("X to CLOSE");
		Play.Seconds(1.5f);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(board.posY_slideVal > 695f);
	}
}
