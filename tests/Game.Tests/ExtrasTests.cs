// Issue 10: the remaining behaviours, on the extras the example adds to each scene.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExtrasTests
{
	/// <summary>
	/// Looks the object up afresh on every call, so it always reflects the scene that is loaded at
	/// that moment.
	/// </summary>
	static GameObject Go(string name) { return GameObject.Find(name); }

	/// <summary>
	/// Starts the boot scene with the given platform and screen size, then steps until the title
	/// scene has loaded. Two more frames follow so the title scene has had frames to set up its
	/// layout before anything is read.
	/// </summary>
	static void BootToTitle(string platform, int w, int h)
	{
		Play.Start("boot", platform, w, h);
		// The 600-frame cap stops a boot that never reaches the title from hanging the run; the
		// asserts that follow then fail instead.
		for (int i = 0; i < 600 && Application.loadedLevelName != "title"; i++) Engine.Step();
		Engine.Step(2);
	}

	/// <summary>
	/// Each row gives a platform and screen size with the expected logo width, badge texture,
	/// button position and GUI camera sizes. For example, the 1024×768 iOS row expects a logo width
	/// of 2.6, the badge4x3 texture, a portrait size of 13 and a landscape size of 9.
	/// </summary>
	[Theory]
	[InlineData("ios", 1024, 768, 2.6f, "badge4x3", 994f, -8f, 13f, 9f)]
	[InlineData("ios", 1920, 1080, 3.4f, "badgeWide", 994f, -8f, 14f, 7f)]
	[InlineData("gamestick", 960, 640, 3.4f, "badgeAndroid", 1000f, -7f, 10f, 10f)]
	public void LayoutFollowsTheScreenTypeTheOrientationAndThePlatform(string platform, int w, int h, float logoWidth, string badge,
		float buttonX, float buttonY, float portraitSize, float landscapeSize)
	{
		BootToTitle(platform, w, h);
		Assert.Equal(logoWidth, Go("ratioLogo").transform.localScale.x, 3);
		Assert.Equal(badge, Go("ratioBadge").guiTexture.texture.name);
		// The changeGUItextureForRatio component is expected to be gone once the badge texture has
		// been chosen.
		Assert.Null(Go("ratioBadge").GetComponent<changeGUItextureForRatio>());
		Assert.Equal(new Vector3(buttonX, buttonY, 0f), Go("platformButton").transform.position);
		Camera cam = Go("ratioGuiCam").camera;
		// Before any device orientation is set, the camera still has size 10. The per-orientation
		// sizes only apply after a frame with an orientation.
		Assert.Equal(10f, cam.orthographicSize);
		Input.deviceOrientation = DeviceOrientation.Portrait;
		Engine.Step();
		Assert.Equal(portraitSize, cam.orthographicSize);
		// The menu's portrait height depends on the screen type picked at boot: -6 for type 3 and
		// -5 for any other type.
		Assert.Equal(ScreenManager.static_screenType == 3 ? -6f : -5f, Go("ratioMenu").transform.position.y);
		// FaceUp is neither portrait nor landscape, so the previous portrait size is expected to
		// stay.
		Input.deviceOrientation = DeviceOrientation.FaceUp;
		Engine.Step();
		Assert.Equal(portraitSize, cam.orthographicSize);
		Input.deviceOrientation = DeviceOrientation.LandscapeRight;
		Engine.Step();
		Assert.Equal(landscapeSize, cam.orthographicSize);
		Assert.Equal(-2f, Go("ratioMenu").transform.position.y);
	}

	[Fact]
	public void TheMatchingCameraKeepsTheMainCamerasFieldOfView()
	{
		Play.Start("knife");
		Engine.Step();
		Assert.Equal(Camera.main.fieldOfView, Go("fovMatchCam").camera.fieldOfView);
		// Changing the main camera after the first copy is picked up on the next step, so the
		// field of view is copied every frame rather than once.
		Camera.main.fieldOfView = 35f;
		Engine.Step();
		Assert.Equal(35f, Go("fovMatchCam").camera.fieldOfView);
	}

	/// <summary>
	/// The key joins the texture offset and the texture name, so a change of either the frame
	/// position or the texture counts as a new look.
	/// </summary>
	static string Look(GameObject go) { Material m = go.renderer.sharedMaterial; return m.mainTextureOffset + " " + m.mainTexture.name; }

	/// <summary>
	/// Steps seconds × 60 frames and counts the distinct looks. For 1.2 s that is 72 frames, and a
	/// count of 1 means nothing changed during them.
	/// </summary>
	static int Looks(GameObject go, float seconds)
	{
		var seen = new HashSet<string>();
		for (int i = 0; i < seconds * 60; i++) { Engine.Step(); seen.Add(Look(go)); }
		return seen.Count;
	}

	/// <summary>
	/// When onlyWhileVisible is true, the object must stop changing once no camera renders it. When
	/// it is false, the object must keep changing while invisible.
	/// </summary>
	[Theory]
	[InlineData("title", "titleSprite", true)]
	[InlineData("Gameplay Endless", "clouds", true)]
	[InlineData("platformer", "conveyor", true)]
	[InlineData("Gameplay Endless", "shotPlayerQuad", false)]
	[InlineData("knife", "handQuad", false)]
	public void SpritesAndTexturesAnimateWhileVisible(string scene, string name, bool onlyWhileVisible)
	{
		Play.Start(scene);
		GameObject go = Go(name);
		Assert.True(Looks(go, 1.2f) > 2);
		// Turning off every camera makes the renderer invisible after one step; the next assert
		// confirms this before sampling again.
		foreach (Camera c in Camera.allCameras) c.enabled = false;
		Engine.Step();
		Assert.False(go.renderer.isVisible);
		Assert.Equal(onlyWhileVisible, Looks(go, 1.2f) == 1);
	}

	[Fact]
	public void TheSpriteSheetStepsItsFramesAndPausesBeforeLooping()
	{
		Play.Start("title");
		var anim = Go("titleSprite").GetComponent<SpriteSheetFrameAnim>();
		Play.Seconds(0.5f);
		// A texture scale of 0.25 by 0.5 shows one quarter of the width and half of the height of
		// the sheet for each frame.
		Assert.Equal(new Vector2(0.25f, 0.5f), anim.renderer.material.mainTextureScale);
		Assert.InRange(anim.frame, 3, 5);
		Play.Seconds(0.6f);
		// After 1.1 s the sheet is in state 1, the pause. A further 0.6 s brings it back to state
		// 0 with the frame at 0 or 1, so it has started again.
		Assert.Equal(1, anim.myState);
		Play.Seconds(0.6f);
		Assert.Equal(0, anim.myState);
		Assert.InRange(anim.frame, 0, 1);
	}

	// With loop off, the sheet stops after its last frame instead of starting again.
	[Fact]
	public void TheSpriteSheetStopsAtItsEndWhenNotLooping()
	{
		Play.Start("title");
		// Commands.Run sets a field by object name, component name and field name, here before the
		// sheet has played a full pass.
		Commands.Run("set titleSprite SpriteSheetFrameAnim.loop false");
		Play.Seconds(1.7f);
		var anim = Go("titleSprite").GetComponent<SpriteSheetFrameAnim>();
		Assert.Equal(1, anim.myState);
		Assert.Equal(8, anim.frame);
	}

	[Fact]
	public void MarkersFollowTheMouseAndFacingTurnsToItsTarget()
	{
		Play.Start("arena");
		Engine.Step();
		// The click places the marker at the spot's x and z, with y pinned to -2.
		Commands.Run("click mouseSpot");
		Transform marker = Go("mouseMarker").transform, spot = Go("mouseSpot").transform, shadow = Go("markerShadow").transform;
		Assert.True(Vector3.Distance(new Vector3(spot.position.x, -2f, spot.position.z), marker.position) < 0.1f);
		Assert.Equal(-2f, marker.position.y);
		Play.Seconds(3f);
		// After 3 s the shadow sits one unit behind the marker on z and at y -3.
		Assert.Equal(marker.position.z - 1f, shadow.position.z, 1);
		Assert.Equal(-3f, shadow.position.y);
		Transform billboard = Go("arenaBillboard").transform;
		Assert.True(Vector3.Angle(billboard.forward, Camera.main.transform.position - billboard.position) < 1f);

		Play.Start("platformer");
		Engine.Step(2);
		Transform eye = Go("dalekEye").transform;
		Assert.True(Vector3.Angle(eye.forward, Go("eyeTarget").transform.position - eye.position) < 1f);
		Assert.True(Go("switchOnCam").camera.enabled);
		// OnStartSwitchCamOn is expected to have enabled its camera and then removed itself.
		Assert.Null(Go("switchOnCam").GetComponent<OnStartSwitchCamOn>());
		Play.Seconds(0.5f);
		Assert.Equal(Quaternion.identity, Go("spinningSign").transform.rotation);

		Play.Start("Gameplay Endless");
		Transform feather = Go("feather").transform, follower = Go("featherFollower").transform;
		Play.Seconds(1f);
		Assert.True(Go("featherSpinner").transform.eulerAngles.z > 80f);
		Play.Seconds(2f);
		// Rounding x / 0.25 and scaling back gives x itself only when x lies on a 0.25 grid. For
		// example, 3.75 becomes 15 and then 3.75 again.
		Assert.Equal(follower.position.x, Mathf.Round(follower.position.x / 0.25f) * 0.25f, 3);
		Assert.True(Vector3.Distance(follower.position, feather.position - new Vector3(0f, 2f, 0f)) < 2.5f);
	}

	/// <summary>
	/// Each row checks that the sound is not printed before notBefore seconds and is printed
	/// exactly once in the next 0.5 s. It must still appear only once 2 s later, so it never
	/// repeats.
	/// </summary>
	[Theory]
	[InlineData("title", "sound: titleJingle", 1.4f)]
	[InlineData("Gameplay Endless", "sound: windGust", 0.9f)]
	[InlineData("platformer", "sound: alarm", 0.5f)]
	public void SoundsPlayAfterTheirDelayOrOnEntry(string scene, string sound, float notBefore)
	{
		Play.Start(scene);
		Play.Seconds(notBefore);
		Assert.False(Play.Printed(sound));
		Play.Seconds(0.5f);
		Assert.Single(Engine.Printed, l => l.Contains(sound));
		Play.Seconds(2f);
		Assert.Single(Engine.Printed, l => l.Contains(sound));
	}

	[Fact]
	public void TintsAndTheAimLineAreSet()
	{
		Play.Start("title");
		Engine.Step();
		Assert.Equal(Color.yellow, Go("titleText").renderer.sharedMaterial.color);
		// A new colour set after start shows on the next step, so the tint is applied again while
		// the scene runs, not only at start.
		Go("titleGlow").GetComponent<setRendererMaterialMainColor>().newColor1 = Color.magenta;
		Engine.Step();
		Assert.Equal(Color.magenta, Go("titleGlow").renderer.sharedMaterial.color);

		Play.Start("Gameplay Endless");
		Engine.Step();
		Assert.Equal(new Color(1f, 0.5f, 0f, 1f), Go("shotExhaust").renderer.sharedMaterial.GetColor("_TintColor"));

		Play.Start("knife");
		Engine.Step();
		var line = Go("knifeLine").GetComponent<LineRenderer>();
		Assert.Equal("aimLine", line.sharedMaterial.name);
		// Engine.Describe gives a LineRenderer's point count, start and end widths, and start and
		// end colours as one string, so one assert checks all three.
		Assert.Equal("line 2 points, width 0.5-0.5, colour " + Color.red + "-" + Color.red, Engine.Describe(line));
	}

	[Fact]
	public void HierarchyHelpersPlaceAndParentOnce()
	{
		Play.Start("Gameplay Endless");
		Transform spinner = Go("featherSpinner").transform, loose = Go("looseFeather").transform;
		Engine.Step();
		Assert.Equal(new Vector3(2002f, 4f, 0f), Go("startFeather").transform.position);
		Assert.Same(spinner, Go("joiningFeather").transform.parent);
		// The loose feather is under the spinner by 0.9 s and free of it by 1.1 s. After that its
		// position stays fixed.
		Play.Seconds(0.9f);
		Assert.Same(spinner, loose.parent);
		Play.Seconds(0.2f);
		Assert.Null(loose.parent);
		Vector3 left = loose.position;
		Play.Seconds(0.5f);
		Assert.Equal(left, loose.position);
	}

	[Fact]
	public void TheScreenshotHidesCapturesAndRestoresAfterFiveSeconds()
	{
		// The screen is 480×320, while the printed capture is 1920×1280, four times each side.
		Play.Start("Gameplay Endless", "ios", 480, 320);
		Engine.Step();
		var tool = Go("screenshotTool").GetComponent<screenshot>();
		Commands.Run("set screenshotTool screenshot.takeScreenshot true");
		Engine.Step();
		string line = Engine.Printed.Single(l => l.Contains("screenshot: "));
		// The file path is the first word after ": " in the printed line.
		string file = line.Substring(line.IndexOf(": ") + 2).Split(' ')[0];
		Assert.EndsWith("1920x1280", line);
		byte[] png = File.ReadAllBytes(file);
		// The file is read and deleted before the byte checks, so a failing check leaves no file
		// behind.
		File.Delete(file);
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, png.Take(4));
		Assert.Equal(new byte[] { 0, 0, 7, 128, 0, 0, 5, 0 }, png.Skip(16).Take(8));
		Assert.False(tool.canTakeScreenshot);
		Assert.False(Go("shotHudCam").camera.enabled);
		Assert.False(tool.playerQuad.renderer.enabled);
		Assert.False(tool.playerShadowQuad.renderer.enabled);
		Assert.False(tool.playerExaust.activeSelf);
		// The hidden objects return somewhere between 4.9 s and 5.1 s after the capture.
		Play.Seconds(4.9f);
		Assert.False(tool.playerQuad.renderer.enabled);
		Play.Seconds(0.2f);
		Assert.True(Go("shotHudCam").camera.enabled && tool.playerQuad.renderer.enabled && tool.playerShadowQuad.renderer.enabled);
		Assert.True(tool.playerExaust.activeSelf);
		Assert.True(tool.canTakeScreenshot);
	}
}
