// Boot (level 0) and splash (level 1).
using System;
using System.Collections.Generic;
using System.Linq;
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
		managers.Add<DontDestroyDK>();
		// The controller detector watches for the whole game, so its holder is kept across loads.
		GameObject controllers = Obj("Controllers");
		controllers.Add<DontDestroy>();
		Obj("MOGAdetector", Vector3.zero, controllers.transform).Add<MOGAdetectorJs>();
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
		GameObject services = Obj("GameCenterManagerObj", Vector3.zero, null, "GameCenterManagerObj");
		if (Options.IsIOS) services.Add<GameCenterManager>();
		else if (Options.Platform == "android") services.Add<GooglePlayServicesManager>();
		else if (Options.IsGameStick) GameStickServices(services);
		return services;
	}

	/// <summary>GameStick: the SDK's request object, the response handler with its Inspector values and the game's receiver.</summary>
	static void GameStickServices(GameObject services)
	{
		Obj("GameStickServiceRequests").Add<PlayJamUnity.GameStickServiceRequests>();
		Func<string, Texture2D> art = n => new Texture2D(4, 4) { name = n };
		string[] styles = { "LeaderboardEntryPosition", "LeaderboardEntryName", "LeaderboardEntryText", "AchievementBox", "AchievementHeader",
			"AchievementDescription", "IAPBox", "IAPBoxSelected", "IAPBoxHeader", "IAPBoxDescription", "IAPBoxPrice" };
		services.Add<PlayJamUnity.GameStickServiceResponseHandler>(h =>
		{
			h.MenuSkin = new GUISkin { name = "MenuSkin", customStyles = styles.Select(s => new GUIStyle { name = s }).ToArray() };
			h.gameIconTexture = art("gameIcon"); h.closeButtonTexture = art("closeButton");
			h.nextpageButtonTexture = art("nextpageButton"); h.prevpageButtonTexture = art("prevpageButton");
			h.championTexture = art("champion");
			h.myAchievementsIconMask = art("achievementIconMask"); h.myAchievementsIconLoading = art("achievementIconLoading");
			h.myAchievementsComplete = art("achievementComplete");
			h.myIAP_ItemsIconMask = art("iapIconMask"); h.myIAP_ItemsIconLoading = art("iapIconLoading"); h.myIAP_ItemsComplete = art("iapComplete");
			h.myIAP_isPurchasedStrikethrough = art("iapPurchasedStrikethrough");
			// The shop's three items (ids 136, 137, 138) index these.
			h.myIAP_ItemsIcon = new List<Texture2D> { art("iap136"), art("iap137"), art("iap138") };
			h.IAP_IsConsumable = new bool[3];
			h.IAP_IsPurchased = new bool[3];
		});
		services.Add<GameStickServicesManager>();
		// The GameStick names window (960x540, "Online Leaderboard", parked at 700 like the handler's windows); nothing
		// in the game opens it, so it has an object of its own: on GameCenterManagerObj the handler's open would open it too.
		Obj("leaderboardGUI").Add<leaderboardGUI>(l => { l.MenuSkin = new GUISkin { name = "MenuSkin" }; l.leaderboardColumn = new string[2]; });
	}
}
