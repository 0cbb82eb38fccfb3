// "HighscoreScreen": the local table (three TextMesh columns) with name entry, the online table
// (OnlineHighscoresManager's columns and window, fed by the Highscore client on HighscoreCS), the
// OK / Online / Local buttons (guiButt_SlideInSendMessage), and the info panel (CreditsSlideOnOff) with its button.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the screen in the order its references need: the Highscore client, both tables and
	/// the online manager come before the buttons, and LocalHighscoresManager is added last so that
	/// every field it gets already points at a built object.
	/// </summary>
	public static void HighscoreScreen()
	{
		Cam("Main Camera", new Vector3(0f, 0f, -10f), 5f, "MainCamera");
		GameObject highscoreCS = Obj("HighscoreCS");
		// When Options.ScoresServer is null the URL becomes an empty string rather than null.
		highscoreCS.Add<Highscore>(h => h.serverURL = Options.ScoresServer ?? "");

		GameObject tableLocal = Obj("tableLocal", new Vector3(-4f, 3f, 0f), null, "tableLocal");
		Transform[] localColumns = TableColumns(tableLocal, "local");
		GameObject tableOnline = Obj("tableOnline", new Vector3(4f, 3f, 0f), null, "tableOnline");
		Transform[] onlineColumns = TableColumns(tableOnline, "online");
		tableOnline.Add<OnlineHighscoresManager>(o =>
		{
			o.HighscoreCS = highscoreCS.transform;
			o.highscoreObject = onlineColumns;
			// One offset per online column, in the rank, name, score order that TableColumns
			// returns, with rows lineHeight apart.
			o.columnPos = new[] { new Vector2(20f, 0f), new Vector2(80f, 0f), new Vector2(260f, 0f) };
			o.lineHeight = 30;
			o.WindowTitleFetchingScores = new[] { "Fetching scores", "Fetching scores.", "Fetching scores..", "Fetching scores..." };
		});

		// Created bare so the ONLINE and LOCAL buttons can name it as their target before its
		// manager component is added.
		GameObject manager = Obj("LocalHighscoresManager");
		PressToStart nextLevel = StartButton("nextLevelLoader", new Vector3(0f, -4f, 0f), "pressToStart", "pressToStart", false);
		guiButt_SlideInSendMessage ok = SlideButton("buttOK", new Vector3(0.5f, 0.1f, 0f), nextLevel.gameObject, "ButtonPressed", "GUIbutton-OK");
		// ONLINE and LOCAL send the same SwitchScoreBoards message to the same object; only their
		// place and texture name differ.
		guiButt_SlideInSendMessage online = SlideButton("buttONLINE", new Vector3(0.8f, 0.1f, 0f), manager, "SwitchScoreBoards", "GUIbutton-ONLINE");
		guiButt_SlideInSendMessage local = SlideButton("buttLOCAL", new Vector3(0.2f, 0.1f, 0f), manager, "SwitchScoreBoards", "GUIbutton-LOCAL");
		manager.Add<LocalHighscoresManager>(m =>
		{
			m.onlineHighscoresManager = tableOnline.transform;
			m.highscoreObject = localColumns;
			m.buttOK = ok.transform;
			m.buttONLINE = online.transform;
			m.buttLOCAL = local.transform;
			m.tableLocal = tableLocal.transform;
			m.tableOnline = tableOnline.transform;
		});

		GameObject info = Obj("infoPanel", Vector3.zero);
		info.Look(Color.cyan);
		info.Add<CreditsSlideOnOff>(c => c.offPos = new Vector3(0f, 12f, 0f));
		SlideButton("buttINFO", new Vector3(0.95f, 0.9f, 0f), info, "ShowHide", null, true);
	}

	/// <summary>A table's three TextMesh columns: rank, name and score.</summary>
	static Transform[] TableColumns(GameObject table, string prefix)
	{
		// The three arrays line up by index: names, the x offsets and the result each have three
		// entries, so Score sits 4 to the right of Rank.
		string[] names = { "Rank", "Name", "Score" };
		float[] xs = { 0f, 1f, 4f };
		var columns = new Transform[3];
		for (int i = 0; i < 3; i++)
		{
			columns[i] = Obj(prefix + names[i], new Vector3(xs[i], 0f, 0f), table.transform).transform;
			columns[i].gameObject.Add<TextMesh>();
		}
		return columns;
	}
}
