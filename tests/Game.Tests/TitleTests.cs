// Issue 4: the title screen, its menu pages, settings, links, console menus and UI animations.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
	/// <summary>
	/// The title's reports are recorded by method name in arrival order.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void OpenLeaderboard() { got.Add("OpenLeaderboard"); }
		void OpenAchievements() { got.Add("OpenAchievements"); }
		void ResetAchievements() { got.Add("ResetAchievements"); }
	}

	/// <summary>
	/// Each Title call replaces this receiver, and the tests read it afterwards.
	/// </summary>
	static Receiver receiver;

	// The title started alone, with the statics the boot and earlier scenes would leave set as on a fresh start.
	static void Title(string platform = "ios")
	{
		// These are the statics the boot scene would set. The reset flag is cleared because the
		// settings test leaves it true.
		initialLoader_logic.static_isGameStick = platform == "gamestick";
		initialLoader_logic.static_isOUYA = platform == "ouya";
		AudioListener.volume = 1f; AudioListener.pause = false;
		gameplayDirector.static_wantedGuiButton = 1;
		FallingBird_ScoreManager.static_ResetPlayerPrefs = false;
		Play.Start("title", platform);
		receiver = GameObject.FindWithTag("GameCenterManagerObj").AddComponent<Receiver>();
	}

	/// <summary>
	/// Searching every object also finds inactive ones, which GameObject.Find skips, so activeSelf
	/// can be checked. First throws when no object has the name.
	/// </summary>
	static GameObject Find(string name) { return Engine.AllObjects().First(g => g.name == name); }
	static float X(string name) { return Find(name).transform.position.x; }
	static float Y(string name) { return Find(name).transform.position.y; }
	static int Count(string text) { return Engine.Printed.Count(l => l.Contains(text)); }
	static void Tap(string name) { Commands.Run("tap-on " + name); }

	[Fact]
	public void APressRunsTheStartSequenceOnceAndLoadsThePlayLevel()
	{
		Title();
		Vector2 frame = Find("birdSprite").renderer.sharedMaterial.mainTextureOffset;
		Play.Seconds(1.6f);
		Assert.NotEqual(frame, Find("birdSprite").renderer.sharedMaterial.mainTextureOffset);
		// After 1.6 seconds the logo has settled at 15 and the buttons at -20.
		Assert.Equal(15f, Y("gameLogo"), 1);
		Assert.Equal(-20f, Y("titleButtons"), 1);
		Commands.Run("tap Fire1");
		Play.Seconds(0.5f);
		// The second Fire1 comes mid-sequence and is ignored, so the whoosh sound plays only once.
		Commands.Run("tap Fire1");
		Assert.Equal(60f, Y("gameLogo"), 1);
		Assert.Equal(-60f, Y("titleButtons"), 1);
		Play.Seconds(1.5f);
		Assert.True(Find("skippyCatTitle").GetComponent<skippyCat_Titlescreen>().alreadyCollided);
		Assert.True(Find("launchParticles").activeSelf);
		Assert.Equal("cat1", Find("catSprite").renderer.sharedMaterial.mainTexture.name);
		// The play level loads only about three seconds after the cat's launch.
		Assert.Equal("title", Application.loadedLevelName);
		Play.Seconds(3f);
		Assert.Equal("Gameplay Endless", Application.loadedLevelName);
		Assert.Equal(1, Count("sound: birdWhoosh"));
	}

	[Theory]
	[InlineData("ios", "https://store.example/app/id000000000")]
	[InlineData("android", "market://details?id=com.example.game")]
	public void LeaderboardAwardsAndRateButtons(string platform, string store)
	{
		Title(platform);
		Play.Seconds(2f);
		Tap("buttScores");
		// Rate is ignored while Scores is still busy, so no link opens until the 1.2-second wait
		// has passed.
		Tap("buttRate");
		Assert.Equal(0, Count("url:"));
		Play.Seconds(1.2f);
		Tap("buttRate");
		Play.Seconds(1.2f);
		// Fire4 opens the achievements.
		Commands.Run("tap Fire4");
		Assert.Equal(new[] { "OpenLeaderboard", "OpenAchievements" }, receiver.got);
		Assert.True(Play.Printed("url: " + store));
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void SettingsAndCreditsPagesOpenAndCloseSlidingTheCamera()
	{
		Title();
		Play.Seconds(1.5f);
		Tap("buttSettings");
		Play.Seconds(1.5f);
		Assert.Equal(1, guiPagesManager.use.mainmenuPage);
		// The GUI camera sits at x 0 for the main page, 100 for settings and 200 for credits.
		// Fire1 on settings changes nothing.
		Assert.Equal(100f, X("GUI Cam"), 1);
		Commands.Run("tap Fire1");
		Play.Seconds(1.5f);
		Assert.Equal(100f, X("GUI Cam"), 1);
		Tap("buttCredits");
		Play.Seconds(1.5f);
		Assert.Equal(200f, X("GUI Cam"), 1);
		Assert.True(Find("creditsRoll").activeSelf && Find("creditsBG").activeSelf);
		Assert.True(Play.Printed("text: creditLine(Clone): The Composer"));
		Play.Seconds(1f);
		// The credits roll rises from -45. Fire2 steps back one page at a time, resetting and
		// hiding the roll.
		Assert.True(Y("creditsRoll") > -45f + 8f);
		Commands.Run("tap Fire2");
		Play.Seconds(1.5f);
		Assert.Equal(100f, X("GUI Cam"), 1);
		Assert.False(Find("creditsRoll").activeSelf);
		Assert.Equal(-45f, Y("creditsRoll"), 1);
		Commands.Run("tap Fire2");
		Play.Seconds(1.5f);
		Assert.Equal(0, guiPagesManager.use.mainmenuPage);
		Assert.Equal(0f, X("GUI Cam"), 1);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void TheOptionsRowFoldsAndUnfoldsEveryButton()
	{
		Title();
		Engine.Step(2);
		// The buttons start folded at -26 and unfold to -16, -8 and 0 by 2.6 seconds. Two presses
		// of Options 0.2 seconds apart fold them all and leave the holder at 180 degrees.
		Assert.Equal(-26f, Y("buttDevSite"), 1);
		Play.Seconds(2.6f);
		Assert.Equal(new[] { -16f, -8f, 0f }, new[] { Y("buttFacebook"), Y("buttTwitter"), Y("buttDevSite") });
		Tap("buttOptions");
		Play.Seconds(0.2f);
		Tap("buttOptions");
		Play.Seconds(1f);
		Assert.Equal(new[] { -26f, -26f, -26f }, new[] { Y("buttFacebook"), Y("buttTwitter"), Y("buttDevSite") });
		Assert.Equal(180f, Find("buttOptionsHolder").transform.eulerAngles.z, 1);
	}

	[Fact]
	public void SettingsPageSoundVolumeAndReset()
	{
		Title();
		PlayerPrefs.SetInt("HighScore", 42);
		PlayerPrefs.SetInt("FeathersCollected", 17);
		PlayerPrefs.SetString("playerUniqueId", "p-1");
		// Horizontal on the main page leaves the volume at 1. Fire2 opens settings, where a
		// quarter second of left brings it to about 0.5.
		Input.SetAxis("Horizontal", -1f);
		Play.Seconds(1.5f);
		Assert.Equal(1f, AudioListener.volume);
		Input.SetAxis("Horizontal", 0f);
		Commands.Run("tap Fire2");
		Play.Seconds(1.5f);
		Input.SetAxis("Horizontal", -1f);
		Play.Seconds(0.25f);
		Input.SetAxis("Horizontal", 0f);
		Engine.Step();
		float volume = AudioListener.volume;
		Assert.InRange(volume, 0.45f, 0.55f);
		Assert.Equal(volume, PlayerPrefs.GetFloat("_VolumeSliderVal"));
		// The thumb is placed at volume * 25 - 12.5, so a volume of 0.5 puts it at 0.
		Assert.Equal(volume * 25f - 12.5f, Find("sliderThumb").transform.localPosition.x, 3);
		Tap("buttSound");
		Play.Seconds(0.5f);
		Assert.True(AudioListener.pause);
		Assert.Equal(0, PlayerPrefs.GetInt("_MasterMusicVolume"));
		Assert.Equal("soundOff", Find("buttSound").renderer.sharedMaterial.mainTexture.name);
		Tap("buttReset");
		Play.Seconds(0.5f);
		// The reset removes the score and feathers but keeps playerUniqueId, raises the static
		// flag and sends ResetAchievements once.
		Assert.False(PlayerPrefs.HasKey("HighScore") || PlayerPrefs.HasKey("FeathersCollected"));
		Assert.Equal("p-1", PlayerPrefs.GetString("playerUniqueId"));
		Assert.True(FallingBird_ScoreManager.static_ResetPlayerPrefs);
		Assert.Equal(new[] { "ResetAchievements" }, receiver.got);
	}

	[Fact]
	public void LinkButtonsOpenTheirSitesAndASecondPressOnlyRearms()
	{
		Title();
		Play.Seconds(3f);
		foreach (string b in new[] { "buttFacebook", "buttTwitter", "buttDevSite", "buttLike" }) { Tap(b); Play.Seconds(1.1f); }
		Assert.True(Play.Printed("url: https://twitter.com/ExampleGameStudio"));
		Assert.True(Play.Printed("url: https://www.lorrovel.example/"));
		// buttLike opens the same site as buttFacebook, hence two visits. A third Facebook tap
		// only rearms, and a fourth opens the site again.
		Assert.Equal(2, Count("url: https://www.facebook.com/LorroVel"));
		Tap("buttFacebook");
		Play.Seconds(1.1f);
		Assert.Equal(2, Count("url: https://www.facebook.com/LorroVel"));
		Tap("buttFacebook");
		Play.Seconds(1.1f);
		Assert.Equal(3, Count("url: https://www.facebook.com/LorroVel"));
	}

	[Theory]
	[InlineData("gamestick")]
	[InlineData("ios")]
	public void ConsoleButtonsSlideInWithEmAndShowTheChosenOne(string platform)
	{
		gameplayDirector.static_wantedGuiButton = 1;
		Play.Start("boot", platform);
		Play.Seconds(3.2f);
		Assert.Equal("title", Application.loadedLevelName);
		GameObject row = Find("titleButtons");
		Engine.Step(2);
		bool console = platform == "gamestick";
		// On the "gamestick" platform the row uses iTweenMoveOnOffConsoleOnly and slides in from x
		// -120. Other platforms use iTweenMoveOnOffManual and sit at 0.
		Assert.Equal(console, row.GetComponent<iTweenMoveOnOffConsoleOnly>() != null);
		Assert.Equal(!console, row.GetComponent<iTweenMoveOnOffManual>() != null);
		Assert.Equal(console ? -120f : 0f, row.transform.localPosition.x, 1);
		Play.Seconds(1.6f);
		Assert.Equal(0f, row.transform.localPosition.x, 1);
		if (console)
		{
			Assert.Equal("buttStartChosen", Find("buttStart").renderer.sharedMaterial.mainTexture.name);
			Assert.Equal("buttScoresOff", Find("buttScores").renderer.sharedMaterial.mainTexture.name);
		}
		Commands.Run("tap Fire1");
		Play.Seconds(0.4f);
		// Fire1 moves the console row off to the right and the touch row downward.
		Assert.True(console ? row.transform.localPosition.x > 60f : row.transform.localPosition.y < -40f);
	}

	// An iTweenMoveOnOffConsoleOnly set to end and kill itself still plays its complete sound before the row is gone.
	[Fact]
	public void EmWithAutoKillPlaysItsCompleteSoundBeforeTheRowIsDestroyed()
	{
		Title("gamestick");
		iTweenMoveOnOffConsoleOnly m = Find("titleButtons").GetComponent<iTweenMoveOnOffConsoleOnly>();
		m.autoEnd = m.autoKill = true;
		// The clip is 4410 samples at 44100 Hz, which is one tenth of a second, and it plays 0.2
		// seconds after the tween ends.
		m.sounds[2] = AudioClip.Create("rowGone", 4410, 1, 44100, false, false);
		m.soundDelay[2] = 0.2f;
		Play.Seconds(2.5f);
		// The clip plays exactly once, and the row is destroyed afterwards.
		Assert.Equal(1, Count("sound: rowGone"));
		Assert.Null(GameObject.Find("titleButtons"));
	}

	[Fact]
	public void UIAnimationsRunByThemselves()
	{
		Title();
		Play.Seconds(0.05f);
		// The tagline is typed out letter by letter: "T" after 0.05 seconds and the full line by
		// 1.5 seconds.
		Assert.Equal("T", Find("tagline").GetComponent<TextMesh>().text);
		Assert.Equal(0f, Find("menuBackdrop").renderer.sharedMaterial.color.a);
		Play.Seconds(1.5f);
		Assert.Equal("Tap to fly!", Find("tagline").GetComponent<TextMesh>().text);
		Assert.Equal(Vector3.one, Find("highscoreBubble").transform.localScale);
		Assert.Equal(new Vector3(1f, 1f, 1f), Find("newBadge").transform.localScale);
		Assert.True(Find("welcomePop").activeSelf);
		var alphas = new List<float>();
		// Twelve samples a quarter second apart cover three seconds, enough to see the tap prompt
		// fade below 0.4 and return above 0.9.
		for (int i = 0; i < 12; i++) { Play.Seconds(0.25f); alphas.Add(Find("tapToStart").renderer.sharedMaterial.color.a); }
		Assert.True(alphas.Min() < 0.4f && alphas.Max() > 0.9f);
		Assert.False(Find("welcomePop").activeSelf);
		Assert.Equal(Vector3.zero, Find("newBadge").transform.localScale);
		Assert.Equal(new Vector3(3f, 3f, 1f), Find("growSign").transform.localScale);
		Assert.NotEqual(0f, Find("logoSign").transform.localEulerAngles.z);
		Find("lockedSign").SendMessage("AccessDeniedFire");
		Play.Seconds(0.35f);
		// After AccessDeniedFire the locked sign is back at scale 1 within 0.35 seconds.
		Assert.Equal(1f, Find("lockedSign").transform.localScale.x, 2);
	}

	[Fact]
	public void FollowPathWaitsItsRandomDelayBetweenLoops()
	{
		Title();
		Transform leaf = Find("leaf").transform;
		Play.Seconds(2.05f);
		// The leaf reaches (3, 2) and then (-6, 3). It then rests unchanged for 0.9 seconds of
		// delay, and within 540 frames it has moved more than 1 unit.
		Assert.True(Vector3.Distance(new Vector3(3f, 2f, 0f), leaf.localPosition) < 0.01f);
		Play.Seconds(2.05f);
		Vector3 start = leaf.localPosition;
		Assert.True(Vector3.Distance(new Vector3(-6f, 3f, 0f), start) < 0.01f);
		Play.Seconds(0.9f);
		Assert.Equal(start, leaf.localPosition);
		float farthest = 0f;
		for (int i = 0; i < 540; i++) { Engine.Step(); farthest = Mathf.Max(farthest, Vector3.Distance(start, leaf.localPosition)); }
		Assert.True(farthest > 1f);
	}
}
