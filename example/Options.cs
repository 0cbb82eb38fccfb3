// The start's options: the platform the build is for, the screen, the controllers and the prefs file.
using System;
using UnityEngine;

public static class Options
{
	public static string Platform = "ios";
	public static string PrefsFile = "playerprefs.txt";
	public static int ScreenWidth = 960, ScreenHeight = 640;
	public static string[] Joysticks = new string[0];
	/// <summary>The online scores server the Highscore client is pointed at (--scores URL); the final score a mini-game left (--points N).</summary>
	public static string ScoresServer;
	public static int Points = -1;
	public static int? Seed;

	public static bool IsGameStick { get { return Platform == "gamestick"; } }
	public static bool IsOUYA { get { return Platform == "ouya"; } }
	public static bool IsIOS { get { return Platform == "ios"; } }
	public static bool IsAndroid { get { return !IsIOS; } }

	public static void Parse(string[] args)
	{
		for (int i = 1; i + 1 < args.Length; i += 2)
		{
			string v = args[i + 1];
			switch (args[i])
			{
				case "--platform": Platform = v.ToLowerInvariant(); break;
				case "--screen": string[] wh = v.Split('x'); ScreenWidth = int.Parse(wh[0]); ScreenHeight = int.Parse(wh[1]); break;
				case "--joystick": Joysticks = v.Split(','); break;
				case "--prefs": PrefsFile = v == "none" ? null : v; break;
				case "--scores": ScoresServer = v; break;
				case "--points": Points = int.Parse(v); break;
				case "--seed": Seed = int.Parse(v); break;
				default: throw new ArgumentException("unknown option " + args[i]);
			}
		}
	}

	/// <summary>Puts the options into the engine: screen, platform, controllers, prefs file.</summary>
	public static void Apply()
	{
		Engine.PrefsFile = PrefsFile;
		Screen.width = ScreenWidth; Screen.height = ScreenHeight;
		Application.platform = IsIOS ? RuntimePlatform.IPhonePlayer : RuntimePlatform.Android;
		Input.joystickNames = Joysticks;
		if (Points >= 0) ScoreManager.STATICpointsTotal = Points;
		if (Seed.HasValue) UnityEngine.Random.seed = Seed.Value;
	}
}
