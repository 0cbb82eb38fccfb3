// The start: does the host's part for the game's scripts. It builds a scene the way a scene file
// would, plays the frame loop and feeds it the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length > 0 && args[0] == "scores-server") return ScoresServer(args.Length > 1 ? int.Parse(args[1]) : 8765);
		if (args.Length > 2 && args[0] == "library") { Options.Parse(args[2..]); Library.Run(args[1], args[2]); return 0; }
		if (args.Length == 0 || Scenes.Find(args[0]) < 0)
		{
			Console.Error.WriteLine("usage: example SCENE [--platform ios|android|gamestick|ouya] [--screen WxH] [--joystick NAME] [--prefs FILE] [--scores URL] [--points N] < commands");
			Console.Error.WriteLine("       example scores-server [PORT]   (the online scores server stand-in, until stopped)");
			Console.Error.WriteLine("       example library KEY TEXT [--prefs FILE]   (the library utilities' example)");
			Console.Error.WriteLine("scenes: " + string.Join(", ", Scenes.Names()));
			return 2;
		}
		Options.Parse(args);
		Scenes.Start(args[0]);
		string line;
		while ((line = Console.In.ReadLine()) != null)
			if (!Commands.Run(line)) break;
		return 0;
	}

	static int ScoresServer(int port)
	{
		using (var server = new OnlineScoresServer(port))
		{
			Console.WriteLine("scores server: " + server.Url);
			System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
		}
		return 0;
	}
}
