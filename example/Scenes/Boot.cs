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
	}

	public static void Splash()
	{
		Obj("DevScreen").Add<DevScreen_logic>();
	}
}
