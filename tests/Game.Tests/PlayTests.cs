// Issue 3: the falling-bird play scene: play, game over, continue, results, pause, sound, day or
// night, console play, Everyplay and what follows the bird.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test starts its scene afresh through Begin, but the directors keep their flags in statics
/// that outlive a scene load. Begin therefore resets them, and the assembly attribute stops tests
/// from running side by side on that shared state.
/// </summary>
public class PlayTests
{
	/// <summary>
	/// The scene's reports arrive here by name through SendMessage, which also reaches private
	/// methods. Each report is kept as a string in arrival order, so a test can compare the whole
	/// sequence at once.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void ReportScore(int score) { got.Add("score " + score); }
		void ReportAchievement(int id) { got.Add("achievement " + id); }
		void OpenLeaderboard() { got.Add("leaderboard"); }
		void OpenAchievements() { got.Add("achievements"); }
		void OpenIAPList() { got.Add("iap"); }
	}

	// Seed 4 lays the rows out so that the bird, nudged right and back, passes two rows and a feather
	// and then hits the third row's rocks.
	static Receiver Begin(string platform = "ios", int feathers = -1, int seed = 4)
	{
		// The seed is set before the scene starts because the rows are laid out from Random when
		// it starts. The other tests' expected scores and feathers follow seed 4's layout.
		Random.seed = seed;
		// These statics survive scene loads, so each one is put back to the value the tests
		// assume, whatever an earlier test left.
		gameplayDirector.static_canShowGameAdsDelay = 15f;
		gameplayDirector.static_ContinueWhereLeftOff = false;
		gameplayDirector.STATICgamePaused = GameDirectorScript.gamePaused = false;
		FallingBird_ScoreManager.static_featherDoubler = false;
		gameplayDirector.wantedGuiButton = 1;
		DayOrNightManager.static_isDay = DayOrNightManager.static_theTime_isDay = true;
		AudioListener.pause = false;
		AudioListener.volume = 1f;
		Play.Start("Gameplay Endless", platform);
		// The default of -1 leaves the prefs as Play.Start left them. Any other value zeroes the
		// high score and sets the feather count, so a test can predict both.
		if (feathers >= 0) { PlayerPrefs.SetInt("HighScore", 0); PlayerPrefs.SetInt("FeathersCollected", feathers); }
		// The receiver is added before any play so that it catches every report from the first
		// frame.
		var receiver = GameObject.FindWithTag("GameCenterManagerObj").AddComponent<Receiver>();
		Play.Seconds(1);
		return receiver;
	}

	/// <summary>
	/// The five frames between the two taps set how far the bird drifts before it turns back. With
	/// seed 4, changing them changes which rows and feather it meets.
	/// </summary>
	static void Nudge() { Commands.Run("tap-on GuiButtA"); Engine.Step(5); Commands.Run("tap-on GuiButtB"); }

	/// <summary>
	/// The loop steps one frame at a time and stops after 1800 frames, which is 30 seconds at the
	/// default 1/60 frame time. A condition that never comes true then ends in a failed assert
	/// instead of a hung test.
	/// </summary>
	static void Until(System.Func<bool> done) { for (int i = 0; i < 1800 && !done(); i++) Engine.Step(); }

	// Steers left into the rocks, then waits until the continue panel takes input.
	static void Die()
	{
		// A held touch, unlike a tap, keeps the bird steering until it dies, and the untouch then
		// releases it.
		Commands.Run("touch GuiButtB");
		Until(() => gameplayDirector.static_playerHasDied);
		Commands.Run("untouch");
		Play.Seconds(5);
	}

	// Answers "no" to the continue and waits for the results and the tally.
	static void Results() { Die(); Commands.Run("tap Fire1"); Play.Seconds(8); }

	[Fact]
	public void ATouchStartsTheRunRowsAndFeathersScoreAndRocksKill()
	{
		// With seed 4 the nudge carries the bird past two rows for 2 points, shown as the
		// two-digit "02", and past one feather.
		Begin();
		Assert.False(gameplayDirector.use.gameHasStarted);
		Nudge();
		Assert.True(gameplayDirector.use.gameHasStarted);
		Until(() => gameplayDirector.static_playerHasDied);
		Assert.Equal(2, FallingBird_ScoreManager.STATICpointsTotal);
		Assert.Equal(1, FallingBird_ScoreManager.static_feathersCollected);
		Assert.True(Play.Printed("text: hudScore: 02"));
		Assert.True(Play.Printed("sound: crash"));
		// Once dead, the bird can no longer die.
		Assert.False(PlayerCharacter.use.canDie);
		Until(() => GameObject.FindWithTag("Player") == null);
		Assert.True(GameObject.FindWithTag("Player") == null);
	}

	// At 120 frames a second the score shown still counts up to each row passed.
	[Fact]
	public void TheShownScoreRisesAboveAHundredFramesASecond()
	{
		Begin();
		// The frame time is raised only after Begin, so the scene starts at 60 frames a second.
		// The finally puts back 1/60 because FrameTime is engine-wide state that every other test
		// relies on.
		Engine.FrameTime = 1f / 120f;
		try
		{
			Nudge();
			Until(() => FallingBird_ScoreManager.STATICpointsTotal > 0);
			// Two more frames let the shown score catch up with the total.
			Engine.Step(2);
			Assert.True(Play.Printed("text: hudScore: 01"));
		}
		finally { Engine.FrameTime = 1f / 60f; }
	}

	// A row without a medal whose number is on the medal table wakes without an exception.
	[Fact]
	public void ARowWithoutAMedalNumberedAsAMedalRowWakes()
	{
		Begin();
		// Renumbering branch1 to 10 and copying it runs the copy's wake-up with a medal row number
		// on a row that has no medal.
		Commands.Run("set branch1 branchesMover.branchNumber 10");
		Object.Instantiate(GameObject.Find("branch1"));
		Assert.False(Play.Printed("exception"));
	}

	// Seed 2 leaves the first collectible in the nudged bird's path; with seed 4 the bird passes beside it.
	[Theory]
	[InlineData(2, true)]
	[InlineData(4, false)]
	public void TheCollectibleHurtsTheBirdThatTouchesIt(int seed, bool hit)
	{
		Begin(seed: seed);
		// The collectible's height is read before the bird moves, and the wait below ends once the
		// bird is 2 units past it.
		float y = GameObject.Find("collectible").transform.position.y;
		Nudge();
		Until(() => PlayerCharacter.mPlayerPosY < y - 2f);
		// A hit leaves no object named Player and spawns an explosion, yet an object tagged Player
		// remains and the bird has not died. A miss leaves the name in place and spawns no
		// explosion.
		Assert.Equal(hit, GameObject.Find("Player") == null);
		Assert.Equal(hit, GameObject.Find("explosion(Clone)") != null);
		Assert.NotNull(GameObject.FindWithTag("Player"));
		Assert.False(gameplayDirector.static_playerHasDied);
	}

	[Fact]
	public void GameOverTalliesAwardsTheMedalSavesAndReportsTheHighScore()
	{
		Receiver r = Begin();
		// Starting from 28, passing seed 4's two rows gives 30, the number on the renamed row.
		FallingBird_ScoreManager.STATICpointsTotal = 28;
		// A row numbered 30 reports achievement 2 when passed, not achievement 1.
		Commands.Run("set branch1 branchesMover.branchNumber 30");
		Nudge();
		Until(() => gameplayDirector.static_playerHasDied);
		Play.Seconds(5);
		Commands.Run("tap Fire1");
		Play.Seconds(8);
		Assert.True(Play.Printed("text: resultsScore: 30"));
		Assert.Equal(30, PlayerPrefs.GetInt("HighScore"));
		// The expected order is two achievement 2 reports, then achievement 1, then the final
		// score.
		Assert.Equal(new[] { "achievement 2", "achievement 2", "achievement 1", "score 30" }, r.got);
		Assert.Equal("medal1", GameObject.Find("resultsMedal").renderer.sharedMaterial.mainTexture.name);
		Assert.True(GameObject.Find("newBestTag").activeSelf);
	}

	[Theory]
	[InlineData(12, true)]
	[InlineData(8, false)]
	public void ContinuingCostsTenFeathersAndCarriesTheRowsIntoTheReloadedLevel(int feathers, bool continues)
	{
		// Passing feathers zeroes the high score and fixes the starting count, so the cost can be
		// checked exactly.
		Begin("ios", feathers);
		Nudge(); // the bird picks up one feather on the way
		Until(() => gameplayDirector.static_playerHasDied);
		Play.Seconds(5);
		Commands.Run("tap-on ContinueYes");
		Play.Seconds(2);
		// Each load of the play level prints "scene: loaded 3", so two prints mean the continue
		// reloaded the level.
		Assert.Equal(continues ? 2 : 1, Engine.Printed.Count(l => l.Contains("scene: loaded 3")));
		// Worked numbers: 12 + 1 picked up - 10 = 3 when the continue goes ahead. With 8 the
		// continue is refused and the count stays at 9.
		Assert.Equal(continues ? feathers + 1 - 10 : feathers + 1, FallingBird_ScoreManager.static_feathersCollected);
		Assert.Equal(continues, GameObject.Find("_MGcontinued") != null);
		if (!continues) return;
		// The row holder named Branches is gone after the reload, and the rows found below are the
		// carried ones.
		Assert.True(GameObject.Find("Branches") == null);
		// The bird is put 4 above the row it died on, compared to one decimal place.
		Assert.Equal(PlayerCharacter.static_deathBranchPosition.y + 4f, GameObject.FindWithTag("Player").transform.position.y, 1);
		Assert.Equal(2, FallingBird_ScoreManager.STATICpointsTotal);
		Play.Seconds(6);
		Assert.True(gameplayDirector.use.gameHasStarted);
		Assert.False(gameplayDirector.static_ContinueWhereLeftOff);
		// The carried rows recycle downwards once the bird is 25 below them.
		branchesMover row1 = GameObject.Find("branch1").GetComponent<branchesMover>();
		// Death also ends the wait, so the loop cannot run to its cap on a bird that crashed
		// early.
		Until(() => PlayerCharacter.mPlayerPosY < row1.transform.position.y - 26f || gameplayDirector.static_playerHasDied);
		// The carried row takes number 11 when it recycles.
		Assert.Equal(11, row1.branchNumber);
		Assert.True(row1.transform.position.y < PlayerCharacter.mPlayerPosY);
	}

	[Fact]
	public void TheContinueAndResultsButtonsSendTheirMessages()
	{
		Receiver r = Begin();
		Die();
		// ContinueBuy sends OpenIAPList. The bird died without passing a row, so the results
		// report a score of 0.
		Commands.Run("tap-on ContinueBuy");
		Play.Seconds(1);
		Commands.Run("tap-on ContinueNo");
		Play.Seconds(8);
		Commands.Run("tap-on Scores");
		Play.Seconds(1.5f);
		Commands.Run("tap-on Awards");
		Play.Seconds(1.5f);
		Commands.Run("tap-on Rate");
		Play.Seconds(0.5f);
		Assert.Equal(new[] { "iap", "score 0", "leaderboard", "achievements" }, r.got);
		Assert.True(Play.Printed("url: https://appstore.example/app/id000000000"));
	}

	[Theory]
	[InlineData("Retry", 3)]
	[InlineData("Home", 2)]
	public void RetryReloadsTheLevelAndHomeLoadsTheTitle(string button, int level)
	{
		Begin();
		Results();
		Commands.Run("tap-on " + button);
		Play.Seconds(2);
		// Level 3 is the play level and level 2 is the title.
		Assert.Equal(level, Application.loadedLevel);
		// Only Retry shows an ad.
		Assert.Equal(button == "Retry", Play.Printed("adbuddiz: show ad"));
	}

	[Fact]
	public void StartButtonPausesTheGameAndTheTouchButtonsUntilPressedAgain()
	{
		Begin();
		Commands.Run("tap StartButton");
		Play.Seconds(1.5f);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(gameplayDirector.STATICgamePaused);
		// A touch while paused leaves the button's thisIsActive disabled, so the run does not
		// start.
		Commands.Run("touch GuiButtA");
		Engine.Step(3);
		Assert.False(GameObject.Find("GuiButtA").GetComponent<thisIsActive>().enabled);
		Commands.Run("untouch");
		Commands.Run("tap StartButton");
		Play.Seconds(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(gameplayDirector.STATICgamePaused);
		// After the unpause the same button starts the run at once, with no wait.
		Commands.Run("tap-on GuiButtA");
		Assert.True(gameplayDirector.use.gameHasStarted);
	}

	[Theory]
	[InlineData("StartButton", "Fire2", 2, false)]
	[InlineData("BackButton", "Fire1", 3, true)]
	[InlineData("BackButton", "Fire2", 3, false)]
	public void ThePauseMenuLeavesForTheTitleAndTheQuitDialogQuitsOrResumes(string open, string answer, int level, bool quits)
	{
		// StartButton opens the pause menu, where Fire2 leaves for the title. BackButton opens the
		// quit dialog, where Fire1 quits and leaves the level paused with time stopped, and Fire2
		// resumes.
		Begin();
		Commands.Run("tap " + open);
		Play.Seconds(1.5f);
		Commands.Run("tap " + answer);
		Play.Seconds(2);
		Assert.Equal(level, Application.loadedLevel);
		Assert.Equal(quits, Play.Printed("app: quit"));
		Assert.Equal(quits, gameplayDirector.STATICgamePaused);
		Assert.Equal(quits ? 0f : 1f, Time.timeScale);
	}

	[Fact]
	public void TheSoundButtonMutesAndUnmutesAndTheMusicFollows()
	{
		Begin();
		// The music plays from GameDirector's AudioSource at 0.5. Muting sets it to 0 and unmuting
		// puts the 0.5 back.
		AudioSource music = GameObject.Find("GameDirector").audio;
		Assert.Equal(0.5f, music.volume);
		Commands.Run("tap-on soundButton");
		Play.Seconds(0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("_MasterMusicVolume"));
		Assert.True(AudioListener.pause);
		Assert.Equal(0f, music.volume);
		Commands.Run("tap-on soundButton");
		Play.Seconds(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("_MasterMusicVolume"));
		Assert.False(AudioListener.pause);
		Assert.Equal(0.5f, music.volume);
	}

	[Fact]
	public void DayOrNightSwitchesOnTheResultsPageAndIsKept()
	{
		Begin();
		// FireR1 does nothing during play; it switches day and night only on the results page.
		Commands.Run("tap FireR1");
		Assert.True(DayOrNightManager.static_isDay);
		Results();
		Commands.Run("tap FireR1");
		Assert.False(DayOrNightManager.static_isDay);
		Assert.Equal("skyNight", GameObject.Find("bgSky").renderer.sharedMaterial.mainTexture.name);
		Assert.True(GameObject.Find("sun") == null && GameObject.Find("stars") != null);
		Commands.Run("tap-on Retry");
		Play.Seconds(2);
		// The second "loaded 3" shows that Retry reloaded the level, and the night sky and trunks
		// are kept across it.
		Assert.Equal(2, Engine.Printed.Count(l => l.Contains("scene: loaded 3")));
		Assert.Equal("skyNight", GameObject.Find("bgSky").renderer.sharedMaterial.mainTexture.name);
		Assert.Equal("trunkNight", GameObject.Find("treeTrunkLeft").renderer.sharedMaterial.name);
	}

	[Fact]
	public void OnGameStickTheTouchButtonsGoFire1StartsAndThePlayAreaNarrows()
	{
		Begin("gamestick");
		// On the "gamestick" platform the touch buttons are removed, the play area is 6 wide and
		// the bird's drag is 12.
		Assert.True(GameObject.Find("GuiButtA") == null && GameObject.Find("GuiButtB") == null);
		Assert.Equal(6f, PlayerCharacter.use.gameAreaWidth);
		Assert.Equal(12f, PlayerCharacter.use.rigidbody.drag);
		// Fire1 starts the run without a nudge.
		Commands.Run("tap Fire1");
		Assert.True(gameplayDirector.use.gameHasStarted);
		Assert.False(GameObject.Find("treeTrunkLeft").GetComponent<UVanimTrunks>().enabled);
		// Holding right for four seconds leaves the bird at x 6, the edge of the narrowed area.
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(4);
		Assert.Equal(6f, PlayerCharacter.mPlayerPosX);
		Assert.False(Play.Printed("everyplay: start recording"));
	}

	[Fact]
	public void EveryplayRecordsThePlayAndTheShareButtonPlaysItBackWithTheScore()
	{
		Begin();
		Nudge();
		Play.Seconds(1);
		// Recording is on within a second of the nudge.
		Assert.True(Everyplay.SharedInstance.IsRecording());
		Until(() => gameplayDirector.static_playerHasDied);
		Play.Seconds(5);
		Commands.Run("tap Fire1");
		Play.Seconds(8);
		Commands.Run("tap-on everyplayShare");
		Play.Seconds(1);
		// The share button attaches seed 4's score of 2 before playing the recording back.
		Assert.True(Play.Printed("everyplay: metadata score = 2"));
		Assert.True(Play.Printed("everyplay: play last recording"));
		Assert.False(Everyplay.SharedInstance.IsRecording());
	}

	[Fact]
	public void TrunksRowsCatTrailAndShadowFollowTheBird()
	{
		Begin();
		Transform bird = GameObject.FindWithTag("Player").transform, rows = GameObject.Find("Branches").transform, cat = GameObject.Find("SkippyCat").transform;
		Material bark = GameObject.Find("treeTrunkLeft").renderer.sharedMaterial;
		Vector2 offset = bark.mainTextureOffset;
		// The start positions are taken before the run, while the trunks, rows and cat still move
		// with the bird.
		float rowsY = rows.position.y, catY = cat.position.y, birdY = bird.position.y;
		Play.Seconds(0.5f);
		Assert.NotEqual(offset, bark.mainTextureOffset);
		Assert.InRange(rows.position.y - rowsY, bird.position.y - birdY - 2f, bird.position.y - birdY + 2f);
		Assert.InRange(cat.position.y - catY, bird.position.y - birdY - 2f, bird.position.y - birdY + 2f);
		Assert.Equal(0f, bird.position.z);
		// The trail's alpha is derived from moveYForce. For example, a force of 40 gives (40 - 8)
		// / 64 / 2 = 0.25, compared to two places.
		float alpha = (PlayerCharacter.use.moveYForce - 8f) / 64f / 2f;
		Assert.Equal(alpha, GameObject.Find("birdTrail").renderer.material.GetColor("_TintColor").a, 2);
		Assert.InRange(GameObject.Find("playerShadow").transform.localScale.x, 0f, 0.2f);
		Nudge();
		// One frame lets the start take effect before the new bark offset and row height are
		// sampled.
		Engine.Step();
		offset = bark.mainTextureOffset;
		rowsY = rows.position.y;
		Play.Seconds(0.5f);
		// Once the run has started the bark stops scrolling and the rows stand still.
		Assert.Equal(offset, bark.mainTextureOffset);
		Assert.Equal(rowsY, rows.position.y);
		Assert.NotNull(cat.GetComponent<OffsetTrackingY>());
		Until(() => gameplayDirector.static_playerHasDied);
		Engine.Step();
		// The cat's OffsetTrackingY is removed within a frame of the death.
		Assert.Null(cat.GetComponent<OffsetTrackingY>());
	}

	[Fact]
	public void TheFeatherDoublerIsOffUntilItsPurchaseIsSaved()
	{
		Begin("ios", 0);
		Assert.False(FallingBird_ScoreManager.static_featherDoubler);
		// Buying item 138 only saves its pref. The doubler turns on after the level reloads and
		// reads it.
		gameplayDirector.use.PlayerHasPurchasedIAP("138");
		Assert.Equal(1, PlayerPrefs.GetInt("IAP_Id_138"));
		Application.LoadLevel("Gameplay Endless");
		Engine.Step(2);
		Assert.True(FallingBird_ScoreManager.static_featherDoubler);
		// From 0 feathers, one added feather counts as 2.
		FallingBird_ScoreManager.STATICaddFeatherPoints(1);
		Assert.Equal(2, FallingBird_ScoreManager.static_feathersCollected);
	}

	// Yes on the quit prompt loads the title, No resumes the play.
	[Theory]
	[InlineData("No", 3)]
	[InlineData("Yes", 2)]
	public void EscapeAsksQuitToMenuYesLoadsTheTitleAndNoResumes(string answer, int level)
	{
		Begin();
		// Escape is tapped at most five times and stops as soon as time halts, so an extra tap
		// cannot unpause the game.
		for (int i = 0; i < 5 && Time.timeScale > 0f; i++) Commands.Run("tap escape");
		Assert.Equal(0f, Time.timeScale);
		// One frame lets the GUI draw and print the prompt before the answer is clicked.
		Engine.Step();
		Assert.True(Play.Printed("box 'Quit to Menu?'"));
		Engine.ClickGUI(answer);
		Engine.Step(2);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(level, Application.loadedLevel);
	}

	// Holding Fire1 while pausing with escape leaves the quit prompt open.
	[Fact]
	public void AHeldFireButtonDoesNotAnswerTheQuitPrompt()
	{
		Begin();
		// Fire1 is held from before the pause, so it is down on every frame the prompt is open.
		Input.Set("Fire1", true);
		for (int i = 0; i < 5 && Time.timeScale > 0f; i++) Commands.Run("tap escape");
		Engine.Step(3);
		Assert.True(GameDirectorScript.gamePaused);
		// The game is still paused in level 3, so the held button was not taken as an answer that
		// would load the title.
		Assert.Equal(3, Application.loadedLevel);
	}
}
