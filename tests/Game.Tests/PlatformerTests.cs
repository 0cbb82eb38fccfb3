// Issue 7: the platformer — moving, the stage flow, rivets and the mop, Daleks and deaths, the camera.
using UnityEngine;
using Xunit;

public class PlatformerTests
{
	/// <summary>
	/// Shared by Put and the tests, and set by each call to Stage.
	/// </summary>
	static GameObject player;

	// Starts the stage with a fresh run and plays until the player has spawned and the stage begun.
	static PlatformerController Stage(int difficulty = 1, bool begin = true)
	{
		// These static fields survive scene loads, so each run resets difficulty, lives and hammer
		// mode before loading.
		Director.STATIClevelDifficulty = difficulty;
		PlatformerController.STATIClives = 3;
		PlatformerController.STATIChammerMode = false;
		Play.Start("platformer");
		player = GameObject.FindWithTag("Player");
		// 6.1 s is just after the stage begins at about 6 s (see the Geronimo test).
		if (begin) Play.Seconds(6.1f);
		return player.GetComponent<PlatformerController>();
	}

	/// <summary>
	/// Moves the player and steps one frame, so triggers at the new spot can register.
	/// </summary>
	static void Put(float x, float y) { player.transform.position = new Vector3(x, y, 0f); Engine.Step(); }

	[Fact]
	public void ThePlayerWalksFallsAndLandsAndAHeldJumpGoesHigher()
	{
		var p = Stage();
		Assert.True(p.isGrounded);
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(0.5f);
		Assert.True(player.transform.position.x > 1.5f);
		Input.SetAxis("Horizontal", 0f);
		// Puts the player at (1, 1), lets it settle for 0.3 s and presses Jump. A tap releases
		// after one frame, while a hold keeps Jump down for the 90 sampled frames. Returns the
		// highest y seen.
		float Peak(bool hold)
		{
			Put(1f, 1f);
			Play.Seconds(0.3f);
			Input.Set("Jump", true);
			Engine.Step();
			if (!hold) Input.Set("Jump", false);
			float top = 0f;
			for (int i = 0; i < 90; i++) { Engine.Step(); top = Mathf.Max(top, player.transform.position.y); }
			Input.Set("Jump", false);
			Play.Seconds(0.5f);
			return top;
		}
		float tapped = Peak(false), held = Peak(true);
		Assert.InRange(tapped, 1.5f, 2.5f);
		Assert.True(held > 5f);
		Assert.Equal(1f, player.transform.position.y, 1);
		Assert.True(p.isGrounded);
	}

	// The sonic screwdriver in use takes the player's control away while the stage runs.
	[Fact]
	public void WhileTheSonicScrewdriverIsInUseThePlayerCannotWalk()
	{
		Stage();
		PlatformerController.STATICusingSonicScrewdriver = true;
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(0.5f);
		Input.SetAxis("Horizontal", 0f);
		// The player stays at the spawn point, x 0.
		Assert.Equal(0f, player.transform.position.x, 1);
	}

	[Fact]
	public void WalkingIntoTheCratePushesIt()
	{
		Stage();
		float start = GameObject.Find("Crate").transform.position.x;
		Input.SetAxis("Horizontal", -1f);
		Play.Seconds(0.8f);
		Assert.True(GameObject.Find("Crate").transform.position.x < start - 0.5f);
	}

	[Fact]
	public void AJumpPassesUpThroughTheOneWayPlatformAndStandsOnIt()
	{
		var p = Stage();
		Put(12f, 1f);
		Play.Seconds(0.2f);
		Input.Set("Jump", true);
		Play.Seconds(0.6f);
		Input.Set("Jump", false);
		Play.Seconds(1f);
		// The platform top is at y 4, and the jump is worth a 100-point popup.
		Assert.Equal(4f, player.transform.position.y, 1);
		Assert.True(p.isGrounded);
		Assert.True(Play.Printed("scorePopup(Clone): 100"));
	}

	[Fact]
	public void GeronimoBeginsTheStageAndTheSpawnBringsThePlayerIn()
	{
		var p = Stage(begin: false);
		Play.Seconds(5.9f);
		Assert.False(Director.STATICstageHasBegun);
		// Until about 6 s the player waits at x -40. After Geronimo it is brought in to x 0.
		Assert.Equal(-40f, player.transform.position.x, 1);
		Play.Seconds(0.2f);
		Assert.True(Play.Printed("txtPopup(Clone): Geronimo!"));
		Assert.True(Director.STATICstageHasBegun);
		Assert.Equal(0f, player.transform.position.x, 1);
	}

	[Fact]
	public void RivetsScoreCountAndOpenTheExitWhichEndsTheStageIntoTheNextLevel()
	{
		Stage(2);
		var zone = GameObject.Find("EndZone").GetComponent<BoxCollider>();
		var key = GameObject.Find("keyRivet");
		Put(19f, 1f);
		Play.Seconds(0.3f);
		// Standing on the key rivet for 0.3 s before the others are taken collects nothing.
		Assert.Equal(0, Director.STATICrivetCount);
		Assert.True(key != null);
		Put(24f, 1f);
		Play.Seconds(1f);
		Assert.False(zone.enabled);
		Assert.False(Director.STATICstageEnd);
		foreach (float x in new[] { 2f, 3f, 4f, 5f, 6f, 7f, 15f }) Put(x, 1f);
		Put(12f, 4f);
		Engine.Step();
		// Eight rivets at 100 each give 800, and the exit opens after these eight, before the key
		// rivet is taken.
		Assert.Equal(8, Director.STATICrivetCount);
		Assert.Equal(800, ScoreManager.STATICpointsTotal);
		Assert.True(zone.enabled);
		Put(19f, 1f);
		Assert.Equal(9, Director.STATICrivetCount);
		// Leaving and re-entering the key rivet during its wait does not collect it again.
		Put(17f, 1f);
		Engine.Step();
		int score = ScoreManager.STATICpointsTotal;
		Put(19f, 1f);
		Engine.Step();
		Assert.Equal(score, ScoreManager.STATICpointsTotal);
		Put(24f, 1f);
		Play.Seconds(1f);
		Assert.True(Director.STATICstageHasEnded);
		Assert.True(PlatformerController.STATICusingSonicScrewdriver);
		// Eleven seconds after the stage ends, the same level reloads with the difficulty raised
		// from 2 to 3.
		Play.Seconds(11f);
		Assert.Equal("platformer", Application.loadedLevelName);
		Assert.Equal(3, Director.STATIClevelDifficulty);
		Assert.False(Director.STATICstageHasEnded);
		Play.Seconds(6.5f);
		Assert.False(GameObject.FindWithTag("Player").GetComponent<PlatformerController>().sonicScrewdriver.gameObject.activeSelf);
	}

	[Fact]
	public void OnAStandardStageStandingGroundedInTheExitEndsIt()
	{
		Stage(begin: false);
		// Set before the stage begins, so this stage ends by standing in the exit rather than
		// through rivets.
		GameObject.Find("Director").GetComponent<Director>().isRivetStage = false;
		Play.Seconds(6.1f);
		// Leaving the exit within a quarter second of standing in it does not end the stage.
		Put(24f, 1f);
		Play.Seconds(0.1f);
		Put(15f, 1f);
		Play.Seconds(0.5f);
		Assert.False(Director.STATICstageHasEnded);
		// At y 6 the player is above the exit and not yet grounded. The stage ends only after
		// landing in the exit.
		Put(24f, 6f);
		Play.Seconds(0.2f);
		Assert.False(Director.STATICstageEnd);
		Play.Seconds(1f);
		Assert.True(Director.STATICstageHasEnded);
		Play.Seconds(7.2f);
		// Difficulty goes from 1 to 2 once the next stage has loaded.
		Assert.Equal(2, Director.STATIClevelDifficulty);
	}

	[Fact]
	public void TheMopGivesHammerModeForItsTimeAndTheHammerKillsADalek()
	{
		var p = Stage();
		Put(8f, 1f);
		Engine.Step();
		Assert.True(PlatformerController.STATIChammerMode);
		Assert.True(GameObject.Find("mop") == null);
		// Hammer mode turns on hammerCollider[2]. The same object is off again once the mode ends.
		Assert.True(p.hammerCollider[2].gameObject.activeSelf);
		GameObject dalek = GameObject.Find("Dalek");
		Put(dalek.transform.position.x - 3f, 1f);
		Input.SetAxis("Horizontal", 1f);
		Play.Seconds(0.5f);
		Assert.True(dalek == null);
		// Exactly one 500-point popup shows that the kill scored once.
		Assert.Single(Engine.Printed, l => l.Contains("scorePopup(Clone): 500"));
		Assert.NotNull(GameObject.Find("deadDalek(Clone)"));
		// Hammer mode has ended less than about 5.6 s after the pickup.
		Play.Seconds(5f);
		Assert.False(PlatformerController.STATIChammerMode);
		Assert.False(p.hammerCollider[2].gameObject.activeSelf);
	}

	// Two hammer heads that hit a Dalek in the same step score its kill once.
	[Fact]
	public void TheHammerUnderADalekKillsItOnce()
	{
		Stage();
		Put(8f, 1f);
		Engine.Step();
		Put(GameObject.Find("Dalek").transform.position.x, 1f);
		Play.Seconds(0.1f);
		Assert.Single(Engine.Printed, l => l.Contains("scorePopup(Clone): 500"));
	}

	[Fact]
	public void TheDeathZoneCostsALifeWithInvincibilityAndARespawn()
	{
		var p = Stage();
		Put(-8f, 1f);
		Play.Seconds(0.6f);
		Assert.Equal(2, p.lives);
		Assert.True(p.invincible);
		Assert.False(GameObject.Find("lifeIcon2").renderer.enabled);
		Assert.NotNull(GameObject.Find("deadDoctor(Clone)"));
		Assert.Equal(-40f, player.transform.position.x, 1);
		Play.Seconds(0.1f);
		Renderer quad = p.charQuad[0].renderer;
		bool seenHidden = false;
		// The player flashes while invincible: at least one of 30 frames has the quad hidden.
		for (int i = 0; i < 30; i++) { Engine.Step(); seenHidden |= !quad.enabled; }
		Assert.True(seenHidden);
		Play.Seconds(2f);
		Assert.Equal(0f, player.transform.position.x, 1);
		Play.Seconds(1f);
		Assert.False(p.invincible);
		Assert.True(quad.enabled);
	}

	[Fact]
	public void WithNoLivesLeftGameOverShowsAndTheHighscoreScreenLoads()
	{
		var p = Stage();
		GameObject box = GameObject.Find("Director").GetComponent<Director>().gameoverBox.gameObject;
		// With no lives left, the death leads to game over instead of a respawn.
		p.lives = 0;
		Put(-8f, 1f);
		Play.Seconds(0.6f);
		Assert.True(Director.STATICdoctorHasDied);
		Assert.False(box.activeSelf);
		Play.Seconds(2f);
		Assert.True(box.activeSelf);
		Play.Seconds(4f);
		Assert.Equal("HighscoreScreen", Application.loadedLevelName);
	}

	[Fact]
	public void RunningOutOfTimeShowsOuttaTimeAndRestartsTheStageWithALifeLess()
	{
		Stage();
		// With one unit of time bonus left, time runs out within 1.2 s.
		GameObject.Find("HUD").GetComponent<ScoreManager>().timebonus = 1;
		Play.Seconds(1.2f);
		Assert.True(Play.Printed("GameOverText: Outta Time!"));
		// The static life count drops to 2 and carries into the reloaded stage.
		Assert.Equal(2, PlatformerController.STATIClives);
		Play.Seconds(4f);
		Assert.Equal("platformer", Application.loadedLevelName);
		Assert.Equal(2, GameObject.FindWithTag("Player").GetComponent<PlatformerController>().lives);
	}

	[Fact]
	public void ASeeingDalekWarnsAndFiresItsLaser()
	{
		Stage(3);
		GameObject dalek = GameObject.Find("Dalek");
		var visual = dalek.GetComponent<Dalek>().visualContact.gameObject;
		Assert.False(visual.activeSelf);
		// At two units from a difficulty-3 Dalek, the player is seen on the next step.
		Put(dalek.transform.position.x - 2f, 1f);
		Engine.Step();
		Assert.True(visual.activeSelf);
		Play.Seconds(2.1f);
		// The laser particles play by 2.1 s, and the bullet appears by about 3.1 s.
		Assert.True(dalek.GetComponent<Dalek>().laserGunParticleSystem.particleSystem.isPlaying);
		Assert.Null(GameObject.Find("laserBullet(Clone)"));
		Play.Seconds(1f);
		Assert.NotNull(GameObject.Find("laserBullet(Clone)"));
		Put(-20f, 1f);
		Play.Seconds(0.1f);
		Assert.False(visual.activeSelf);
	}

	[Fact]
	public void ADalekDropsAGrenadeOnThePlayerThatExplodesAndCostsALife()
	{
		// At difficulty 5, a Dalek three units away drops a grenade within 0.2 s. It explodes
		// within a further second and costs a life.
		var p = Stage(5);
		GameObject dalek = GameObject.Find("Dalek");
		Put(dalek.transform.position.x - 3f, 1f);
		Play.Seconds(0.2f);
		Assert.NotNull(GameObject.Find("grenade(Clone)"));
		Play.Seconds(1f);
		Assert.Null(GameObject.Find("grenade(Clone)"));
		Assert.Equal(2, p.lives);
		Play.Seconds(1.2f);
		Assert.Null(GameObject.Find("grenadeBlast(Clone)"));
	}

	[Fact]
	public void TheCameraFollowsThePlayer()
	{
		Stage();
		Transform cam = Camera.main.transform;
		Put(12f, 1f);
		Play.Seconds(2f);
		// The camera tracks the player's x to the nearest unit and keeps z at -15, and the sky
		// follows on x.
		Assert.Equal(12f, cam.position.x, 0);
		Assert.Equal(-15f, cam.position.z, 1);
		Assert.Equal(12f, GameObject.Find("CameraTarget").transform.position.x, 1);
		Assert.Equal(12f, GameObject.Find("Sky").transform.position.x, 0);
	}
}
