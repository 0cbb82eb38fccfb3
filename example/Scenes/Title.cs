// Title (level 2): the little bird and the cat, the title buttons, the menu pages (0 title, 1 settings,
// 2 credits) that the GUI camera slides between, the folding options row and the UI animations.
// The bird's world is at y -1000, seen by the main camera; the menu is near the origin, seen by the
// GUI cameras (pages 100 units apart; the foreground camera stays on page 0).
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// These local functions hide the class-level Clip, Clips, Tex and Box of the same names
	/// everywhere inside Title.
	/// </summary>
	public static void Title()
	{
		// Clips here are 4410 samples at 44100 Hz, a tenth of a second, against the half second
		// made by the class-level Clip used in Play.
		AudioClip Clip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false, false); }
		// ConvertAll keeps the order of the names, so sounds[i] is the clip for names[i].
		AudioClip[] Clips(params string[] names) { return System.Array.ConvertAll(names, Clip); }
		Texture2D Tex(string name) { return new Texture2D(4, 4) { name = name }; }
		GameObject Box(string name, Vector3 position, Transform parent, Color colour, Vector3 scale, string tag = null)
		{
			GameObject go = Obj(name, position, parent, tag);
			// The scale is applied before the BoxCollider is added; the collider's unit size in
			// local space then spans the whole scaled object.
			go.transform.localScale = scale;
			go.Look(colour);
			go.AddComponent<BoxCollider>();
			return go;
		}
		// A button as the menus have it: a holder (the button's parent) and the tagged button with its collider.
		GameObject Button(string name, Vector3 position, Transform parent, string tag, Color colour)
		{
			GameObject holder = Obj(name + "Holder", position, parent);
			// The holder carries the 6×6 scale and the button inside it stays at scale 1, so each
			// menu button is six units square.
			holder.transform.localScale = new Vector3(6f, 6f, 1f);
			return Box(name, Vector3.zero, holder.transform, colour, Vector3.one, tag);
		}
		Transform[] Path(Transform parent, params Vector3[] points)
		{
			var path = new Transform[points.Length];
			// Path points are empty children of the given parent, named after it plus "Point" and
			// the index, with positions in the parent's local space.
			for (int i = 0; i < points.Length; i++) path[i] = Obj(parent.name + "Point" + i, points[i], parent).transform;
			return path;
		}

		// The main camera looks at the bird's world at y −1000, well away from the menu around the
		// origin.
		Cam("Main Camera", new Vector3(0f, -1000f, -10f), 0f, "MainCamera");
		GameObject guiCam = Cam("GUI Cam", new Vector3(0f, 0f, -20f), 32f).gameObject;
		// GUI Cam draws at depth 1 and GUI FG Cam at depth 2, so the options row is drawn on top
		// of the pages.
		guiCam.camera.depth = 1;
		Cam("GUI FG Cam", new Vector3(0f, 0f, -20f), 32f).depth = 2;
		// The page positions 0, 100 and 200 match the x offsets of menuPage0, menuPage1 and
		// menuPage2 below.
		Obj("guiPagesManager").Add<guiPagesManager>(m => m.pagesPosX = new[] { 0, 100, 200 });
		TransitionRig();
		PlatformServices();

		// ---- the bird's world: the bird on its branch, the cat waiting off to the left, the trails ----
		Box("ground", new Vector3(0f, -1005f, 0f), null, new Color(0.3f, 0.6f, 0.2f), new Vector3(40f, 1f, 10f));
		GameObject birdRig = Obj("birdRig", new Vector3(0f, -1000f, 0f));
		GameObject birdy = Obj("littleBirdy", Vector3.zero, birdRig.transform);
		GameObject birdSprite = Obj("birdSprite", Vector3.zero, birdy.transform);
		birdSprite.Look(Color.white).sharedMaterial.mainTexture = Tex("littleBirdySheet");
		var particles = new Transform[3];
		string[] particleNames = { "launchParticles", "featherParticles", "leafParticles" };
		// The three particle systems stay at the root at y −1000, not under the bird, and wait to
		// be played rather than starting by themselves.
		for (int i = 0; i < 3; i++) particles[i] = Obj(particleNames[i], new Vector3(0f, -1000f, 0f)).Add<ParticleSystem>(p => p.playOnAwake = false).transform;

		GameObject cat = Obj("skippyCatTitle", new Vector3(4f, -1002f, 0f));
		cat.Add<Rigidbody>(r => r.useGravity = false);
		// The cat's collider starts disabled.
		cat.Add<BoxCollider>(c => c.enabled = false);
		GameObject catSprite = Obj("catSprite", Vector3.zero, cat.transform);
		catSprite.Look(Color.white);
		cat.Add<skippyCat_Titlescreen>(c =>
		{
			c.spriteQuadObj = catSprite; c.myAnimState = 1; c.myDelay = 2f; c.animSpeed = 0.25f;
			c.jumpForce = new Vector3(0f, 200f, 0f);
			c.spriteSet = new Texture[] { Tex("cat0"), Tex("cat1"), Tex("cat2"), Tex("catLeave") };
			// Laugh frames index spriteSet: {0, 1, 2, 1} plays cat0, cat1, cat2, cat1.
			c.animArray_Laugh = new[] { 0, 1, 2, 1 };
			c.sounds = Clips("catMeow", "catLand", "catLaugh", "catLeave");
		});

		GameObject windRig = Obj("windTrailRig", new Vector3(0f, -1000f, 5f));
		// The points are relative to windRig: from (−8, 2) up to (0, 4) and back down to (8, 2).
		Transform[] windPath = Path(windRig.transform, new Vector3(-8f, 2f, 0f), new Vector3(0f, 4f, 0f), new Vector3(8f, 2f, 0f));
		GameObject wind = Obj("windTrail", Vector3.zero, windRig.transform);
		wind.AddComponent<TrailRenderer>();
		wind.Add<WindWakerWindtrail>(w => { w.path = windPath; w.iTweenTime = 2f; w.initialDelay = 0.5f; w.loop = true; });
		GameObject leafRig = Obj("leafRig", new Vector3(0f, -1000f, 3f));
		Transform[] leafPath = Path(leafRig.transform, new Vector3(-6f, 3f, 0f), new Vector3(-2f, 1f, 0f), new Vector3(3f, 2f, 0f));
		GameObject leaf = Obj("leaf", Vector3.zero, leafRig.transform);
		leaf.Look(new Color(0.4f, 0.8f, 0.2f));
		leaf.AddComponent<TrailRenderer>();
		leaf.Add<iTweenFollowPath>(f => { f.path = leafPath; f.iTweenTime = 2f; f.loop = true; });

		// ---- page 0: logo, title buttons, settings and like buttons, the little animations ----
		Transform page0 = Obj("menuPage0").transform;
		GameObject logo = Box("gameLogo", new Vector3(0f, 15f, 0f), page0, new Color(1f, 0.8f, 0.2f), new Vector3(40f, 12f, 1f));
		logo.Add<iTweenMoveOnOffManual>(m =>
		{
			// The logo rests at y 15 and both enters from and leaves to y 60, so it moves straight
			// up and down.
			m.iTweenMoveOriginalPos = new Vector3(0f, 15f, 0f); m.iTweenMoveOnFromPos = new Vector3(0f, 60f, 0f); m.iTweenMoveOffToPos = new Vector3(0f, 60f, 0f);
			m.iTweenOnTime = 1f; m.iTweenOnDelay = 0.5f; m.iTweenOffTime = 0.5f; m.iTweenOffDelay = 0f; m.autoStart = true;
		});
		logo.Add<StoredDelay>();
		Obj("logoSign", new Vector3(0.3f, -0.4f, -0.1f), logo.transform).Add<iTweenAngleSway>(s => { s.RotZ = 10f; s.TweenTime = 1.5f; }).gameObject.Look(Color.red);
		GameObject sparkleRig = Obj("logoSparkleRig", Vector3.zero, page0);
		Transform[] sparklePath = Path(sparkleRig.transform, new Vector3(-20f, 21f, -1f), new Vector3(0f, 23f, -1f), new Vector3(20f, 21f, -1f));
		// The sparkle starts at the first path point, (−20, 21, −1); the points and the sparkle
		// share sparkleRig's space.
		Obj("logoSparkle", new Vector3(-20f, 21f, -1f), sparkleRig.transform).Add<logoTrail>(t => { t.path = sparklePath; t.iTweenTime = 2f; t.initialDelay = 1f; t.loop = true; });

		GameObject row = Obj("titleButtons", new Vector3(0f, -20f, 0f), page0);
		// The title row carries two movers: the manual one moves it along y between −20 and −60,
		// and the console-only one along x from −120 through to 120.
		row.Add<iTweenMoveOnOffManual>(m =>
		{
			m.iTweenMoveOriginalPos = new Vector3(0f, -20f, 0f); m.iTweenMoveOnFromPos = new Vector3(0f, -60f, 0f); m.iTweenMoveOffToPos = new Vector3(0f, -60f, 0f);
			m.iTweenOnTime = 1f; m.iTweenOnDelay = 0.5f; m.iTweenOffTime = 0.5f; m.iTweenOffDelay = 0f; m.autoStart = true;
		});
		row.Add<iTweenMoveOnOffConsoleOnly>(m =>
		{
			m.iTweenMoveOriginalPos = new Vector3(0f, -20f, 0f); m.iTweenMoveOnFromPos = new Vector3(-120f, -20f, 0f); m.iTweenMoveOffToPos = new Vector3(120f, -20f, 0f);
			m.iTweenOnTime = 1f; m.iTweenOnDelay = 0.5f; m.iTweenOffTime = 0.5f; m.iTweenOffDelay = 0f; m.autoStart = true;
		});
		string[] buttNames = { "buttStart", "buttScores", "buttRate", "buttAwards" };
		string[] buttTags = { "GuiButtRetry", "GuiButtScores", "GuiButtRate", "GuiButtAwards" };
		var holders = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			// Buttons at x −24 + 16i, that is −24, −8, 8 and 24, so the row is centred.
			GameObject b = Button(buttNames[i], new Vector3(-24f + 16f * i, 0f, 0f), row.transform, buttTags[i], Color.white);
			// The holders, not the buttons, are passed to the bird as guiButts.
			holders[i] = b.transform.parent;
			GameObject glow = Obj(buttNames[i] + "Glow", Vector3.zero, b.transform);
			glow.Look(Color.yellow);
			// Ids run from 2 to 5 for start, scores, rate and awards.
			int id = i + 2;
			b.Add<thisIsActive>();
			b.Add<guiJoyButtTapper>(t => { t.buttCam = guiCam; t.buttonGlow = glow; t.sounds = Clips("buttonTap"); });
			b.Add<guiButtonSelectedChecker>(c => { c.buttId = id; c.graphics = new Texture[] { Tex(buttNames[i] + "Off"), Tex(buttNames[i] + "Chosen") }; });
			b.Add<setRendererMaterialThemeColor>(f => f.newColours = new[] { new Color(1f, 0.6f, 0.1f), new Color(0.2f, 0.5f, 1f) });
		}
		Button("buttSettings", new Vector3(40f, -26f, 0f), page0, "GuiButtSettings", Color.gray).Add<guiButt_SettingsOpen>(s => s.sounds = Clips("click"));
		Button("buttLike", new Vector3(40f, 24f, 0f), page0, "GuiButtLike", Color.blue).Add<guiButt_OpenSocialMediaSite>(s => { s.buttTag = "GuiButtLike"; s.sounds = Clips("click"); });

		birdy.Add<titlescreenLittleBirdy>(t =>
		{
			t.spriteQuadObj = birdSprite; t.skippyCatObj = cat; t.gamelogoObj = logo; t.nextLevel = "Gameplay Endless";
			// guiButt and touchButt get four slots each, one per button holder.
			t.particleSystems = particles; t.guiButts = holders; t.guiButt = new GameObject[4]; t.touchButt = new bool[4];
			t.sounds = Clips("birdChirp", "birdFlap1", "birdFlap2", "birdFlap3", "birdWhoosh");
		});

		GameObject backdrop = Obj("menuBackdrop", new Vector3(0f, 0f, 10f), page0);
		backdrop.transform.localScale = new Vector3(96f, 64f, 1f);
		backdrop.Look(new Color(0.5f, 0.8f, 1f));
		// The backdrop fades from 0 to 1 over 1 s, starting after 0.5 s.
		backdrop.Add<alphaFadeOn>(a => { a.alphaTarget = 1f; a.alphaStart = 0f; a.tweenTime = 1f; a.delayStart = 0.5f; });
		// Add returns the component, so .gameObject gets back to the object to give it a look.
		Obj("tapToStart", new Vector3(0f, -8f, 0f), page0).Add<alphaFadePulse>(a => { a.alphaTo = 0.2f; a.tweenTime = 1f; }).gameObject.Look(Color.white);
		Obj("cloud", new Vector3(-30f, 26f, 5f), page0).Add<iTweenPositionSway>(s => { s.RotX = 4f; s.TweenTime = 3f; }).gameObject.Look(Color.white);
		Obj("newBadge", new Vector3(20f, 8f, -1f), page0).Add<iTweenScaleOnOff>(s => { s.iTweenOnTime = 0.5f; s.iTweenOnDelay = 1f; s.iTweenOffTime = 0.5f; s.iTweenOffDelay = 2f; s.autoStart = true; }).gameObject.Look(Color.red);
		Obj("highscoreBubble", new Vector3(-20f, 8f, -1f), page0).Add<velnoDor_iTweenScaleOnOff>(s => { s.iTweenOnTime = 0.5f; s.iTweenOnDelay = 1f; s.autoStart = true; }).gameObject.Look(Color.white);
		Obj("lockedSign", new Vector3(0f, 0f, -2f), page0).Add<accessDeniedScaleOnOff>(s => { s.iTweenOnTime = 0.3f; s.iTweenOnDelay = 0f; s.iTweenOffTime = 0.3f; s.iTweenOffDelay = 1f; }).gameObject.Look(Color.red);
		GameObject pop = Obj("welcomePop", new Vector3(0f, 4f, -1f), page0);
		// The popup starts at zero scale and is invisible until it scales on to 4×4.
		pop.transform.localScale = Vector3.zero;
		pop.Look(Color.green);
		pop.Add<advancedPopOnOff>(p => { p.ScaleOnTo = new Vector3(4f, 4f, 1f); p.ScaleOffTo = Vector3.zero; p.onTime = 0.5f; p.offTime = 0.3f; p.onDurationTime = 2f; });
		GameObject grow = Obj("growSign", new Vector3(30f, 0f, -1f), page0);
		grow.Look(Color.magenta);
		grow.Add<iTweenScaleTo>(s => { s.iTweenToScale = new Vector3(3f, 3f, 1f); s.iTweenTime = 1f; s.iTweenDelay = 2f; });
		GameObject tagline = Obj("tagline", new Vector3(0f, 6f, -1f), page0);
		tagline.Look(Color.white);
		tagline.Add<TextMesh>(m => m.text = "Tap to fly!");
		// One tick clip is used by both the AudioSource and autotype.
		AudioClip tick = Clip("typeTick");
		tagline.Add<AudioSource>(s => { s.clip = tick; s.playOnAwake = false; });
		tagline.Add<autotype>(a => { a.letterPause = 0.1f; a.sound = tick; });

		// ---- the folding options row, seen by the foreground camera ----
		Transform fg = Obj("fgOptions").transform;
		// The options buttons sit on this row at y −16, −8 and 0, and the open/close button below
		// is handed all three.
		Transform optionsRow = Obj("optionsRow", new Vector3(-40f, 0f, 1f), fg).transform;
		GameObject fb = Box("buttFacebook", new Vector3(0f, -16f, 0f), optionsRow, Color.blue, new Vector3(5f, 5f, 1f), "GuiButtFacebook");
		fb.Add<guiButt_FacebookOpen>(b => { b.canOpenOptionsLayer = true; b.sounds = Clips("click"); });
		GameObject tw = Box("buttTwitter", new Vector3(0f, -8f, 0f), optionsRow, Color.cyan, new Vector3(5f, 5f, 1f), "GuiButtTwitter");
		tw.Add<guiButt_TwitterOpen>(b => { b.canOpenOptionsLayer = true; b.sounds = Clips("click"); });
		GameObject dev = Box("buttDevSite", new Vector3(0f, 0f, 0f), optionsRow, Color.green, new Vector3(5f, 5f, 1f), "ButtStage1");
		dev.Add<guiButt_DevSiteOpen>(b => { b.canOpenOptionsLayer = true; b.sounds = Clips("click"); });
		Button("buttOptions", new Vector3(-40f, -26f, 0f), fg, "OptionsButtOpenClose", Color.gray)
			.Add<guiButt_OptionsOpenClose>(o => { o.canOpenOptionsLayer = true; o.buttons = new[] { fb, tw, dev }; o.sounds = Clips("click"); });

		// ---- page 1: settings ----
		Transform page1 = Obj("menuPage1", new Vector3(100f, 0f, 0f)).transform;
		Button("buttSettingsClose", new Vector3(40f, -26f, 0f), page1, "GuiButtSettingsX", Color.gray).Add<guiButt_SettingsClose>(s => { s.buttTag = "GuiButtSettingsX"; s.sounds = Clips("click"); });
		GameObject sound = Button("buttSound", new Vector3(-20f, 10f, 0f), page1, "GuiButtSounds", Color.white);
		sound.Add<guiButt_SoundOnOff>(s => { s.graphic = new[] { Tex("soundOn"), Tex("soundOff") }; s.sounds = Clips("click"); });
		GameObject slider = Obj("volumeSlider", new Vector3(15f, 10f, 0f), page1);
		Obj("sliderBar", Vector3.zero, slider.transform).Look(Color.gray).transform.localScale = new Vector3(25f, 1f, 1f);
		GameObject thumb = Obj("sliderThumb", Vector3.zero, slider.transform);
		thumb.Look(Color.white).transform.localScale = new Vector3(2f, 3f, 1f);
		// The thumb is scaled 2×3 against the 25-wide bar.
		slider.Add<volumeSlider>(s => s.sliderThumb = thumb);
		Button("buttReset", new Vector3(-20f, -15f, 0f), page1, "GuiButtReset", Color.red).Add<guiButt_SettingsReset>(s => { s.buttTag = "GuiButtReset"; s.sounds = Clips("click"); });
		GameObject creditsButt = Button("buttCredits", new Vector3(20f, -15f, 0f), page1, "GuiButtCredits", Color.white);

		// ---- page 2: credits ----
		Transform page2 = Obj("menuPage2", new Vector3(200f, 0f, 0f)).transform;
		GameObject creditsBG = Obj("creditsBG", new Vector3(0f, 0f, 5f), page2);
		creditsBG.transform.localScale = new Vector3(96f, 64f, 1f);
		creditsBG.Look(new Color(0.1f, 0.1f, 0.2f));
		GameObject prefabs = Obj("prefabs");
		// The holder is switched off before the credit-line template is put under it, so the
		// template is never active in the hierarchy.
		prefabs.SetActive(false);
		GameObject linePrefab = Obj("creditLine", Vector3.zero, prefabs.transform);
		linePrefab.Look(Color.white);
		linePrefab.AddComponent<TextMesh>();
		Material entryMat = new Material((Shader)null) { name = "entryFont" }, titleMat = new Material((Shader)null) { name = "titleFont", color = Color.yellow };
		GameObject roll = Obj("creditsRoll", new Vector3(0f, -45f, 0f), page2);
		roll.Add<CreditsRoll>(c =>
		{
			// Six line slots hold three titles and three entries; the two font arrays pair by
			// index, entry style first and title style second.
			c.prefab = linePrefab.transform; c.creditLine = new Transform[6];
			c.creditTitleText = new[] { "Game Design", "Art", "Music" };
			c.creditEntryText = new[] { "The Designer", "The Artist", "The Composer" };
			c.fontToUse = new[] { new Font("entryFont"), new Font("titleFont") };
			c.fontMaterial = new[] { entryMat, titleMat };
			// Heights go up in pairs: each title sits 6 above its entry, and each pair sits 8
			// above the one before (0/6, 14/20, 28/34).
			c.lineHeights = new[] { 0f, 6f, 14f, 20f, 28f, 34f };
			c.creditsSpeed = 8f;
			// Both markers are placed at the credits page's origin.
			c.creditsMarkerStart = Obj("creditsMarkerStart", Vector3.zero, page2).transform;
			c.creditsMarkerFin = Obj("creditsMarkerFin", Vector3.zero, page2).transform;
		});
		// The open button and the close button below are given the same roll and background.
		creditsButt.Add<guiButt_CreditsOpen>(c => { c.creditsRoll = roll.transform; c.creditsBGobj = creditsBG.transform; c.sounds = Clips("click"); });
		Button("buttCreditsClose", new Vector3(40f, -26f, 0f), page2, "GuiButtCreditsX", Color.gray)
			.Add<guiButt_CreditsClose>(c => { c.creditsRoll = roll.transform; c.creditsBGobj = creditsBG.transform; c.sounds = Clips("click"); });
	}
}
