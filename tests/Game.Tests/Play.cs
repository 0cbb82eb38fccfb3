// What the tests share: start a scene the way the example does, play frames, read what was printed.
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	/// <summary>Starts SCENE with the example's options (platform, screen) and no prefs file.</summary>
	public static void Start(string scene, string platform = "ios", int width = 960, int height = 640)
	{
		Options.Platform = platform; Options.ScreenWidth = width; Options.ScreenHeight = height;
		Options.PrefsFile = null; Options.Joysticks = new string[0];
		Engine.Echo = false;
		Scenes.Start(scene);
	}

	public static void Seconds(float s) { Engine.Step((int)System.Math.Ceiling(s / Engine.FrameTime)); }
	public static bool Printed(string text) { return Engine.Printed.Any(l => l.Contains(text)); }
}
