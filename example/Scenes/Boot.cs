// Boot (level 0) and splash (level 1).
using UnityEngine;

public static partial class Scenes
{
	public static void Boot()
	{
		Obj("initialLoader").Add<initialLoader_logic>(l =>
		{
			l.isGameStick = Options.IsGameStick; l.isOUYA = Options.IsOUYA;
			l.isIOS = Options.IsIOS; l.isAndroid = Options.IsAndroid;
		});
		GameObject managers = Obj("Managers");
		managers.Add<ScreenManager>();
		managers.Add<MOGAdetectorJs>();
		managers.Add<DontDestroyDK>();
	}

	public static void Splash()
	{
		Cam("Main Camera", new Vector3(0f, 0f, -10f), 5f, "MainCamera");
		Obj("DevScreen").Add<DevScreen_logic>();
		TransitionRig();
		PlatformServices();
		// One object for each platform filter, and a console button whose texture is swapped.
		Obj("GameStickOnly").Add<GameStickOnly>();
		Obj("GameStickNot").Add<GameStickNot>();
		Obj("OUYAOnly").Add<OUYAOnly>();
		Obj("OUYANot").Add<OUYANot>();
		Obj("AndroidConsolesOnly").Add<AndroidConsolesOnly>();
		Obj("AndroidConsolesNot").Add<AndroidConsolesNot>();
		GameObject apple = Obj("buttonForApple"), android = Obj("buttonForAndroid");
		Obj("AppleVsAndroid").Add<AppleVsAndroidButtonFight>(f => { f.buttonsForApple = new[] { apple }; f.buttonsForAndroid = new[] { android }; });
		GameObject button = Obj("consoleButton");
		Material mat = button.Look(Color.white).sharedMaterial;
		mat.mainTexture = new Texture2D(4, 4) { name = "touchButton" };
		Obj("buttonSwap").Add<androidConsoleButtSwap>(s =>
		{
			s.materialsToSwap = new[] { mat };
			s.texturesForGameStick = new Texture[] { new Texture2D(4, 4) { name = "gameStickButton" } };
			s.texturesForOUYA = new Texture[] { new Texture2D(4, 4) { name = "ouyaButton" } };
		});
	}

	/// <summary>The object tagged GameCenterManagerObj that play, title and splash send their reports to.</summary>
	public static GameObject PlatformServices()
	{
		return Obj("GameCenterManagerObj", Vector3.zero, null, "GameCenterManagerObj");
	}
}
