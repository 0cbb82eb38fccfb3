// Issue 8: the knife-throw game (aim, throw, slow motion, hits and scoring, the turn to mode 1).
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class KnifeTests
{
	/// <summary>
	/// Finds the hand afresh each time, so it always refers to the current scene's hand.
	/// </summary>
	static PlayerControls Hand { get { return GameObject.Find("hand").GetComponent<PlayerControls>(); } }
	static KnifeThrow[] Knives { get { return UnityEngine.Object.FindObjectsOfType<KnifeThrow>(); } }

	static void Begin()
	{
		// The static flag outlives scene loads, so it is reset before each start.
		PlayerControls.STATICwheelcamOff = false;
		Play.Start("knife");
	}

	// Steps (at most max frames) until the hand is in state and its angle on axis (0 pitch, 1 yaw) passes target.
	static void StepUntil(int state, int axis, float target, int max = 400)
	{
		float last = float.NaN;
		for (int i = 0; i < max; i++)
		{
			Engine.Step();
			// Leaving the state resets last, so only a crossing within the state counts.
			if (Hand.myState != state) { last = float.NaN; continue; }
			// DeltaAngle gives the signed shortest difference, so angles near 0 and 360 compare
			// correctly.
			float d = Mathf.DeltaAngle(target, Hand.transform.localEulerAngles[axis]);
			// Returns when the angle is within 1° of the target, or when d has changed sign since
			// the last frame in the state, meaning the swing crossed the target between frames.
			// For example, -3 followed by +2 counts as a crossing.
			if (Mathf.Abs(d) < 1f || (!float.IsNaN(last) && Mathf.Sign(d) != Mathf.Sign(last))) return;
			last = d;
		}
		throw new Exception("the hand never reached state " + state + " at " + target);
	}

	// Locks the swing at yaw, then lets go at pitch (degrees, negative is up), and plays until the knife is done.
	static void Throw(float yaw, float pitch)
	{
		// In state 3 the yaw swings. Holding Fire1 locks it, and state 7 then moves the pitch
		// until the release throws.
		StepUntil(3, 1, yaw);
		Input.Set("Fire1", true);
		StepUntil(7, 0, pitch);
		Input.Set("Fire1", false);
		// Six seconds let the slowed throw finish and the cameras settle.
		Play.Seconds(6f);
	}

	[Fact]
	public void TheHandSwingsFire1LocksItAndReleaseThrowsInSlowMotion()
	{
		Begin();
		Assert.Equal(80f, Camera.main.fieldOfView);
		StepUntil(3, 1, 0f);
		float yaw = Hand.transform.localEulerAngles.y;
		Engine.Step(5);
		Assert.NotEqual(yaw, Hand.transform.localEulerAngles.y);
		Input.Set("Fire1", true);
		Engine.Step(2);
		yaw = Hand.transform.localEulerAngles.y;
		Engine.Step(10);
		Assert.Equal(yaw, Hand.transform.localEulerAngles.y, 3);
		Assert.NotEqual(0f, Hand.transform.localEulerAngles.x);
		Assert.False(GameObject.Find("camCloseup").camera.enabled);
		Input.Set("Fire1", false);
		Engine.Step(10);
		Assert.Single(Knives);
		// The throw runs at a quarter speed under the close-up camera. After 8 s, speed is back to
		// 1 and the field of view has gone from 80 to 48.
		Assert.Equal(0.25f, Time.timeScale, 3);
		Assert.True(GameObject.Find("camCloseup").camera.enabled);
		Assert.Equal(9, Hand.knifeCount);
		Play.Seconds(8f);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(48f, Camera.main.fieldOfView);
	}

	[Fact]
	public void AReleaseWithNothingLockedThrowsNothing()
	{
		Begin();
		Input.Set("Fire1", true);
		// Fire1 is already held before state 3 begins, so nothing gets locked, and the release
		// throws no knife.
		StepUntil(3, 1, 0f);
		Input.Set("Fire1", false);
		Play.Seconds(1f);
		Assert.Empty(Knives);
		Assert.Equal(3, Hand.myState);
		Assert.Equal(10, Hand.knifeCount);
	}

	[Fact]
	public void ThroughTheBalloonIntoARingScoresWithTheBonusAndTheCamerasGoOff()
	{
		Begin();
		Throw(7.5f, -9f);
		Assert.True(GameObject.Find("balloon") == null);
		KnifeThrow knife = Knives.Single();
		Assert.True(knife.hasLanded);
		Assert.Equal("targetWheel", knife.transform.parent.name);
		int points = knife.GetComponentInChildren<KnifeCollider>().pointsToAward;
		Assert.InRange(points, 1, 1000);
		// Popping the balloon on the way adds 25 on top of the ring's points.
		Assert.Equal(points + 25, ScoreManager.STATICpointsTotal);
		Assert.True(Play.Printed("scorePopup(Clone): $" + points + " +$25!"));
		Assert.True(knife.knifeCam == null);
		Assert.False(GameObject.Find("camCloseup").camera.enabled);
	}

	[Fact]
	public void AMissSticksInTheWallTheApprenticeDeflectsAndTheHudCountsTheKnivesLeft()
	{
		Begin();
		Throw(0f, -20f);
		KnifeThrow missed = Knives.Single();
		Assert.True(missed.hasMissed);
		Assert.Equal("Stage", missed.transform.parent.name);
		// This throw, at yaw -18, is aimed at the apprentice, who deflects it.
		Throw(-18f, 0f);
		KnifeThrow deflected = Knives.Single(k => k != missed);
		Assert.True(deflected.hasDeflected);
		Assert.False(deflected.hasLanded);
		Assert.True(Play.Printed("sound: ricochet"));
		Assert.Equal(0, ScoreManager.STATICpointsTotal);
		Assert.False(Play.Printed("scorePopup"));
		// Two knives thrown from ten leave eight.
		Assert.Equal("8", GameObject.Find("hudKnives").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheEmptyHandTurnsTheViewAndModeOneThrowsWhereTheMousePoints()
	{
		Begin();
		for (int i = 0; i < 10; i++)
		{
			// The drumroll must not have played after eight throws, but must have by the end of
			// the ten.
			if (i == 8) Assert.False(Play.Printed("sound: drumroll"));
			Throw(0f, -20f);
		}
		Assert.True(Play.Printed("sound: drumroll"));
		Play.Seconds(4f);
		Assert.Equal(1, Hand.playMode);
		// Mode 1 gives three knives, turns the camera pivot to 180°, widens the view to 100 and
		// hides the aim line.
		Assert.Equal(3, Hand.knifeCount);
		Assert.Equal(180f, GameObject.Find("cameraPivot").transform.eulerAngles.y, 1);
		Assert.Equal(100f, Camera.main.fieldOfView);
		Assert.False(Hand.aimLineObj.gameObject.activeSelf);

		// The mouse is placed on the bottle's screen position, and each press throws there. The
		// first knife breaks the bottle.
		Input.mousePosition = Camera.main.WorldToScreenPoint(GameObject.Find("bottle").transform.position);
		for (int i = 0; i < 3; i++)
		{
			Input.Set("Fire1", true);
			Engine.Step();
			Input.Set("Fire1", false);
			Play.Seconds(2f);
			if (i == 0) Assert.True(GameObject.Find("bottle") == null);
		}
		// The ten earlier knives and the three from mode 1 all remain, making 13.
		Assert.Equal(13, Knives.Length);
		Assert.Contains(Knives, k => k.GetComponentInChildren<KnifeCollider>().bonusPoints == 12);
		Play.Seconds(3.5f);
		Assert.Equal(0, Hand.playMode);
		Assert.Equal(0f, GameObject.Find("cameraPivot").transform.eulerAngles.y, 1);
		Assert.True(Hand.aimLineObj.gameObject.activeSelf);
	}
}
