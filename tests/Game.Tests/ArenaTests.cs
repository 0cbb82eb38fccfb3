// Issue 6: the arena game — rolling and the breach field, captures and chains, stages, the clock, powerups.
using System.Linq;
using UnityEngine;
using Xunit;

public class ArenaTests
{
	// Starts the arena with the game's statics as a fresh run has them; without spawning only the
	// enemies a test places are in play.
	static director StartArena(bool spawning = false)
	{
		Play.Start("arena");
		UnityEngine.Random.seed = 6;
		// Resetting these statics before each test stops a powerup or stage left over from an
		// earlier test in the same process from changing this one; the fixed seed keeps spawn
		// positions repeatable.
		director.STATICenemySpeed = 4f; director.STATICrepelMode = false; director.STATICteleporterMode = false;
		Director.STATICstageHasEnded = false; Director.STATICstageHasBegun = false;
		Object.FindObjectOfType<enemySpawnManager>().enabled = spawning;
		return Object.FindObjectOfType<director>();
	}

	static ballroller Ball { get { return Object.FindObjectOfType<ballroller>(); } }

	// Copies a prefab the way the game's spawners do.
	static GameObject Place(string prefab, Vector3 at)
	{
		// First throws when no object has that name, so a mistyped prefab name fails the test here
		// rather than later.
		Transform original = Engine.AllObjects().First(g => g.name == prefab).transform;
		// The cast is needed because Instantiate is typed to return Object; the 270° turn about x
		// matches the rotation the game's own copies get.
		return ((Transform)Object.Instantiate(original, at, Quaternion.Euler(270, 0, 0))).gameObject;
	}

	// Grows the field, jumps, places enemies while the ball is in the air, and waits for the
	// landing that shows the ring (it goes 2 s after the jump).
	static void JumpAndLand(float growSeconds, System.Action inTheAir = null)
	{
		Play.Seconds(growSeconds);
		Commands.Run("tap Fire1");
		// Enemies are placed 1 s after the tap, while the ball is still in the air, so they cannot
		// touch the field before the landing.
		Play.Seconds(1f);
		inTheAir?.Invoke();
		// The helper returns 1.8 s after the tap; callers wait further before checking captures.
		Play.Seconds(0.8f);
	}

	[Fact]
	public void TheBallRollsItsFieldGrowsWhileGroundedAndEnemiesSpawnUpToTheCapAndWander()
	{
		StartArena(true);
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(1f);
		Input.SetAxis("Horizontal", 0f);
		Assert.True(Ball.transform.position.x > 1f);
		// After one second of rolling the field has not started growing yet; two more seconds
		// later it has.
		Assert.True(Ball.breachSize == 0f);
		Play.Seconds(2f);
		Assert.True(Ball.breachSize > 0f);
		Play.Seconds(11f);
		enemyroller[] enemies = Object.FindObjectsOfType<enemyroller>();
		Assert.Equal(10, director.STATICenemyCountMax);
		// With spawning on, the cap stays at 10 and between 6 and 10 enemies are alive after about
		// 14 s.
		Assert.InRange(enemies.Length, 6, 10);
		// More than half must have moved over 1 unit from their start; with 8 enemies, 8 / 2 is 4,
		// so at least 5 must have wandered.
		Assert.True(enemies.Count(e => (e.transform.position - e.startPos).magnitude > 1f) > enemies.Length / 2);
	}

	// A spawn on an enemy that stands at the spawn point pushes one of them along the floor, not into it.
	[Fact]
	public void AnEnemySpawnedOnAnotherLeavesBothOnTheFloor()
	{
		StartArena();
		Transform first = Place("enemyRed", GameObject.Find("spawnPoint0").transform.position).transform.GetChild(0);
		Play.Seconds(0.5f);
		// The second enemy goes exactly above the first, at y 0.6, so the spawn has to push one of
		// them sideways.
		Place("enemyGreen", new Vector3(first.position.x, 0.6f, first.position.z));
		StepWithEveryEnemyOnTheFloor(60);
	}

	// An enemy the ball comes to rest on is never pushed down through the floor under it.
	[Fact]
	public void AnEnemyUnderTheBallStaysOnTheFloorThroughAGameOfJumps()
	{
		StartArena(true);
		for (int jump = 0; jump < 3; jump++)
		{
			// 246 frames is one grounded-and-jump cycle; the height band 0.4 to 0.7 is checked on
			// every frame, not only at the end.
			StepWithEveryEnemyOnTheFloor(246);
			Commands.Run("tap Fire1");
		}
	}

	static void StepWithEveryEnemyOnTheFloor(int frames)
	{
		for (int frame = 0; frame < frames; frame++)
		{
			Engine.Step();
			// A single enemy sinking below 0.4 or lifted above 0.7 on any frame fails the test at
			// that frame.
			Assert.All(Object.FindObjectsOfType<enemyroller>(), e => Assert.InRange(e.transform.position.y, 0.4f, 0.7f));
		}
	}

	[Fact]
	public void LandingShowsTheRingWhichCapturesByColourScoresAddsSecondsAndCountsTheChain()
	{
		StartArena();
		JumpAndLand(6f, () =>
		{
			// One enemy on each side of the ball, 2 units out, both inside the ring that 6 s of
			// growth gives.
			Place("enemyRed", new Vector3(2f, 0.5f, 0f));
			Place("enemyWhite", new Vector3(-2f, 0.5f, 0f));
		});
		GameObject ring = GameObject.Find("teleportRing");
		Assert.NotNull(ring);
		Assert.True(ring.transform.localScale.x > 6f);
		Play.Seconds(1f);
		Assert.Equal(1, ScoreManager.STATICpointsRedTotal);
		Assert.Equal(1, ScoreManager.STATICpointsWhiteTotal);
		// 260 is the sum of the two popups, 10 for the red and 250 for the white.
		Assert.Equal(260, ScoreManager.STATICpointsTotal);
		Assert.True(Play.Printed("text: scorePopup(Clone): 10") && Play.Printed("text: scorePopup(Clone): 250"));
		Assert.True(Play.Printed("timeAddOn(Clone): +8secs"));
		Assert.Equal(8, Object.FindObjectOfType<CountdownTimer>().TEMPadditionalSeconds);
		Play.Seconds(2f);
		// Two captures from one landing are reported as an x2 chain, and both enemies are gone
		// afterwards.
		Assert.True(Play.Printed("x2 saved!"));
		Assert.Empty(Object.FindObjectsOfType<enemyroller>());
		Play.Seconds(3f);
		// The high score is written after the run ends, about 5 s after the captures.
		Assert.Equal(260, PlayerPrefs.GetInt("HighScore"));
	}

	[Theory]
	[InlineData(0.5f, false)]
	[InlineData(3.5f, true)]
	public void AJumpWithNoEnemyInTheRingCapturesNothing(float growSeconds, bool ring)
	{
		StartArena();
		JumpAndLand(growSeconds);
		// After 0.5 s of growth no ring and no vent sound appear; after 3.5 s both do, but with
		// nothing inside it no points are scored.
		Assert.Equal(ring, GameObject.Find("teleportRing") != null);
		Assert.Equal(ring, Play.Printed("sound: vent"));
		Play.Seconds(3f);
		Assert.Equal(0, ScoreManager.STATICpointsAllTotal);
		Assert.False(Play.Printed("saved!"));
	}

	[Fact]
	public void AnEnemyTouchingTheFieldShakesTheCameraAndEndsTheGame()
	{
		StartArena();
		Play.Seconds(5f);
		// Placed 1.2 units from the ball after 5 s of growth, so the enemy is already touching the
		// field.
		Place("enemyBlue", Ball.transform.position + new Vector3(1.2f, 0f, 0f));
		Engine.Step(3);
		// Within three frames an iTween appears on the camera and control is lost, before any
		// score.
		Assert.NotNull(Camera.main.GetComponent<iTween>());
		Assert.False(director.canControl);
		Assert.Equal(0, ScoreManager.STATICpointsAllTotal);
		Play.Seconds(2.5f);
		Assert.True(Play.Printed("text: txtPopupGameover(Clone): Game Over!"));
		Play.Seconds(6f);
		Assert.Equal("HighscoreScreen", Application.loadedLevelName);
	}

	[Theory]
	[InlineData(3, true)]
	[InlineData(2, false)]
	public void TheStageCompletesOnlyWhenEveryColourMeetsItsQuota(int whites, bool completes)
	{
		director d = StartArena();
		string[] colours = { "Red", "Green", "Blue", "Purple", "Orange", "White" };
		JumpAndLand(9f, () =>
		{
			int n = 0;
			foreach (string colour in colours)
				for (int i = 0; i < (colour == "White" ? whites : 3); i++, n++)
					Place("enemy" + colour, new Vector3(-6f + 1.5f * (n % 9), 0.5f, n < 9 ? 2f : -2f));
		});
		Play.Seconds(1f);
		// 15 is five colours times 3, plus the whites.
		Assert.Equal(15 + whites, ScoreManager.STATICpointsAllTotal);
		Play.Seconds(4f);
		Assert.Equal(completes, Play.Printed("Stage Complete!"));
		// On completion the stage moves to 2, the colour totals reset, and the quota and cap rise
		// by one (3 to 4, 10 to 11); otherwise all of them stay as they were.
		Assert.Equal(completes ? 2 : 1, d.stageNumber);
		Assert.Equal(completes ? 0 : 3, ScoreManager.STATICpointsRedTotal);
		Assert.Equal(completes ? 4 : 3, director.STATICenemiesNeeded);
		Assert.Equal(completes ? 11 : 10, director.STATICenemyCountMax);
		Assert.Equal(completes, Play.Printed("-Level Up!-") && Play.Printed("-Stage 2-\nYou need 4 of each colour"));
	}

	[Fact]
	public void TheClockCountsDownAddsBonusTicksAndAtZeroEndsTheGameAndLoadsTheNextLevel()
	{
		StartArena();
		CountdownTimer clock = Object.FindObjectOfType<CountdownTimer>();
		clock.countDownSeconds = 14;
		Play.Seconds(1.5f);
		// 14 s minus 1.5 s leaves 12.5 s, which the test expects to read as 0:12.
		Assert.Equal("0:12", CountdownTimer.STATICTimeLeft);
		clock.gameObject.SendMessage("AddOnSeconds", 2);
		Play.Seconds(1f);
		// With 2 s added, 14 + 2 − 2.5 leaves 13.5 s, shown as 0:13; no tick has sounded yet at
		// that point.
		Assert.Equal("0:13", CountdownTimer.STATICTimeLeft);
		Assert.False(Play.Printed("sound: tick"));
		Play.Seconds(3f);
		Assert.True(Play.Printed("sound: tick"));
		// By now the clock is past zero, so it is time-up, control is off and both end sounds and
		// the popup have appeared.
		Play.Seconds(12f);
		Assert.True(clock.timeUp);
		Assert.False(director.canControl);
		Assert.True(Play.Printed("Time Out!") && Play.Printed("sound: tock"));
		Play.Seconds(6f);
		Assert.Equal("HighscoreScreen", Application.loadedLevelName);
	}

	[Fact]
	public void TheHudShowsTheClockThePowerupTheQuotaAndThePoints()
	{
		StartArena();
		System.Func<string, string> text = name => GameObject.Find(name).GetComponent<TextMesh>().text;
		Play.Seconds(1.5f);
		Assert.Equal("1:58", text("hudClock"));
		Assert.Equal("Need:03", text("hudEnemiesNeeded"));
		Object.FindObjectOfType<director>().SendMessage("ActivatePowerup02");
		Play.Seconds(1f);
		Assert.Equal("Shield", text("hudPowerupName"));
		Assert.Equal("7.0secs", text("hudPowerupSeconds"));
		Assert.Equal(ScoreManager.STATICpointsToShow, text("hudPoints"));
		// The saved-points display is zero-padded to three digits.
		Assert.Equal("000", text("hudPointsSaved"));
	}

	[Theory]
	[InlineData(1, "-Slow Down!-", "Freeze", "0.1 False False False")]
	[InlineData(2, "-Shield Up!-", "Shield", "4 False False True")]
	[InlineData(3, "-Repel Thee!-", "Repel", "4 True False False")]
	[InlineData(4, "-Teleporter!-", "Teleport", "4 False True False")]
	public void ACollectedCrateRunsItsPowerupForItsLifetimeWithItsBarThenEnds(int type, string popup, string name, string effects)
	{
		director d = StartArena();
		GameObject crate = Place("powerupCrate" + type, new Vector3(3f, 6f, 0f));
		Play.Seconds(1.5f);
		Assert.True(Play.Printed("sound: crateLand"));
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(1.5f);
		Input.SetAxis("Horizontal", 0f);
		// Unity's overloaded == makes a destroyed object compare equal to null, which Assert.Null
		// would not detect.
		Assert.True(crate == null);
		Assert.True(Play.Printed(popup));
		Assert.Equal(type, d.powerupType);
		Assert.Equal(name, director.STATICpowerupName);
		Assert.Equal(effects, Effects(d));
		// While the powerup runs, its bar sits within 1 unit of the director's start x; once it
		// ends, the bar is moved more than 20 units out.
		Assert.True(d.powerupHUDContainer.position.x < d.startPos.x + 1f);
		// The extra 0.1 s makes sure the lifetime has fully run out before the check.
		Play.Seconds(d.powerupLifeTime + 0.1f);
		Assert.False(d.powerupIsActive);
		Assert.Equal("-.-", director.STATICpowerupName);
		Assert.Equal("4 False False False", Effects(d));
		Play.Seconds(1f);
		Assert.True(d.powerupHUDContainer.position.x > d.startPos.x + 20f);
	}

	static string Effects(director d)
	{
		// Builds "speed repel teleport shield", e.g. "4 False False False" for the neutral state
		// StartArena sets. It appends " cylinder?" when the teleporter flag and the cylinder's
		// active state disagree, so any such mismatch breaks the equality.
		return director.STATICenemySpeed + " " + director.STATICrepelMode + " " + director.STATICteleporterMode + " " + (d.ruptureGraphic.renderer.sharedMaterial.name == "ruptureShield")
			+ (director.STATICteleporterMode != d.powerupTeleporterCylinder.gameObject.activeSelf ? " cylinder?" : "");
	}

	[Fact]
	public void TheTeleporterCapturesOnContactAsOneChainAndAnotherPowerupEndsIt()
	{
		director d = StartArena();
		Play.Seconds(1f);
		d.gameObject.SendMessage("ActivatePowerup04");
		// The enemies go 3 units from the ball, out of reach of the field, so only the
		// teleporter's contact can capture them.
		Place("enemyGreen", Ball.transform.position + new Vector3(3f, 0f, 0f));
		Place("enemyOrange", Ball.transform.position + new Vector3(-3f, 0f, 2f));
		Play.Seconds(3f);
		Assert.Equal(2, ScoreManager.STATICpointsAllTotal);
		Assert.Equal(2, ScoreManager.STATICpointsChainTotal);
		Assert.True(Play.Printed("sound: chainNote"));
		// SendMessage runs the handler at once, so the teleporter is already off and the speed
		// already 0.1 without a further frame.
		d.gameObject.SendMessage("ActivatePowerup01");
		Assert.False(director.STATICteleporterMode);
		Assert.False(d.powerupTeleporterCylinder.gameObject.activeSelf);
		Assert.Equal(0.1f, director.STATICenemySpeed);
	}
}
