// Issue 9: press to start, instructions, the local and online highscore screen, the info panel.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class HighscoreTests : IDisposable
{
	/// <summary>
	/// xUnit builds a new instance for each test, so this clears the static fetch flags that a
	/// previous test's fetch may have left set.
	/// </summary>
	public HighscoreTests() { Highscore.STATICdatabaseLoading = Highscore.STATICdatabaseRetrieved = false; }
	/// <summary>
	/// The server address and the score total are static, so they are reset after each test for the
	/// next one.
	/// </summary>
	public void Dispose() { Options.ScoresServer = null; ScoreManager.STATICpointsTotal = 0; }

	/// <summary>
	/// Holds the button for one frame and releases it for one frame, so code that looks for a press
	/// sees exactly one.
	/// </summary>
	static void Tap(string button) { Input.Set(button, true); Engine.Step(); Input.Set(button, false); Engine.Step(); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	// The scores server answers on another thread: frames go on until it has.
	static void Until(Func<bool> done) { for (int i = 0; i < 400 && !done(); i++) { Engine.Step(); Thread.Sleep(5); } }

	/// <summary>
	/// With nothing sent yet, the first play goes to the instructions. With 4200 already sent,
	/// Fire1 goes straight to the arena.
	/// </summary>
	[Theory]
	[InlineData(0, "_Instructions")]
	[InlineData(4200, "arena")]
	public void PressToStartSpringsInAndFire1LoadsTheFirstPlayOrTheNextLevel(int sent, string level)
	{
		LocalHighscoresManager.STATIChighestHighScoreSent = sent;
		Play.Start("pressToStart");
		GameObject button = GameObject.Find("pressToStart");
		// This press comes while the button is still springing in. The level is still pressToStart
		// 2.2 s later, so the press loaded nothing.
		Tap("Fire1");
		Play.Seconds(1f);
		Assert.True(button.renderer.enabled);
		Assert.True(button.transform.position.y < -3f);
		Play.Seconds(1.2f);
		Assert.Equal(-2f, button.transform.position.y, 2);
		Assert.Equal("pressToStart", Application.loadedLevelName);
		Tap("Fire1");
		// The second press hides the button at once, and the next level loads within 1.1 s.
		Assert.False(button.renderer.enabled);
		Play.Seconds(1.1f);
		Assert.Equal(level, Application.loadedLevelName);
	}

	[Fact]
	public void InstructionPanesSlideInOneByOneWithTheirDelaysThenTheStartButtonIsFired()
	{
		Play.Start("_Instructions");
		Transform director = GameObject.Find("instructionsDirector").transform;
		Engine.Step(2);
		Assert.NotNull(GameObject.Find("instructionPane0"));
		Assert.Null(GameObject.Find("instructionPane1"));
		// The director slides to x 0 within about 1.1 s, while only pane 0 exists.
		Play.Seconds(1.1f);
		Assert.Equal(0f, director.position.x, 1);
		Play.Seconds(2.6f);
		Assert.Null(GameObject.Find("instructionPane1"));
		Play.Seconds(0.6f);
		Assert.NotNull(GameObject.Find("instructionPane1"));
		Play.Seconds(13f);
		Assert.Null(GameObject.Find("instructionPane2"));
		Assert.NotNull(GameObject.Find("instructionPane4"));
		// After all panes have appeared, the start button stays hidden until the director has
		// moved off to x -200.
		Assert.False(GameObject.Find("pressToStart").renderer.enabled);
		Play.Seconds(2f);
		Assert.Equal(-200f, director.position.x, 1);
		Assert.True(GameObject.Find("pressToStart").renderer.enabled);
	}

	[Fact]
	public void TheInstructionsButtonOpensTheInstructionsAndTheSkipButtonSlidesInAndStartsTheGame()
	{
		Play.Start("pressToStart");
		Commands.Run("click instructionsButton");
		Play.Seconds(0.3f);
		Assert.Equal("_Instructions", Application.loadedLevelName);
		GameObject skip = GameObject.Find("skipButton");
		Assert.False(skip.guiTexture.enabled);
		Play.Seconds(2.1f);
		Assert.True(skip.guiTexture.enabled);
		Play.Seconds(1.6f);
		Commands.Run("click skipButton");
		Play.Seconds(1.1f);
		Assert.Equal("arena", Application.loadedLevelName);
		// Play.Printed("exception") confirms that nothing logged an exception along the way.
		Assert.False(Play.Printed("exception"));
	}

	[Fact]
	public void ARankingScoreAsksForANameThatIsSavedAndKeptInTheTable()
	{
		// The stored table starts at 5000, and a 4500 already holds place 2. The new 4500 goes in
		// at place 3, below the equal score, and 4000 moves to place 4.
		ScoreManager.STATICpointsTotal = 4500;
		Play.Start("HighscoreScreen");
		Assert.Equal(5000, PlayerPrefs.GetInt("HighScore Score 1"));
		Engine.Step();
		// An Enter before any letter saves nothing.
		Input.Type("\n");
		Engine.Step();
		Assert.False(PlayerPrefs.HasKey("LastHighscoreName"));
		// "!" is refused, "x" is removed by the backspace, and "ABCDEFG" makes the name 11
		// characters long. It is cut to 10, giving "Ann3ABCDEF".
		Input.Type("Ann3!x\bABCDEFG");
		Engine.Step();
		Assert.StartsWith("AceR\nNovaK\nAnn3ABCDEF", Text("localName"));
		Input.Type("\n");
		Engine.Step();
		Assert.Equal("Ann3ABCDEF", PlayerPrefs.GetString("HighScore Name 3"));
		Assert.Equal(4500, PlayerPrefs.GetInt("HighScore Score 3"));
		Assert.Equal(4000, PlayerPrefs.GetInt("HighScore Score 4"));
		Assert.StartsWith("1\n2\n3\n", Text("localRank"));
		Assert.StartsWith("5000\n4500\n4500\n4000\n", Text("localScore"));
		ScoreManager.STATICpointsTotal = 0;
		// Reloading with no points shows that the saved name persists, with ZedQ pushed down to
		// fourth place.
		Application.LoadLevel("HighscoreScreen");
		Engine.Step(2);
		Assert.StartsWith("AceR\nNovaK\nAnn3ABCDEF\nZedQ", Text("localName"));
	}

	[Fact]
	public void AScoreThatDoesNotRankShowsTheTableUnchangedAndBringsTheButtons()
	{
		ScoreManager.STATICpointsTotal = 100;
		Play.Start("HighscoreScreen");
		Play.Seconds(2f);
		// Every name ends in "\n", so splitting gives one more piece than there are names. Twelve
		// pieces minus one means eleven rows.
		Assert.Equal(11, Text("localName").Split('\n').Length - 1);
		Assert.EndsWith("RexN\nSkyL\n", Text("localName"));
		Assert.False(PlayerPrefs.HasKey("LastHighscoreName"));
		Assert.True(GameObject.Find("buttOK").guiTexture.enabled);
		Assert.True(GameObject.Find("buttONLINE").guiTexture.enabled);
		Assert.False(GameObject.Find("buttLOCAL").guiTexture.enabled);
	}

	[Fact]
	public void ANewBestIsPostedAndTheFetchedTableShowsInTheColumnsAndTheOnlineWindow()
	{
		using (var server = new OnlineScoresServer())
		{
			Options.ScoresServer = server.Url;
			ScoreManager.STATICpointsTotal = 6000;
			Play.Start("HighscoreScreen");
			// Typing starts only after the first fetch has finished.
			Until(() => !Highscore.STATICdatabaseLoading);
			Input.Type("Cy\n");
			Until(() => Text("onlineName").StartsWith("Cy\n"));
			Assert.Equal(6000, PlayerPrefs.GetInt("HighestHighScoreSent"));
			Assert.StartsWith("6000\n0\n", Text("onlineScore"));
			Assert.StartsWith("1\n2\n", Text("onlineRank"));
			Play.Seconds(2f);
			// The online window is drawn only after buttONLINE is clicked.
			Assert.False(Play.Printed("window 'Universal High Scores'"));
			Commands.Run("click buttONLINE");
			Assert.True(Play.Printed("window 'Universal High Scores'"));
			Assert.True(Play.Printed("label 'Cy'"));
			Assert.True(GameObject.Find("buttLOCAL").guiTexture.enabled);
			Assert.False(GameObject.Find("buttONLINE").guiTexture.enabled);
			Commands.Run("click buttLOCAL");
			Assert.True(GameObject.Find("tableOnline").GetComponent<OnlineHighscoresManager>().hide);
			Assert.True(GameObject.Find("buttONLINE").guiTexture.enabled);
		}
	}

	// A fetched table of fewer than eleven entries fills the columns with those entries, read once.
	[Fact]
	public void AShortFetchedTableShowsItsEntries()
	{
		Play.Start("HighscoreScreen");
		// Each line holds fields split by '|', and the name is the second field.
		Highscore.STATICScore = "1|Ann|500|a\n2|Bo|300|b\n";
		Highscore.STATICdatabaseRetrieved = true;
		Engine.Step();
		Assert.Equal("Ann\nBo\n", Text("onlineName"));
		// The flag is cleared after reading, so the same fetched text is parsed once.
		Assert.False(Highscore.STATICdatabaseRetrieved);
	}

	[Fact]
	public void WhileTheTableLoadsTheOnlineWindowTitleCycles()
	{
		// Port 0 takes a free port. The listener is never asked to accept or answer, so the
		// request gets no reply and the fetch stays in its loading state.
		var silent = new TcpListener(IPAddress.Loopback, 0);
		silent.Start();
		try
		{
			Options.ScoresServer = "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port + "/";
			Play.Start("HighscoreScreen");
			UnityEngine.Random.seed = 3;
			Play.Seconds(2f);
			Commands.Run("click buttONLINE");
			Play.Seconds(3f);
			Assert.True(Highscore.STATICdatabaseLoading);
			// Over 3 s of loading, at least two different titles are drawn.
			Assert.True(Engine.Printed.Where(l => l.Contains("window 'Fetching scores")).Distinct().Count() >= 2);
		}
		finally { silent.Stop(); }
	}

	[Fact]
	public void Fire3AndTheInfoButtonSlideTheInfoPanelInAndOut()
	{
		Play.Start("HighscoreScreen");
		GameObject panel = GameObject.Find("infoPanel");
		Play.Seconds(4f);
		Assert.Equal(12f, panel.transform.position.y, 1);
		Tap("Fire3");
		Play.Seconds(0.6f);
		Assert.Equal(0f, panel.transform.position.y, 1);
		// Opening the panel stops time and removes the local table. Clicking buttINFO slides the
		// panel back to y 12 and restores both.
		Assert.Equal(0f, Time.timeScale);
		Assert.Null(GameObject.Find("tableLocal"));
		Commands.Run("click buttINFO");
		Play.Seconds(1f);
		Assert.Equal(12f, panel.transform.position.y, 1);
		Assert.Equal(1f, Time.timeScale);
		Assert.NotNull(GameObject.Find("tableLocal"));
	}
}
