// The remaining behaviours (issue 10), each on objects of the scene where its job belongs: layout by
// screen ratio and platform (title), sprite and texture animation, sound cues, tints, hierarchy helpers
// and the screenshot tool (play, title), facing and following (arena, platformer), the matching camera
// and the aim line (knife). Each scene's extras stand apart, far along x, with a camera of their own, so
// they neither see nor touch what the scene's builder makes; the ones that read Camera.main use the
// scene's main camera, or make one when the scene has none.
using UnityEngine;

public static partial class Scenes
{
	static partial void Extras(string scene)
	{
		switch (scene)
		{
			case "title": TitleExtras(1000f); break;
			case "Gameplay Endless": PlayExtras(2000f); break;
			case "arena": ArenaExtras(3000f); break;
			case "platformer": PlatformerExtras(4000f); break;
			case "knife": KnifeExtras(5000f); break;
		}
	}

	static Texture2D Blank(string name) { return new Texture2D(4, 4) { name = name }; }

	static GameObject Sprite(string name, Vector3 position, string texture, Transform parent = null)
	{
		GameObject go = Obj(name, position, parent);
		go.Look(Color.white).sharedMaterial.mainTexture = Blank(texture);
		return go;
	}

	static Camera ExtrasCam(string name, float x)
	{
		Camera c = Cam(name, new Vector3(x, 0f, -10f), 10f);
		c.depth = -10;
		return c;
	}

	// The scene's main camera, or else one of the extras' own, set above them so that it does not see them.
	static Camera MainCam(float x)
	{
		return Camera.main ?? Cam("Main Camera", new Vector3(x, 100f, -20f), 0f, "MainCamera");
	}

	static AudioSource Sound(GameObject go, string clip, bool enabled = true)
	{
		return go.Add<AudioSource>(a => { a.clip = AudioClip.Create(clip, 44100, 1, 44100, false, false); a.playOnAwake = false; a.enabled = enabled; });
	}

	// Title: the GUI camera's zoom, the logo's size, the menu's place, the badge's texture and the
	// console button's place by screen type, orientation and platform; a sprite sheet, a delayed
	// jingle and two tints.
	static void TitleExtras(float x)
	{
		ExtrasCam("ratioGuiCam", x).gameObject.Add<ratiofixCameraFOV>(r =>
		{
			r.theFOVsize = new[] { 12f, 13f, 14f };
			r.theFOVsizeLandscape = new[] { 8f, 9f, 7f };
		});
		Sprite("ratioLogo", new Vector3(x, 3f, 0f), "logo").Add<ratiofixObjectScale>(r =>
			r.theNewSize = new[] { new Vector3(3f, 1.5f, 1f), new Vector3(2.6f, 1.6f, 1f), new Vector3(3.4f, 1.4f, 1f) });
		Sprite("ratioMenu", new Vector3(x, 0f, 0f), "menu").Add<RatiofixObjectPosition>(r =>
		{
			r.theNewPos = new[] { new Vector3(x, -4f, 0f), new Vector3(x, -5f, 0f), new Vector3(x, -6f, 0f) };
			r.theNewPosLandscape = new[] { new Vector3(x - 4f, -2f, 0f), new Vector3(x - 3f, -2f, 0f), new Vector3(x - 5f, -2f, 0f) };
		});
		GameObject badge = Obj("ratioBadge", new Vector3(0.9f, 0.9f, 0f));
		badge.Add<GUITexture>(g => g.texture = Blank("badge"));
		badge.Add<changeGUItextureForRatio>(c =>
		{
			c.textureToUse = new Texture[] { Blank("badge4x3"), Blank("badgeWide"), Blank("badgeAndroid") };
			c.colourToUse = new[] { Color.white, Color.gray, Color.green };
		});
		Sprite("platformButton", new Vector3(x, -8f, 0f), "button").Add<positionsPerPlatform>(p =>
		{
			p.gamestick_Position = new Vector3(x + 6f, -8f, 0f);
			p.iOS_Position = new Vector3(x - 6f, -8f, 0f);
			p.android_Position = new Vector3(x, -7f, 0f);
		});
		Sprite("titleSprite", new Vector3(x + 5f, 3f, 0f), "birdSheet").Add<SpriteSheetFrameAnim>(s =>
		{
			s.framesWide = 4; s.framesHigh = 2; s.u = s.v = true;
			s.animDirection = _animDirection.forwards; s.frameDelay = 0.1f; s.loopDelay = 0.5f;
		});
		GameObject jingle = Obj("titleJingle", new Vector3(x, 0f, 0f));
		Sound(jingle, "titleJingle");
		jingle.Add<AudioComponentPlayDelayed>(a => a.delay = 1.5f);
		Sprite("titleText", new Vector3(x - 5f, 3f, 0f), "titleText").Add<setRendererMaterialColor>(s => s.TextColor1 = Color.yellow);
		Sprite("titleGlow", new Vector3(x - 5f, 5f, 0f), "glow").Add<setRendererMaterialMainColor>(s => s.newColor1 = Color.cyan);
	}

	// Play: the screenshot tool over the HUD camera and the player's quads, scrolling clouds, the
	// bird's flap, a delayed gust, a spinning feather with its followers, and the exhaust's tint.
	static void PlayExtras(float x)
	{
		Camera hud = ExtrasCam("shotHudCam", x);
		MainCam(x);
		GameObject player = Sprite("shotPlayerQuad", new Vector3(x, 2f, 0f), "birdFlap");
		player.Add<animateSpriteSheetString>(a =>
		{
			a.framesWide = 2; a.framesHigh = 2; a.animArray = new[] { 0, 1, 2, 3 };
			a.animSpeed = 0.1f; a.animTimer = 0.1f;
		});
		GameObject shadow = Sprite("shotShadowQuad", new Vector3(x, 1.5f, 0f), "shadow");
		GameObject exhaust = Sprite("shotExhaust", new Vector3(x, 1f, 0f), "exhaust");
		exhaust.Add<setRendererMaterialTintColor>(t => t.newColor1 = new Color(1f, 0.5f, 0f, 1f));
		Obj("screenshotTool").Add<screenshot>(s =>
		{
			s.hudCam = hud.gameObject; s.playerQuad = player; s.playerShadowQuad = shadow; s.playerExaust = exhaust;
			s.hideHUD = true; s.hidePlayer = true;
		});
		Sprite("clouds", new Vector3(x, -3f, 0f), "clouds").Add<UVanim>(u => u.uvAnimationRate = new Vector2(0.5f, 0f));
		Obj("windGust").Add<SoundPlayDelayed>(s => { s.sounds = new[] { AudioClip.Create("windGust", 44100, 1, 44100, false, false) }; s.delay = 1f; s.soundDistance = 5f; });
		GameObject spinner = Obj("featherSpinner", new Vector3(x + 5f, 0f, 0f));
		spinner.Add<ObjectRotator>(r => { r.RotY = 0f; r.RotZ = 90f; r.mySpace = 1; });
		GameObject feather = Sprite("feather", new Vector3(3f, 0f, 0f), "feather", spinner.transform);
		Sprite("featherFollower", new Vector3(x + 8f, -2f, 0f), "follower").Add<OffsetTrackingXY>(t => { t.target = feather.transform; t.useGrid = true; t.grid_scale = 0.25f; });
		Sprite("looseFeather", new Vector3(0f, 2f, 0f), "feather", spinner.transform).Add<NullParent>(n => n.delay = 1f);
		Sprite("joiningFeather", new Vector3(x + 5f, -2f, 0f), "feather").Add<SetParent>(s => s.desiredParent = spinner.transform);
		Sprite("startFeather", new Vector3(x, -9f, 0f), "feather").Add<SetStartPos>(s => s.startPos = new Vector3(x + 2f, 4f, 0f));
	}

	// Arena: a marker that follows the mouse over the floor (x and z), its shadow trailing it, and a
	// billboard that turns to the main camera.
	static void ArenaExtras(float x)
	{
		ExtrasCam("arenaExtrasCam", x);
		Camera main = MainCam(x);
		// A thin floor just under the main camera, so its rays meet this before the scene's own.
		Vector3 under = main.transform.position + Vector3.down;
		Obj("mouseFloor", under, null).Add<BoxCollider>(b => { b.size = new Vector3(2000f, 0.01f, 2000f); b.isTrigger = true; });
		Ray ray = main.ViewportPointToRay(new Vector3(0.5f, 0.25f, 0f));
		float d = ray.direction.y < 0f ? (ray.origin.y - under.y) / -ray.direction.y : 0f;
		Obj("mouseSpot", ray.GetPoint(d));
		GameObject marker = Sprite("mouseMarker", new Vector3(x, -2f, 5f), "marker");
		Obj("mouseFollow").Add<MouseFollow>(m => m.objectToFollowMe = marker.transform);
		Sprite("markerShadow", new Vector3(x + 1f, -3f, 4f), "shadow").Add<OffsetTrackingZX>(t => t.target = marker.transform);
		Sprite("arenaBillboard", new Vector3(x + 4f, 2f, 0f), "billboard").Add<AlwaysFaceCamera>();
	}

	// Platformer: a camera switched on at start, a conveyor's stepping texture, a Dalek's eye on its
	// target, a spinning sign kept upright, and an alarm when a crate falls into the hazard.
	static void PlatformerExtras(float x)
	{
		Camera cam = Cam("switchOnCam", new Vector3(x, 0f, -10f), 10f);
		cam.depth = -10;
		cam.enabled = false;
		cam.gameObject.Add<OnStartSwitchCamOn>();
		Sprite("conveyor", new Vector3(x, -4f, 0f), "belt").Add<UVanimDK>(u => { u.u = true; u.scrollSpeed = 0.25f; u.frameDelay = 0.5f; });
		GameObject target = Obj("eyeTarget", new Vector3(x + 5f, 3f, -2f));
		Sprite("dalekEye", new Vector3(x, 0f, 0f), "eye").Add<AlwaysFaceObject>(a => a.lookatObj = target.transform);
		GameObject sign = Sprite("spinningSign", new Vector3(x - 5f, 2f, 0f), "sign");
		sign.Add<ObjectRotator>(r => r.RotY = 90f);
		sign.Add<AlwaysFaceForwards>();
		GameObject alarm = Obj("hazardAlarm", new Vector3(x, -6f, 0f));
		Sound(alarm, "alarm", false);
		GameObject crate = Obj("fallingCrate", new Vector3(x + 3f, 0f, 0f));
		crate.Add<BoxCollider>();
		crate.Add<Rigidbody>();
		Obj("hazardFloor", new Vector3(x + 3f, -8f, 0f)).Add<BoxCollider>(b => b.size = new Vector3(4f, 1f, 4f));
		GameObject zone = Obj("hazardZone", new Vector3(x + 3f, -6f, 0f));
		zone.Add<BoxCollider>(b => { b.isTrigger = true; b.size = new Vector3(2f, 2f, 2f); });
		zone.Add<TriggerAudioSource>(t => { t.triggerObject = crate; t.audioObject = alarm; });
	}

	// Knife: a second camera that keeps the main camera's field of view, the hand's sprite textures
	// and the red aim line.
	static void KnifeExtras(float x)
	{
		Camera main = MainCam(x);
		Camera match = Cam("fovMatchCam", new Vector3(x, 0f, -10f));
		match.depth = -11;
		match.fieldOfView = 30f;
		match.gameObject.Add<cameraMatchFOV>(m => m.target = main.gameObject);
		GameObject quad = Sprite("handQuad", new Vector3(x, -2f, 0f), "hand");
		Obj("handSprites").Add<animateSpriteTextureString>(a =>
		{
			a.spriteQuadObj = quad;
			a.mySprites = new Texture[] { Blank("hand0"), Blank("hand1"), Blank("hand2"), Blank("hand3") };
			a.animArray = new[] { 0, 1, 2, 3 }; a.animSpeed = 0.2f; a.animTimer = 0.2f;
		});
		Obj("knifeLine", new Vector3(x, 0f, 0f)).Add<lineColor>(l => l.lineMaterial = new Material((Shader)null) { name = "aimLine", color = Color.white });
	}
}
