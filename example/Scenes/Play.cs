// Play (level 3): the falling-bird game. The bird falls (-y) past rows of branches that recycle
// downwards, steered by the Horizontal axis, the on-screen A/B buttons or Fire1/Fire2 on consoles.
// The world is at x = 0; the menus and HUD sit in front of "GUI Cam" at x = 500; the A/B and
// facecam buttons in front of "_hudCameraPerspective" at x = -500.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Each clip is 22050 samples of one channel at 44100 Hz, which is half a second long; no
	/// sample data is written into it here.
	/// </summary>
	static AudioClip Clip(string name) { return AudioClip.Create(name, 22050, 1, 44100, false, false); }
	/// <summary>
	/// The result has one clip per name, in argument order, so sounds[i] is always the clip named
	/// names[i]; no names gives an empty array.
	/// </summary>
	static AudioClip[] Clips(params string[] names) { var a = new AudioClip[names.Length]; for (int i = 0; i < a.Length; i++) a[i] = Clip(names[i]); return a; }
	/// <summary>
	/// A 4×4 texture whose pixels are never set; the name is the only thing that tells one texture
	/// from another.
	/// </summary>
	static Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }
	/// <summary>
	/// The null literal needs the (Shader) cast to pick a Material constructor, because null would
	/// also fit the overloads that take another Material or a string.
	/// </summary>
	static Material Mat(string name, Color colour, Texture texture = null) { return new Material((Shader)null) { name = name, color = colour, mainTexture = texture }; }
	/// <summary>
	/// Adds an AudioSource to the object with a new clip of the given name; by default it neither
	/// loops nor starts on its own.
	/// </summary>
	static AudioSource Source(this GameObject go, string clip, bool loop = false, bool playOnAwake = false)
	{
		return go.Add<AudioSource>(s => { s.clip = Clip(clip); s.loop = loop; s.playOnAwake = playOnAwake; });
	}
	/// <summary>
	/// The size is in the object's local space, so the object's own scale multiplies the collider
	/// as well.
	/// </summary>
	static BoxCollider Box(this GameObject go, Vector3 size, bool trigger = false)
	{
		return go.Add<BoxCollider>(b => { b.size = size; b.isTrigger = trigger; });
	}
	/// <summary>
	/// The target scale of 1.3 applies to x and y only (z stays 1), and the tween lasts 0.2 s;
	/// every pulsing label and sprite holder in this scene gets these same values.
	/// </summary>
	static ScaleStab Stab(this GameObject go) { return go.Add<ScaleStab>(s => { s.iTweenNewScale = new Vector3(1.3f, 1.3f, 1f); s.iTweenTime = 0.2f; }); }

	/// <summary>A touch button the way the game's prefabs hold one: a holder that is scaled, the button
	/// (tag, collider, thisIsActive off, T) and its glow.</summary>
	static GameObject TouchButton<T>(string name, string tag, Vector3 position, Transform parent, Camera cam) where T : Component
	{
		// The holder is what gets positioned and parented, and the button sits at its origin, so
		// moving, scaling or hiding the holder carries the button and its glow along.
		GameObject holder = Obj(name + "Holder", position, parent);
		GameObject b = Obj(name, Vector3.zero, holder.transform, tag);
		b.Look(Color.white).sharedMaterial.mainTexture = Tex(name);
		b.Box(new Vector3(1f, 1f, 0.2f));
		// The thisIsActive component is attached but switched off.
		b.Add<thisIsActive>().enabled = false;
		GameObject glow = Obj(name + "Glow", Vector3.zero, b.transform);
		glow.Look(Color.yellow);
		// Each branch below runs only when the added component has that type; for any other T the
		// button gets its collider, tag and glow but no further settings.
		T c = b.Add<T>();
		// Tappers get the camera their clicks are judged by, a 0.2 s delay and a click sound;
		// repeaters get only the camera and glow.
		if (c is guiJoyButtTapper t) { t.buttCam = cam.gameObject; t.buttonGlow = glow; t.buttDelay = 0.2f; t.sounds = Clips("buttonClick"); }
		if (c is guiJoyButtRepeater r) { r.buttCam = cam.gameObject; r.buttonGlow = glow; }
		// Lever switches get no camera; their textures are ordered off first, then on.
		if (c is guiJoyButtLeverSwitch l) { l.buttonGlow = glow; l.graphics = new Texture[] { Tex(name + "Off"), Tex(name + "On") }; }
		return b;
	}

	public static void Play()
	{
		// A run started at this scene has the platform flags that the boot scene would have left.
		initialLoader_logic.static_isGameStick = Options.IsGameStick; initialLoader_logic.static_isOUYA = Options.IsOUYA;
		initialLoader_logic.static_isIOS = Options.IsIOS; initialLoader_logic.static_isAndroid = Options.IsAndroid;

		// A holder for the templates made in this scene (the text popup and the explosion); it is
		// deactivated only at the very end, after everything has been wired to it.
		GameObject prefabs = Obj("Prefabs");
		GameObject popup = Obj("textPopup", Vector3.zero, prefabs.transform);
		// The popup starts at zero scale, so it is invisible until it is popped on.
		popup.transform.localScale = Vector3.zero;
		popup.Add<TextMesh>();
		// The shadow text sits 0.1 right, 0.1 down and 0.1 further back than the main text, so it
		// shows as a drop shadow.
		Obj("textPopupShadow", new Vector3(0.1f, -0.1f, 0.1f), popup.transform).Add<TextMesh>();
		// The popup grows over 0.3 s, holds for 1.5 s and shrinks over 0.3 s.
		popup.Add<scorePopups>(p => { p.onTime = 0.3f; p.offTime = 0.3f; p.onDurationTime = 1.5f; });

		// The services object first, as in the title and splash, so Game Center is made before the score manager
		// reports to it; then the director, so its Start (use, the continue set-up) runs before the player's.
		PlatformServices();
		GameObject directorObj = Obj("_gameplayDirector");
		gameplayDirector director = directorObj.Add<gameplayDirector>(d =>
		{
			// The 16 guiButts slots are filled further down, once the menu objects exist; guiButt
			// and touchButt get ten empty slots each.
			d.guiButts = new Transform[16];
			d.guiButt = new GameObject[10];
			d.touchButt = new bool[10];
			d.sounds = Clips("gameOver", "continueGo", "menuMove", "menuSelect");
			d.useContinueSystem = true;
		});

		// The world camera (the mini-game camera), its foreground camera, trunks, sky and the cat's ledge.
		Camera main = Cam("Main Camera", new Vector3(0f, 0f, -12f), 7.1f, "MainCamera");
		// As a child of the main camera at its origin, the foreground camera follows it exactly;
		// depth 1 makes it render after lower-depth cameras such as this one.
		Camera fg = Cam("fgCamera", Vector3.zero, 7.1f, null, main.transform);
		fg.depth = 1;
		// The sky, sun, stars and trunks are all children of the main camera, so they stay in view
		// however far the bird falls.
		GameObject sky = Obj("bgSky", new Vector3(0f, 0f, 30f), main.transform);
		Material skyMat = Mat("sky", Color.white, Tex("skyDay"));
		sky.Add<MeshRenderer>().sharedMaterial = skyMat;
		sky.transform.localScale = new Vector3(3f, 20f, 1f);
		GameObject sun = Obj("sun", new Vector3(6f, 5f, 25f), main.transform);
		sun.Look(Color.yellow);
		GameObject stars = Obj("stars", new Vector3(-4f, 5f, 25f), main.transform);
		stars.Look(Color.white);
		// Day and night materials are both made now; the day/night manager swaps the trunks
		// between them later.
		Material trunkDay = Mat("trunkDay", Color.white, Tex("barkDay")), trunkNight = Mat("trunkNight", Color.gray, Tex("barkNight"));
		var trunks = new GameObject[2];
		for (int i = 0; i < 2; i++)
		{
			// One trunk goes on each side, at x −9.5 and +9.5, at depth 14.
			trunks[i] = Obj(i == 0 ? "treeTrunkLeft" : "treeTrunkRight", new Vector3(i == 0 ? -9.5f : 9.5f, 0f, 14f), main.transform);
			trunks[i].Add<MeshRenderer>().sharedMaterial = trunkDay;
			trunks[i].transform.localScale = new Vector3(2f, 16f, 1f);
			trunks[i].Add<UVanimTrunks>(u => { u.v = true; u.scrollSpeed = 0.05f; u.frameDelay = 0.02f; });
		}
		GameObject ledge = Obj("catLedge", new Vector3(8.5f, -7f, 12f), main.transform);
		ledge.Box(new Vector3(2f, 0.5f, 2f));
		GameObject shadow = Obj("playerShadow", new Vector3(0f, -5f, 12.5f), main.transform);
		shadow.Look(new Color(0f, 0f, 0f, 0.5f));

		// The bird.
		GameObject player = Obj("Player", Vector3.zero, null, "Player");
		// With no gravity, rotation frozen and z locked, the bird moves only in the x–y plane, and
		// drag 2 slows it once it stops being pushed.
		player.Add<Rigidbody>(r => { r.useGravity = false; r.drag = 2f; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ; });
		player.Box(Vector3.one);
		GameObject spriteHolder = Obj("birdSpriteHolder", Vector3.zero, player.transform);
		spriteHolder.Stab();
		GameObject sprite = Obj("birdSprite", Vector3.zero, spriteHolder.transform);
		sprite.transform.localScale = new Vector3(3f, 3f, 1f);
		sprite.Look(Color.white).sharedMaterial.mainTexture = Tex("birdSheet");
		// The sprite has its own rigidbody with everything frozen, so it stays put under its
		// holder.
		sprite.Add<Rigidbody>(r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeAll; });
		GameObject streaks = Obj("speedStreaks", Vector3.zero, player.transform);
		streaks.Add<ParticleSystem>();
		var particles = new Transform[4];
		string[] pnames = { "featherBurst", "impactSparks", "birdSoul", "featherCloud" };
		// Order sets the index: 0 featherBurst, 1 impactSparks, 2 birdSoul, 3 featherCloud, all
		// handed to PlayerCharacter as particleSystems.
		for (int i = 0; i < 4; i++) { particles[i] = Obj(pnames[i], Vector3.zero, player.transform).transform; particles[i].gameObject.Add<ParticleSystem>(); }
		GameObject trail = Obj("birdTrail", Vector3.zero, player.transform);
		trail.Add<TrailRenderer>(t => { t.sharedMaterial = Mat("trail", Color.white); t.startWidth = 0.6f; t.endWidth = 0.1f; });
		trail.Add<TrailSizeFromSpeed>();
		player.Add<PlayerCharacter>(p =>
		{
			p.spriteQuadObj = sprite; p.fgCamera = fg.gameObject; p.particleSystems = particles; p.speedStreaksObj = streaks;
			// Six steps per axis: sideways speed rises 0, 10 … 50 and falling speed rises 16, 20 …
			// 36, entry by entry.
			p.xSpeed = new[] { 0, 10, 20, 30, 40, 50 };
			p.ySpeed = new[] { 16, 20, 24, 28, 32, 36 };
			p.tilt = 1f; p.turningDelay = 0.1f;
			// The frame numbers play forward and back (20, 22, 23, 24, 23, 22, 20), so a blink
			// ends on the frame it started from.
			p.animArray_Blinking = new[] { 20, 22, 23, 24, 23, 22, 20 };
			p.animArray_OnDeath = new[] { 3, 4, 8, 9 };
			p.sounds = Clips("crash", "crunch1", "crunch2", "wilhelm", "swoosh");
			p.characterSounds = Clips("squawk1", "squawk2", "squawk3", "deathCry");
			p.prefabExplosion = Obj("explosion", Vector3.zero, prefabs.transform).transform;
			p.prefabExplosion.gameObject.Add<ParticleSystem>();
			p.prefabToSpawn = player.transform; // the bird's own prefab: OnDamage puts a fresh bird in the hurt one's place
		});
		player.Add<StayIn2DPlane>();
		shadow.Add<ShadowScale>(s => s.ObjectCastingShadow = player.transform);
		// The camera follows the bird with a −2 offset in y.
		main.gameObject.Add<CameraMan>(c => { c.target = player.transform; c.myOffsetPos = new Vector3(0f, -2f, 0f); });

		// The rows of branches, 10 apart, and three feathers between them; they track the bird until play begins.
		GameObject branches = Obj("Branches", new Vector3(0f, -15f, 0f));
		Material branchMat = Mat("branch", Color.white, Tex("branchDay"));
		var medals = new Texture[7];
		for (int i = 0; i < 7; i++) medals[i] = Tex("medal" + i);
		for (int k = 1; k <= 10; k++)
		{
			GameObject row = Obj("branch" + k, new Vector3(0f, -(k - 1) * 10f, 0f), branches.transform);
			// The rocks are centred at x −6.5 and scaled 11 wide, so they span x −12 to −1; their
			// unit box collider scales with them.
			GameObject rocks = Obj("rocks", new Vector3(-6.5f, 0f, 0f), row.transform, "Rocks");
			rocks.transform.localScale = new Vector3(11f, 1f, 2f);
			rocks.Add<MeshRenderer>().sharedMaterial = branchMat;
			rocks.Box(Vector3.one);
			GameObject trigger = Obj("scoreTrigger", Vector3.zero, row.transform);
			// The score trigger is 40 wide, far wider than the rocks, so the bird crosses it
			// wherever it falls past the row.
			trigger.Box(new Vector3(40f, 0.5f, 4f), true);
			trigger.Add<scoreTrigger>();
			GameObject medal = null, sparkle = null;
			// Only the tenth row gets a medal and its sparkle, so medalAwarder is true for that
			// row alone.
			if (k == 10)
			{
				medal = Obj("medal", new Vector3(3f, 0.5f, 0f), row.transform);
				medal.Look(Color.yellow);
				sparkle = Obj("medalSparkle", new Vector3(3f, 0.5f, 0f), row.transform);
				sparkle.Add<ParticleSystem>();
			}
			// A copy made for each pass, so the set-up lambda reads this row's number even if it
			// runs after k has moved on.
			int number = k;
			row.Add<branchesMover>(m =>
			{
				// moveY 100 equals the ten rows times their 10-unit spacing.
				m.branchNumber = number; m.moveY = 100; m.boundsTop = 25;
				m.branchObjs = new[] { rocks.transform, trigger.transform };
				m.medalAwarder = medal != null; m.medalObj = medal; m.myParticleSystem = sparkle; m.medalTexture = medals;
			});
		}
		for (int f = 0; f < 3; f++)
		{
			// Feathers sit at local y −5, −35 and −65 (world −20, −50 and −80), each halfway
			// between two rows.
			GameObject feather = Obj("feather" + (f + 1), new Vector3(0f, -5f - f * 30f, 0f), branches.transform);
			GameObject look = Obj("featherLook", Vector3.zero, feather.transform);
			look.Look(Color.white);
			GameObject burst = Obj("featherSparkle", Vector3.zero, feather.transform);
			burst.Add<ParticleSystem>();
			GameObject trigger = Obj("featherTrigger", Vector3.zero, feather.transform);
			trigger.Box(new Vector3(3f, 1f, 4f), true);
			trigger.Add<scoreTrigger>();
			// The feathers take the same moveY and boundsTop as the rows.
			feather.Add<powerupFeather>(p => { p.moveY = 100; p.boundsTop = 25; p.medalObj = look; p.myParticleSystem = burst; p.sounds = Clips("featherGet"); });
		}
		// Two collectibles between the rows, one above y -100 (a tenth of the sideways range) and one below (all of it).
		foreach (float y in new[] { -15f, -95f })
		{
			// Local y −15 and −95 put them at world −30 and −110.
			GameObject c = Obj("collectible", new Vector3(0f, y, 0f), branches.transform);
			c.Look(Color.magenta);
			c.Box(new Vector3(1.5f, 1.5f, 4f), true);
			c.Add<generalCollectibleSelfMover>();
		}
		branches.Add<OffsetTrackingY>(o => o.target = player.transform);

		// The cat that laughs at the fallen bird: it tracks the bird off the right edge until told to stop.
		GameObject cat = Obj("SkippyCat", new Vector3(8.5f, -5f, 0f));
		cat.Add<Rigidbody>(r => { r.useGravity = false; r.constraints = RigidbodyConstraints.FreezeRotation | RigidbodyConstraints.FreezePositionZ; });
		// The cat's collider starts disabled.
		cat.Box(Vector3.one).enabled = false;
		GameObject catHolder = Obj("catSpriteHolder", Vector3.zero, cat.transform);
		catHolder.Stab();
		GameObject catSprite = Obj("catSprite", Vector3.zero, catHolder.transform);
		catSprite.Look(Color.white);
		cat.Add<skippyCat>(s =>
		{
			s.spriteQuadObj = catSprite; s.myAnimState = 0; s.jumpForce = new Vector3(0f, 300f, 0f);
			// animArray_Laugh indexes this set, so {1, 2, 1, 2} alternates catLaugh1 and
			// catLaugh2; index 0 (catSit) matches myAnimState 0.
			s.spriteSet = new Texture[] { Tex("catSit"), Tex("catLaugh1"), Tex("catLaugh2"), Tex("catThrown") };
			s.animArray_Laugh = new[] { 1, 2, 1, 2 }; s.animSpeed = 0.1f;
			s.sounds = Clips("catLaugh", "catLand", "catMeow");
		});
		cat.Add<OffsetTrackingY>(o => o.target = player.transform);

		// The menus and HUD.
		Camera gui = Cam("GUI Cam", new Vector3(500f, 0f, -10f), 5f);
		gui.depth = 5;
		Camera hud = Cam("_hudCameraPerspective", new Vector3(-500f, 0f, -10f), 0f);
		hud.depth = 4;
		Transform g = gui.transform, h = hud.transform;
		GameObject hudScore = Obj("hudScore", new Vector3(0f, 4f, 10f), g);
		hudScore.Add<TextMesh>();
		hudScore.Stab();
		GameObject controls = Obj("controlsInstruction", new Vector3(0f, -2f, 10f), g);
		controls.Look(Color.white);
		// Unlike the other HUD items, the GO counter is left at the world origin rather than
		// placed under a camera.
		GameObject goCounter = Obj("goCounter", new Vector3(0f, 0f, 0f));
		goCounter.Add<TextMesh>().text = "GO!";
		GameObject pause = Obj("pausePanel", new Vector3(0f, 0f, 10f), Obj("pauseHolder", Vector3.zero, g).transform);
		pause.Add<pauseButton>(p => p.sounds = Clips("pause"));
		GameObject quit = Obj("quitPanel", new Vector3(0f, 0f, 10f), Obj("quitHolder", Vector3.zero, g).transform);
		quit.Add<exitGame>();
		GameObject sound = Obj("soundButton", new Vector3(4f, 4f, 10f), Obj("soundButtonHolder", Vector3.zero, g).transform, "GuiButtSounds");
		sound.Look(Color.white);
		sound.Box(new Vector3(1f, 1f, 0.2f));
		sound.Add<guiButt_SoundOnOff>(s => { s.graphic = new[] { Tex("soundOn"), Tex("soundOff") }; s.sounds = Clips("click"); });

		// Steering buttons A (right) and B (left), removed on consoles.
		GameObject buttonA = TouchButton<guiJoyButtRepeater>("GuiButtA", "GuiButtA", new Vector3(3f, -3f, 10f), h, hud);
		GameObject buttonB = TouchButton<guiJoyButtRepeater>("GuiButtB", "GuiButtB", new Vector3(-3f, -3f, 10f), h, hud);
		// As a lever switch, the facecam button gets off/on textures but no camera.
		GameObject facecam = TouchButton<guiJoyButtLeverSwitch>("everyplayFacecam", "GuiButtEveryplayFacecam", new Vector3(0f, 3f, 10f), h, hud);
		facecam.Add<IsEveryplayFacecamSupported>();

		// The continue panel: yes (pay 10 feathers), no, buy.
		GameObject continuePanel = Obj("continuePanel", new Vector3(0f, 1f, 10f), g);
		string[] cont = { "GuiButtContinueYes", "GuiButtContinueNo", "GuiButtContinueBuy" };
		for (int i = 0; i < 3; i++)
		{
			// Substring(7) drops the seven-letter "GuiButt" prefix from the object name, so
			// "GuiButtContinueYes" is named "ContinueYes", while the tag keeps the full string;
			// the buttons land at x −2, 0 and 2.
			GameObject b = TouchButton<guiJoyButtTapper>(cont[i].Substring(7), cont[i], new Vector3(-2f + 2f * i, 0f, 0f), continuePanel.transform, gui);
			// Ids are 1 to 3 for yes, no and buy; a per-pass copy, like the row number above.
			int id = i + 1;
			b.Add<guiButtonSelectedChecker>(c => { c.buttId = id; c.graphics = new Texture[] { Tex("continueOff"), Tex("continueOn") }; });
		}
		// The results: the fader holds the panel that holds the buttons; Everyplay's share and open are on it too.
		GameObject fader = Obj("resultsFader", new Vector3(0f, 0f, 10f), g);
		fader.Look(new Color(0f, 0f, 0f, 0.5f));
		Transform results = fader.transform;
		string[] tags = { "GuiButtRetry", "GuiButtScores", "GuiButtRate", "GuiButtAwards", "GuiButtHome", "GuiButtLike" };
		var resultButtons = new GameObject[tags.Length];
		for (int i = 0; i < tags.Length; i++)
			resultButtons[i] = TouchButton<guiJoyButtTapper>(tags[i].Substring(7), tags[i], new Vector3(-3.75f + 1.5f * i, -2f, 0f), results, gui);
		GameObject continueBuyAd = Obj("continueFader", Vector3.zero, g);
		GameObject share = TouchButton<guiJoyButtTapper>("everyplayShare", "GuiButtEveryplayShare", new Vector3(2f, 2f, 0f), results, gui);
		share.Add<IsEveryplaySupported>();
		GameObject open = TouchButton<guiJoyButtTapper>("everyplayOpen", "GuiButtEveryplayOpen", new Vector3(3.5f, 2f, 0f), results, gui);
		open.Add<IsEveryplaySupported>();
		GameObject score2 = Obj("resultsScore", new Vector3(0f, 1f, 0f), results);
		score2.Add<TextMesh>();
		GameObject best = Obj("resultsBest", new Vector3(0f, 0.5f, 0f), results);
		best.Add<TextMesh>();
		GameObject newBest = Obj("newBestTag", new Vector3(1f, 0.5f, 0f), results);
		newBest.Look(Color.red);
		GameObject medalShown = Obj("resultsMedal", new Vector3(-2f, 1f, 0f), results);
		medalShown.Look(Color.white);
		GameObject medalParticles = Obj("resultsMedalSparkle", new Vector3(-2f, 1f, 0f), results);
		medalParticles.Add<ParticleSystem>();
		var counters = new Transform[3];
		string[] cnames = { "featherGain", "featherTotal", "branchesTotal" };
		for (int i = 0; i < 3; i++)
		{
			// The counter holders stack down the left side at y 3, 2.5 and 2, in the order the
			// score manager receives them as feathersCounter.
			GameObject holder = Obj(cnames[i] + "Holder", new Vector3(-4f, 3f - i * 0.5f, 10f), g);
			holder.Stab();
			counters[i] = Obj(cnames[i], Vector3.zero, holder.transform).transform;
			counters[i].gameObject.Add<TextMesh>();
		}
		GameObject touchHint = Obj("touchHint", new Vector3(0f, -3f, 10f), h);
		touchHint.Add<TextMesh>().text = "hold A or B to steer";
		GameObject banner = Obj("bannerAdButton", new Vector3(0f, -4.5f, 10f), g);
		GameObject dayNightHint = Obj("dayNightHint", new Vector3(-3f, -4f, 10f), g);
		dayNightHint.Add<TextMesh>().text = "L1/R1: day or night";
		// The 14 names fill guiButts 0 to 13, except the null slots 6, 11, 12 and 13; those four,
		// and slots 14 and 15 beyond this array, are set by hand below, so all 16 slots end up
		// filled.
		string[] slots = { "hudScoreSlide", "hudFeathersSlide", "resultsTitle", "resultsScoreSlide", "resultsBestSlide", "resultsMedalSlide",
			null, "resultsFeathersSlide", "resultsButtonsSlide", "resultsShareSlide", "resultsHomeSlide", null, null, null };
		for (int i = 0; i < slots.Length; i++)
			if (slots[i] != null) director.guiButts[i] = Obj(slots[i], Vector3.zero, g).transform;
		director.guiButts[6] = banner.transform;
		director.guiButts[11] = continueBuyAd.transform;
		director.guiButts[12] = continuePanel.transform;
		director.guiButts[13] = pause.transform;
		// Slots 14 and 15 hold the B and A buttons themselves, whereas the stick manager below is
		// given their holders.
		director.guiButts[14] = buttonB.transform;
		director.guiButts[15] = buttonA.transform;

		GameObject menuMusic = Obj("MenuMusic");
		// The menu music loops and starts on awake, as the game music does further down.
		menuMusic.Source("menuMusic", true, true);
		GameObject scoreObj = Obj("ScoreManager");
		scoreObj.Add<FallingBird_ScoreManager>(s =>
		{
			s.scoreObject = hudScore.transform; s.scoreObject2 = score2.transform; s.feathersCounter = counters;
			s.highscoreObject = best.transform; s.highscoreNewBestTagObject = newBest;
			s.medalObj = medalShown.transform; s.medalParticlesObj = medalParticles.transform; s.medalTexture = medals;
			s.medalAwardValue = new int[11];
			s.sounds = Clips("drumroll", "medalWin", "medalChime", "tally");
			s.menuMusicObj = menuMusic;
			// The three sound objects are made inside the set-up; they only get their AudioSources
			// after it, on the next lines, through the component read back with GetComponent.
			s.soundsObj_AddPoint = Obj("soundAddPoint", Vector3.zero, scoreObj.transform);
			s.soundsObj_AddFeather = Obj("soundAddFeather", Vector3.zero, scoreObj.transform);
			s.soundsObj_CoinCollect = Obj("soundCoinCollect", Vector3.zero, scoreObj.transform);
		});
		FallingBird_ScoreManager sm = scoreObj.GetComponent<FallingBird_ScoreManager>();
		sm.soundsObj_AddPoint.Source("addPoint"); sm.soundsObj_AddFeather.Source("addFeather"); sm.soundsObj_CoinCollect.Source("coinCollect");

		// Everyplay, the music and volume, day or night, console play.
		Obj("Everyplay", Vector3.zero, null, "EveryplayObj").Add<EveryplayManager>(e => { e.guiButt = new GameObject[3]; e.touchButt = new bool[3]; });
		GameObject music = Obj("GameDirector");
		music.Source("gameMusic", true, true);
		music.Add<GameDirectorScript>(d =>
		{
			d.gamePausedBGTexture = Tex("pausedBG"); d.gamePausedButtonTexture = Tex("pausedButton"); d.gamePausedSelectorTexture = Tex("pausedSelector");
			d.myStyle = new GUIStyle(); d.myHeadingStyle = new GUIStyle();
			d.sounds = Clips("selectorMove", "answerYes", "answerNo", "pauseOpen");
		});
		Obj("VolumeManager").Add<VolumeManager>();
		Obj("DayOrNight").Add<DayOrNightManager>(d =>
		{
			// The arrays run in parallel: texturesForDay[0] and texturesForNight[0] belong to
			// materialsToChangeTexture[0], and each trunk has one day and one night material in
			// each array.
			d.materialsToChangeTexture = new[] { skyMat };
			d.texturesForDay = new[] { Tex("skyDay") }; d.texturesForNight = new[] { Tex("skyNight") };
			d.objToSwapMaterial = trunks;
			d.materialsToSwapToDay = new[] { trunkDay, trunkDay }; d.materialsToSwapToNight = new[] { trunkNight, trunkNight };
			d.objToHideAtDay = new[] { stars }; d.objToHideAtNight = new[] { sun };
			// The shared branch material is the one overwritten, so all ten rows change together.
			d.materialsToOverwrite = new[] { branchMat };
			d.materialsToOverwriteToDay = new[] { Mat("branchDay", Color.white, Tex("branchDay")) };
			d.materialsToOverwriteToNight = new[] { Mat("branchNight", Color.gray, Tex("branchNight")) };
			d.buttonInstructionObj = dayNightHint; d.sounds = Clips("dayNightSwitch");
		});
		GameObject stick = Obj("gameStickManager");
		stick.Add<gameStickManager>(m =>
		{
			// Hiding the holders, not the buttons, takes each button's glow with it.
			m.bgSky = sky.transform; m.buttsToHide = new[] { buttonA.transform.parent.gameObject, buttonB.transform.parent.gameObject };
			m.buttsToDeactivate = new[] { touchHint };
			m.treetrunks = trunks; m.guiCamera = gui; m.mgCamera = main; m.fgCamera = fg;
			// Only the retry button (resultButtons[0]) gets a different material, and it is paired
			// by index with the single material below.
			m.objToSwapMaterial = new[] { resultButtons[0] };
			m.materialsToSwapTo = new[] { Mat("retryConsole", Color.white, Tex("retryFire1")) };
			m.objToResize = new GameObject[0]; m.newSizes = new Vector3[4];
		});

		// The director was created before everything else, so its references are filled in here,
		// once all their targets exist.
		director.playerObj = player; director.controlsInstructionObj = controls; director.branchesParent = branches;
		director.scoreManager = scoreObj.transform; director.guiCamera = gui; director.skippyCatObj = cat; director.gamestickManager = stick;
		// textPopup and txtPopupGameover both point to the same popup template.
		director.goCounterObj = goCounter; director.textPopup = popup.transform; director.txtPopupGameover = popup.transform; director.menuMusicObj = menuMusic;

		TransitionRig();
		// The templates under Prefabs go inactive only now, after all their components have been
		// added and set up.
		prefabs.SetActive(false);
	}
}
