// Issue 2: boot, splash and transitions, platform adaptation, objects kept across loads, library utilities.
using System;
using UnityEngine;
using Xunit;

public class BootTests
{
	/// <summary>
	/// Counts ConnectAccount calls that reach the tagged object; the splash test expects exactly
	/// one, between 0.4 and 0.6 s.
	/// </summary>
	class Receiver : MonoBehaviour
	{
		public int connects;
		void ConnectAccount() { connects++; }
	}

	[Fact]
	public void BootCopiesThePlatformFlagsAndLoadsTheSplashAfterItsDelay()
	{
		Play.Start("boot", "gamestick");
		// The platform passed to Play.Start is copied into the loader's static flags.
		Assert.True(initialLoader_logic.static_isGameStick);
		Assert.False(initialLoader_logic.static_isIOS);
		Play.Seconds(0.9f);
		// The splash is loaded between 0.9 and 1.1 s.
		Assert.Equal(0, Application.loadedLevel);
		Play.Seconds(0.2f);
		Assert.Equal("splash", Application.loadedLevelName);
	}

	[Fact]
	public void AWideScreenWaitsTheIPad4Delay()
	{
		// At 2048×1536 the load moves later, to between 1.5 and 2.1 s.
		Play.Start("boot", "ios", 2048, 1536);
		Play.Seconds(1.5f);
		Assert.Equal(0, Application.loadedLevel);
		Play.Seconds(0.6f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void SplashConnectsTheAccountShowsTheTransitionAndLoadsTheNextLevel()
	{
		Play.Start("splash");
		var receiver = GameObject.FindWithTag("GameCenterManagerObj").AddComponent<Receiver>();
		Play.Seconds(0.4f);
		Assert.Equal(0, receiver.connects);
		Play.Seconds(0.2f);
		Assert.Equal(1, receiver.connects);
		Play.Seconds(0.5f);
		Assert.True(transitionsManager.STATICtransitionShouldBeShown);
		Assert.True(GameObject.Find("transitionCam").activeSelf);
		Vector3 start = GameObject.Find("transitionPiece0").transform.position;
		Play.Seconds(0.5f);
		// The first piece has moved right 0.5 s after the transition starts, and the title loads
		// about 0.6 s later.
		Assert.True(GameObject.Find("transitionPiece0").transform.position.x > start.x);
		Play.Seconds(0.6f);
		Assert.Equal("title", Application.loadedLevelName);
	}

	[Fact]
	public void TheFlashScreenFadesInHoldsAndHides()
	{
		Play.Start("splash");
		Engine.Step();
		transitionsManager.use.canFlashScreen = true;
		Engine.Step(3);
		GameObject flash = GameObject.Find("flashPlane");
		// Three frames after the flag is set the flash is fully opaque; by 0.5 s it is hidden and
		// its state is back to 0.
		Assert.Equal(1f, flash.renderer.sharedMaterial.color.a);
		Play.Seconds(0.5f);
		Assert.False(flash.activeSelf);
		Assert.Equal(0, transitionsManager.use.myFlashState);
	}

	[Fact]
	public void TheKnifeActMovesOnToTheHighscoreScreenAfterItsDelay()
	{
		Play.Start("knife");
		// The scene is still up at 119 s and switches by 120.1 s.
		Play.Seconds(119f);
		Assert.Equal("knife", Application.loadedLevelName);
		Play.Seconds(1.1f);
		Assert.Equal("HighscoreScreen", Application.loadedLevelName);
	}

	[Theory]
	[InlineData("gamestick", true, 640)]
	[InlineData("ouya", true, 960)]
	[InlineData("ios", false, 960)]
	public void PlatformObjectsAreRemovedAndConsoleButtonsSwapped(string platform, bool console, int width)
	{
		Play.Start("boot", platform);
		Play.Seconds(1.2f);
		Engine.Step();
		Assert.Equal(platform == "gamestick", GameObject.Find("GameStickOnly") != null);
		Assert.Equal(platform != "gamestick", GameObject.Find("GameStickNot") != null);
		Assert.Equal(platform == "ouya", GameObject.Find("OUYAOnly") != null);
		Assert.Equal(console, GameObject.Find("AndroidConsolesOnly") != null);
		Assert.Equal(!console, GameObject.Find("AndroidConsolesNot") != null);
		Assert.Equal(platform == "ios", GameObject.Find("buttonForApple") != null);
		Assert.Equal(platform != "ios", GameObject.Find("buttonForAndroid") != null);
		string texture = GameObject.Find("consoleButton").renderer.sharedMaterial.mainTexture.name;
		Assert.Equal(platform == "gamestick" ? "gameStickButton" : platform == "ouya" ? "ouyaButton" : "touchButton", texture);
		// The screen width after boot is 640 on gamestick and 960 on the others.
		Assert.Equal(width, Screen.width);
	}

	[Theory]
	[InlineData(1920, 1080, 3)]
	[InlineData(960, 640, 1)]
	[InlineData(1024, 768, 2)]
	public void ScreenManagerPutsTheRatioIntoTheScreenType(int w, int h, int type)
	{
		Play.Start("boot", "ios", w, h);
		Assert.Equal(type, ScreenManager.static_screenType);
	}

	[Fact]
	public void AConnectedControllerKeepsTheScreenAwake()
	{
		Play.Start("boot");
		Input.joystickNames = new[] { "MOGA Pro" };
		Engine.Step();
		// One named joystick is enough to keep the screen awake within one step. Once the list is
		// empty, the system setting is back within 2.1 s.
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		Input.joystickNames = new string[0];
		Play.Seconds(2.1f);
		Assert.Equal(SleepTimeout.SystemSetting, Screen.sleepTimeout);
		Assert.False(MOGAdetectorJs.static_connected);
	}

	[Fact]
	public void KeptObjectsSurviveTheLoadWithTheirChildren()
	{
		Play.Start("boot");
		Play.Seconds(1.1f);
		Assert.Equal("splash", Application.loadedLevelName);
		// The detector is still a child of Controllers after the splash loads, while the loader
		// object itself is gone.
		Assert.Same(GameObject.Find("Controllers").transform, GameObject.Find("MOGAdetector").transform.parent);
		Assert.NotNull(GameObject.Find("Managers"));
		Assert.Null(GameObject.Find("initialLoader"));
	}

	/// <summary>
	/// This is an empty subclass, so the tests exercise only the base class's singleton logic.
	/// </summary>
	public class Solo : SingletonMonoBehaviour<Solo> { }

	[Fact]
	public void SingletonMonoBehaviourKeepsTheFirstAndTestCreatesOne()
	{
		Play.Start("boot");
		GameObject idle = new GameObject("idle");
		// The object is inactive, so Test() has to create the instance itself; the test expects it
		// to be named after the type's full name.
		idle.SetActive(false);
		idle.AddComponent<Solo>().Test();
		Solo made = Solo.Instance;
		Assert.Equal(typeof(Solo).FullName, made.name);
		GameObject second = new GameObject("second");
		second.AddComponent<Solo>();
		Engine.Step();
		Assert.Same(made, Solo.Instance);
		// The later duplicate is destroyed within one step, and Instance still returns the first.
		Assert.True(second == null);
	}

	public class Plain { public int score; public string name; }

	[Fact]
	public void PlayerPrefsSerializerNeedsTheSurrogateForAPlainClass()
	{
		Play.Start("boot");
		PlayerPrefsSerializer.bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); // as a fresh start has it
		Assert.Equal(5, PlayerPrefsSerializer.Decode<int>(PlayerPrefsSerializer.Encode(5)));
		// Plain lacks [Serializable], so BinaryFormatter refuses it; ThrowsAny accepts whatever
		// exception type comes out.
		Assert.ThrowsAny<Exception>(() => PlayerPrefsSerializer.Encode(new Plain()));
		// With this flag on, the same plain class round-trips with both fields intact.
		PlayerPrefsSerializer.handleNonSerializable = true;
		Plain back = PlayerPrefsSerializer.Decode<Plain>(PlayerPrefsSerializer.Encode(new Plain { score = 3, name = "bo" }));
		Assert.Equal(3, back.score);
		Assert.Equal("bo", back.name);
	}

	[Fact]
	public void TheLibraryExampleLoadsWhatItSavedAndKeepsTheFirstKeeper()
	{
		Play.Start("boot");
		// One call prints every line checked below: saved and loaded values, a never-saved
		// default, and which keeper survives.
		Library.Run("note", "hi");
		Assert.True(Play.Printed("library: loaded note: 'hi' (2 letters)"));
		Assert.True(Play.Printed("library: loaded notePlain, not [Serializable]: 'hi'"));
		Assert.True(Play.Printed("library: loaded noteNever, never saved: null, the default"));
		Assert.True(Play.Printed("library: keeper1 kept, keeper2 destroyed"));
		Assert.True(Play.Printed("library: Singleton<Counter>: instance 1, again 1"));
	}
}
