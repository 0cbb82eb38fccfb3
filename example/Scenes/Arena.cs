// The arena game: a ball on a walled floor grows a breach field and, when it jumps, lands a
// teleport ring that captures the coloured enemy balls inside it, against the clock, with
// powerup crates. Prefabs sit under the inactive "Prefabs" object, where Instantiate copies them.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the arena scene. Objects that reference each other are made first as bare
	/// GameObjects, and their components are wired afterwards: the breach field gets its director
	/// at 704, and the director gets the score manager at 713.
	/// </summary>
	public static void Arena()
	{
		// An orthographic size of 0 makes Cam build a perspective camera. It sits 16 up and 10
		// back, tilted 55 degrees down onto the floor.
		Cam("Main Camera", new Vector3(0f, 16f, -10f), 0f, "MainCamera").transform.rotation = Quaternion.Euler(55f, 0f, 0f);

		GameObject prefabs = Obj("Prefabs");
		// Deactivating the holder makes every template built under it inactive in the hierarchy,
		// so none of them plays until it is copied.
		prefabs.SetActive(false);
		Transform txtPopup = ArenaText("txtPopup", prefabs.transform), txtPopupGameover = ArenaText("txtPopupGameover", prefabs.transform);
		Transform scorePopup = ArenaText("scorePopup", prefabs.transform), timeAddOn = ArenaText("timeAddOn", prefabs.transform);
		Transform landingFx = ArenaFx("landingFx", prefabs.transform), teleportFx = ArenaFx("teleportFx", prefabs.transform);
		Transform explosionFx = ArenaFx("explosionFx", prefabs.transform), pickupFx = ArenaFx("pickupFx", prefabs.transform);

		// The floor, and the walls that turn the enemies round.
		Obj("Ground", new Vector3(0f, -0.5f, 0f), null, "Ground").Add<BoxCollider>().transform.localScale = new Vector3(16f, 1f, 10f);
		// The floor is 16 by 10, centred on the origin, so its edges are at x ±8 and z ±5. This
		// wall, 1 deep at z 5.5, spans z 5 to 6 and so sits just past the edge. Its length of 18
		// also covers the east and west walls, which span x 8 to 9.
		ArenaWall("wallNorth", new Vector3(0f, 1f, 5.5f), new Vector3(18f, 2f, 1f));
		ArenaWall("wallSouth", new Vector3(0f, 1f, -5.5f), new Vector3(18f, 2f, 1f));
		ArenaWall("wallEast", new Vector3(8.5f, 1f, 0f), new Vector3(1f, 2f, 10f));
		ArenaWall("wallWest", new Vector3(-8.5f, 1f, 0f), new Vector3(1f, 2f, 10f));

		// The player's ball, with its breach field, teleport ring, shell and effects.
		GameObject ball = Obj("Player", new Vector3(0f, 0.6f, 0f), null, "Player");
		ball.Look(Color.gray);
		ball.Add<SphereCollider>();
		ball.Add<Rigidbody>(r => r.mass = 2f);
		// The director parents the teleporter powerup's particle copies to this shell.
		Transform shell = Obj("outerShell", Vector3.zero, ball.transform).transform;
		GameObject rupture = Obj("ruptureGraphic", Vector3.zero, ball.transform);
		rupture.transform.localScale = Vector3.one * 1.4f;
		// Index 0 is the plain look and index 1 the shield look. The director gets this same array
		// at 723: ActivatePowerup02 switches the graphic to [1] and EndCurrentPowerup puts it back
		// to [0].
		Material[] ruptureMaterials = { ArenaMaterial("rupture", new Color(1f, 1f, 1f, 0.2f)), ArenaMaterial("ruptureShield", new Color(0f, 0.6f, 1f, 0.6f)) };
		rupture.AddComponent<MeshRenderer>().sharedMaterial = ruptureMaterials[0];
		GameObject breach = Obj("breachField", Vector3.zero, ball.transform);
		// Zero width in x and z means the field covers nothing until it is scaled out; 0.05 keeps
		// it flat.
		breach.transform.localScale = new Vector3(0f, 0.05f, 0f);
		breach.Look(new Color(1f, 0.3f, 0f, 0.4f));
		breach.Add<CapsuleCollider>(c => c.isTrigger = true);
		breach.Add<AudioSource>(a => { a.clip = ArenaClip("breachHum"); a.loop = true; a.playOnAwake = false; });
		// Kept in a variable so that its messagee can be set once the Director object exists.
		breachCollider field = breach.Add<breachCollider>(b => b.scorePopup = scorePopup);
		// The ring starts at size 0. The teleporter's cylinder is 8 units across in x and z. Both
		// are children of the ball, so they move with it.
		GameObject ring = ArenaRing("teleportRing", ball.transform, 0f, scorePopup, teleportFx);
		GameObject teleporter = ArenaRing("teleporterCylinder", ball.transform, 8f, scorePopup, teleportFx);
		GameObject ventLight = Obj("ventLight", Vector3.zero, ball.transform);
		ventLight.Add<Light>();
		GameObject blastLight = Obj("gameoverBlastLight", Vector3.zero, ball.transform);
		blastLight.Add<Light>(l => l.intensity = 0f);
		GameObject dust = Obj("dust", Vector3.zero, ball.transform);
		dust.Add<ParticleEmitter>();
		GameObject breachSound = Obj("breachSound", Vector3.zero, ball.transform);
		breachSound.Add<AudioSource>(a => { a.clip = ArenaClip("breachRumble"); a.loop = true; a.playOnAwake = false; });
		Transform vent = ArenaFx("ventFx", ball.transform);
		Transform gameoverFx = ArenaFx("gameoverFx", ball.transform);
		gameoverFx.gameObject.SetActive(false);
		ball.Add<ballroller>(b =>
		{
			b.breachCylinder = breach.transform; b.teleportCylinder = ring.transform;
			b.ventParticles = new[] { vent }; b.ventLight = ventLight.transform; b.dustParticleSystem = dust.transform;
			b.gameoverParticles = new[] { gameoverFx }; b.gameoverBlastLight = blastLight.transform;
			b.landingParticles = new[] { landingFx }; b.explosionParticles = new[] { explosionFx };
			b.breachSound = breachSound.transform;
			b.sounds = new[] { ArenaClip("ballHit"), ArenaClip("land1"), ArenaClip("land2"), ArenaClip("land3"), ArenaClip("ballBump"),
				ArenaClip("vent"), ArenaClip("jump"), ArenaClip("roll"), ArenaClip("explode") };
		});

		// The enemies, one prefab a colour, and the manager that spawns them.
		string[] colours = { "Red", "Green", "Blue", "Purple", "Orange", "White" };
		Color[] tints = { Color.red, Color.green, Color.blue, new Color(0.6f, 0f, 0.8f), new Color(1f, 0.5f, 0f), Color.white };
		var enemies = new Transform[6];
		// Colours and tints pair by index, so each enemy template is tagged from its colour (for
		// example "enemyRed") and drawn in the matching tint.
		for (int i = 0; i < 6; i++) enemies[i] = ArenaEnemy(colours[i], tints[i], prefabs.transform, timeAddOn);
		GameObject spawner = Obj("EnemySpawnManager", Vector3.zero, null, "enemySpawnManager");
		var spawnPoints = new Transform[6];
		// i % 3 gives x of -6, 0 and 6, and i < 3 picks the far row. For example, i = 4 gives (0,
		// 0.6, -3.5). All six points lie inside the floor, at the player's height.
		for (int i = 0; i < 6; i++) spawnPoints[i] = Obj("spawnPoint" + i, new Vector3(-6f + 6f * (i % 3), 0.6f, i < 3 ? 3.5f : -3.5f), spawner.transform).transform;
		spawner.Add<enemySpawnManager>(m => { m.spawnPoints = spawnPoints; m.enemyToSpawn = enemies; });

		// The powerup crates: 1 freeze, 2 shield, 3 repel, 4 teleporter.
		var crates = new Transform[4];
		// Type is i + 1, so crates[0] is type 1 (freeze) and crates[3] is type 4 (teleporter).
		for (int i = 0; i < 4; i++) crates[i] = ArenaCrate(i + 1, prefabs.transform, landingFx, pickupFx);

		// The HUD bar the powerup icon shows in, the clock and the score.
		GameObject hud = Obj("powerupHUD", new Vector3(0f, 10f, 6f));
		hud.Look(Color.black);
		GameObject icon = Obj("powerupIcon", Vector3.zero, hud.transform);
		icon.Look(Color.white);
		// The HUD readouts: each shows the static its getDataFrom names.
		HudText("hudPowerupName", "director.STATICpowerupName", new Vector3(1f, 0f, 0f), hud.transform);
		HudText("hudPowerupSeconds", "director.STATICpowerupLifeTime", new Vector3(2f, 0f, 0f), hud.transform);
		HudText("hudClock", "CountdownTimer.STATICTimeLeft", new Vector3(-6f, 11f, 6f));
		HudText("hudEnemiesNeeded", "director.STATICstringEnemiesNeeded", new Vector3(-3f, 11f, 6f));
		HudText("hudPoints", "ScoreManager.STATICpointsToShow", new Vector3(3f, 11f, 6f));
		HudText("hudPointsSaved", "ScoreManager.STATICpointsSavedToShow", new Vector3(6f, 11f, 6f));
		GameObject clock = Obj("CountdownTimer", new Vector3(-6f, 10f, 6f), null, "countdownTimer");
		clock.Look(Color.white);
		clock.Add<CountdownTimer>(c =>
		{
			// A two-minute round.
			c.countDownSeconds = 120;
			c.boxMaterials = new[] { ArenaMaterial("clockBox", Color.white), ArenaMaterial("clockBoxHurry", Color.red) };
			c.sounds = new[] { ArenaClip("tick"), ArenaClip("tock") };
		});
		GameObject score = Obj("Score", new Vector3(6f, 10f, 6f));
		score.Add<TextMesh>();
		GameObject highscore = Obj("Highscore", new Vector3(6f, 10f, 7f));
		highscore.Add<TextMesh>();
		GameObject timebonus = Obj("TimeBonus", new Vector3(6f, 10f, 5f));
		timebonus.Add<TextMesh>();
		// Only the time bonus text gets a renderer of its own here; the score and highscore texts
		// have just a TextMesh.
		timebonus.AddComponent<MeshRenderer>();

		// The GameObject is made before the ScoreManager and director components so that each of
		// them can be handed the other's transform.
		GameObject dir = Obj("Director", Vector3.zero, null, "Director");
		// An enemy that touches the breach field ends the game.
		field.messagee = dir; field.message = "GameOver";
		GameObject scoreManager = Obj("ScoreManager");
		scoreManager.Add<ScoreManager>(s =>
		{
			s.directorObj = dir.transform; s.scoreObject = score.transform; s.highscoreObject = highscore.transform;
			s.timebonusObject = timebonus.transform; s.player = ball; s.textPopup = txtPopup;
			s.bonusFont = new[] { new Font("bonusFont"), new Font("bonusFontLow") };
			s.bonusFontMaterial = new[] { ArenaMaterial("bonusFont", Color.white), ArenaMaterial("bonusFontLow", Color.red) };
		});
		dir.Add<director>(d =>
		{
			d.scoreManager = scoreManager.transform; d.txtPopupGameover = txtPopupGameover; d.textPopup = txtPopup;
			d.player = ball.transform; d.playerOuterShell = shell; d.enemySpawnManager = spawner.transform;
			// Must match a scene name in Scenes.all, where "HighscoreScreen" is registered.
			d.nextLevel = "HighscoreScreen";
			d.sounds = new[] { ArenaClip("gameover"), ArenaClip("powerupEnding"), ArenaClip("timeout"), ArenaClip("stageComplete") };
			d.powerups = crates;
			// Indexed by powerup type minus one. ActivatePowerup02 (shield) uses index 1, so it
			// shows iconShield for powerupLifeTimes[1] = 8. ActivatePowerup04 (teleporter) uses
			// index 3, so it shows iconTeleport for 6.
			d.powerupMaterials = new[] { ArenaMaterial("iconFreeze", Color.cyan), ArenaMaterial("iconShield", Color.blue), ArenaMaterial("iconRepel", Color.magenta), ArenaMaterial("iconTeleport", Color.yellow) };
			d.powerupLifeTimes = new[] { 5f, 8f, 6f, 6f };
			d.powerupHUDContainer = hud.transform; d.powerupHUDIcon = icon.transform; d.offPos = new Vector3(30f, 0f, 0f);
			d.ruptureGraphic = rupture.transform; d.ruptureMaterials = ruptureMaterials;
			d.powerupFreezeParticles = new[] { ArenaFx("freezeFx", prefabs.transform) };
			d.powerupRepelParticles = new[] { ArenaFx("repelFx", prefabs.transform) };
			// ActivatePowerup04 copies each template here to the player's position, parents the
			// copy to the shell, and starts it if it is not already playing.
			d.powerupTeleporterParticles = new[] { ArenaFx("teleporterFx", prefabs.transform) };
			// EndCurrentPowerup deactivates this cylinder and ActivatePowerup04 activates it.
			d.powerupTeleporterCylinder = teleporter.transform;
		});
	}

	/// <summary>A HUD text that shows the static named by fromWhere.</summary>
	static void HudText(string name, string fromWhere, Vector3 position, Transform parent = null)
	{
		// The text is added before getDataFrom, so the TextMesh is already on the object when the
		// readout component arrives.
		GameObject go = Obj(name, position, parent);
		go.Add<TextMesh>();
		go.Add<getDataFrom>(g => g.fromWhere = fromWhere);
	}

	/// <summary>
	/// 44100 samples at 44100 Hz on one channel makes a one-second mono clip under the given name.
	/// </summary>
	static AudioClip ArenaClip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false, false); }

	/// <summary>
	/// A lone material that is attached to nothing. Unlike Look, it is handed to components that
	/// switch between materials.
	/// </summary>
	static Material ArenaMaterial(string name, Color colour) { return new Material((Shader)null) { name = name, color = colour }; }

	static Transform ArenaText(string name, Transform parent)
	{
		GameObject go = Obj(name, Vector3.zero, parent);
		go.Add<TextMesh>();
		// The text gets its own renderer alongside the TextMesh.
		go.AddComponent<MeshRenderer>();
		return go.transform;
	}

	static Transform ArenaFx(string name, Transform parent)
	{
		GameObject go = Obj(name, Vector3.zero, parent);
		// With no play on awake and no looping, a copy plays only once it is started, for example
		// by the director's Play call on the teleporter particles.
		go.Add<ParticleSystem>(p => { p.playOnAwake = false; p.loop = false; });
		return go.transform;
	}

	static void ArenaWall(string name, Vector3 position, Vector3 size)
	{
		// The "enemyBounds" tag marks what turns the enemies round, as the wall comment in Arena
		// says.
		GameObject wall = Obj(name, position, null, "enemyBounds");
		wall.transform.localScale = size;
		wall.Add<BoxCollider>();
		wall.Look(Color.gray);
	}

	/// <summary>A flat cylinder that captures the enemies inside it (the ring a jump leaves, or the teleporter powerup's).</summary>
	static GameObject ArenaRing(string name, Transform ball, float size, Transform scorePopup, Transform teleportFx)
	{
		GameObject ring = Obj(name, Vector3.zero, ball);
		// Size scales only x and z; the height stays a flat 0.05.
		ring.transform.localScale = new Vector3(size, 0.05f, size);
		ring.Look(new Color(0f, 1f, 1f, 0.4f));
		ring.Add<CapsuleCollider>(c => c.isTrigger = true);
		// The pop-up and effect are inactive templates from the Prefabs holder.
		ring.Add<teleportCollider>(t => { t.scorePopup = scorePopup; t.teleportParticles = new[] { teleportFx }; });
		return ring;
	}

	/// <summary>An enemy: the colour-tagged holder, and under it the ball tagged "enemy" that rolls
	/// where its nav needle points. The needle turns back the holder's spawn rotation.</summary>
	static Transform ArenaEnemy(string colour, Color tint, Transform prefabs, Transform timeAddOn)
	{
		// The holder carries the colour tag, while the rolling ball under it carries the shared
		// "enemy" tag.
		GameObject root = Obj("enemy" + colour, Vector3.zero, prefabs, "enemy" + colour);
		GameObject ball = Obj("enemyBall", Vector3.zero, root.transform, "enemy");
		ball.Look(tint);
		ball.Add<SphereCollider>();
		ball.Add<Rigidbody>();
		// The clip is one second long, and play on awake is off.
		ball.Add<AudioSource>(a => { a.clip = ArenaClip("chainNote"); a.playOnAwake = false; });
		Transform needle = Obj("navNeedle", Vector3.zero, ball.transform).transform;
		needle.localRotation = Quaternion.Euler(90f, 0f, 0f);
		GameObject light = Obj("ventLight", Vector3.zero, ball.transform);
		light.Add<Light>();
		GameObject dust = Obj("dust", Vector3.zero, ball.transform);
		dust.Add<ParticleEmitter>();
		ball.Add<enemyroller>(e =>
		{
			e.navNeedle = needle; e.ventLight = light.transform; e.dustParticleSystem = dust.transform;
			e.timeAddOn = timeAddOn; e.sounds = new[] { ArenaClip("teleported") };
		});
		return root.transform;
	}

	/// <summary>A powerup crate: the falling box, and under it the pickup trigger.</summary>
	static Transform ArenaCrate(int type, Transform prefabs, Transform landingFx, Transform pickupFx)
	{
		GameObject crate = Obj("powerupCrate" + type, Vector3.zero, prefabs);
		crate.Look(Color.yellow);
		crate.Add<BoxCollider>();
		crate.Add<Rigidbody>();
		// The landing effect is the same template the player's landings use.
		crate.Add<powerupDrop>(p => { p.landingParticles = new[] { landingFx }; p.sounds = new[] { ArenaClip("crateLand") }; });
		GameObject pickup = Obj("pickup", Vector3.zero, crate.transform);
		// The trigger is 1.6 units a side, wider than the crate's unscaled box, so the pickup
		// reaches past the crate.
		pickup.Add<BoxCollider>(c => { c.isTrigger = true; c.size = Vector3.one * 1.6f; });
		// Type runs from 1 to 4 and matches the crate's name and the order in the powerup comment.
		pickup.Add<powerupCollect>(p => { p.powerupType = type; p.myParticles = new[] { pickupFx }; p.sounds = new[] { ArenaClip("powerupGet") }; });
		return crate.transform;
	}
}
