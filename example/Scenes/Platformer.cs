// The platformer stage (a rivet stage): the player with its CharacterController, ground, a one-way
// platform, a falling girder, a loose crate, nine rivets (the last a key rivet), a mop, a Dalek,
// the death zone over the pit on the left, the exit zone on the right, the Director, the score and
// time HUD, and the camera rig that follows the player. Prefabs sit under the inactive "Prefabs".
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Order matters here: the inactive Prefabs holder and its templates come first because the
	/// blast, grenade, laser, player, rivets and Dalek are handed them, and the EndZone and girder
	/// exist before the Director that points at them.
	/// </summary>
	public static void Platformer()
	{
		Transform prefabs = Obj("Prefabs").transform;
		// Deactivating the holder keeps every template built under it hidden and idle, while the
		// scripts given those templates can still reference them.
		prefabs.gameObject.SetActive(false);
		Transform popup = PlatformerKit.TextPrefab("scorePopup", prefabs);
		Transform txtPopup = PlatformerKit.TextPrefab("txtPopup", prefabs);
		Transform glow = PlatformerKit.Prefab("spawnGlow", prefabs, Color.cyan);
		Transform deadDoctor = PlatformerKit.Prefab("deadDoctor", prefabs, Color.gray);
		Transform deadDalek = PlatformerKit.Prefab("deadDalek", prefabs, Color.gray);

		// The blast: two animated quads and a trigger that costs a life.
		Transform blast = PlatformerKit.Prefab("grenadeBlast", prefabs, Color.yellow);
		blast.gameObject.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(2f, 2f, 2f); });
		blast.gameObject.Add<DeathTrigger>();
		Transform[] blastQuads = { PlatformerKit.Prefab("blastQuad0", blast, Color.yellow), PlatformerKit.Prefab("blastQuad1", blast, Color.yellow) };
		blast.gameObject.Add<DalekGrenadeExplosion>(e => { e.charTexture = PlatformerKit.Textures("blast", 3); e.charQuad = blastQuads; e.animTimer = 0.2f; e.lifeTimer = 1f; });
		// The grenade falls with its collider off until it is clear of the Dalek.
		Transform grenade = PlatformerKit.Prefab("grenade", prefabs, Color.red);
		grenade.gameObject.Add<BoxCollider>(c => { c.size = new Vector3(0.4f, 0.4f, 0.4f); c.enabled = false; });
		grenade.gameObject.Add<Rigidbody>();
		// grenadeBlast points at the template built above, so the blast must exist before the
		// grenade.
		grenade.gameObject.Add<DalekGrenade>(g => { g.delayCollider = 0.5f; g.grenadeBlast = blast; });
		// The laser bolt falls from the Dalek; its beam below the muzzle costs a life.
		Transform laser = PlatformerKit.Prefab("laserBullet", prefabs, Color.green);
		laser.gameObject.Add<Rigidbody>();
		// The beam hangs 1.6 below the bolt's origin, so the bolt's own Rigidbody carries the
		// trigger down with it.
		GameObject beam = Obj("beam", new Vector3(0f, -1.6f, 0f), laser);
		beam.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(0.3f, 0.5f, 0.3f); });
		beam.Add<DeathTrigger>();

		// Ground, the parking ledge the player waits on before it spawns, the pit's death zone.
		PlatformerKit.Solid("Ground", new Vector3(14f, -0.5f, 0f), new Vector3(32f, 1f, 4f));
		// The ledge's centre x of -40 matches SpawnPark in BuildPlayer, and with its top at y 0
		// the player placed at y 1.05 stands on it.
		PlatformerKit.Solid("ParkingLedge", new Vector3(-40f, -0.5f, 0f), new Vector3(20f, 1f, 4f));
		// Ground spans x -2 to 30 (centre 14, width 32); this zone, centre -11 and width 18, spans
		// -20 to -2, so it starts exactly where the ground ends and lies below it at y -6.
		Obj("DeathZone", new Vector3(-11f, -6f, 0f)).Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(18f, 2f, 8f); }).gameObject.Add<DeathTrigger>();
		// At y 2.75 with thickness 0.5 the platform's top is at 3, just under rivet7, which is
		// placed at y 4 further down.
		GameObject oneWay = PlatformerKit.Solid("OneWayPlatform", new Vector3(12f, 2.75f, 0f), new Vector3(4f, 0.5f, 4f));
		oneWay.Add<PlatformOneWay>();
		// Kinematic and without gravity, the girder stays put on its own; the Director receives it
		// as both a falling platform and a temporal shifter.
		GameObject girder = PlatformerKit.Solid("FallingGirder", new Vector3(5f, 7.75f, 0f), new Vector3(4f, 0.5f, 4f));
		girder.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
		// Centre y 0.5 and size 1 rest the crate on the ground's top at y 0; the drag of 4 damps
		// its motion.
		GameObject crate = PlatformerKit.Solid("Crate", new Vector3(-1f, 0.5f, 0f), Vector3.one);
		crate.Add<Rigidbody>(r => r.drag = 4f);

		GameObject player = PlatformerKit.BuildPlayer(deadDoctor);

		AudioClip rivetClip = PlatformerKit.Clip("rivet");
		// Seven rivets on the ground row make rivet0 to rivet6; with rivet7 and keyRivet below
		// that gives nine, and only keyRivet passes true for key.
		float[] rivetX = { 2f, 3f, 4f, 5f, 6f, 7f, 15f };
		for (int i = 0; i < rivetX.Length; i++)
			PlatformerKit.Rivet("rivet" + i, new Vector3(rivetX[i], 1f, 0f), false, popup, rivetClip);
		PlatformerKit.Rivet("rivet7", new Vector3(12f, 4f, 0f), false, popup, rivetClip);
		PlatformerKit.Rivet("keyRivet", new Vector3(19f, 1f, 0f), true, popup, rivetClip);
		GameObject mop = Obj("mop", new Vector3(8f, 1f, 0f));
		mop.Look(Color.blue);
		mop.Add<BoxCollider>(c => c.isTrigger = true);
		mop.Add<pickupMop>(m => m.sounds = new[] { PlatformerKit.Clip("hammerTime") });

		// The spawn marker is tagged EnemySpawn and shares the Dalek's height of 3.2, four to its
		// right.
		Obj("EnemySpawn", new Vector3(24f, 3.2f, 0f), null, "EnemySpawn");
		PlatformerKit.BuildDalek(grenade, laser, glow, deadDalek, popup);

		// The exit trigger at x 24 lies within the ground's span, 6 short of its right end at 30.
		GameObject endZone = Obj("EndZone", new Vector3(24f, 1.5f, 0f));
		endZone.Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(3f, 3f, 4f); });
		endZone.Add<AudioSource>(a => { a.clip = PlatformerKit.Clip("beep"); a.playOnAwake = false; });
		endZone.Add<Director_EndZone>();

		GameObject gameover = Obj("GameOverBox", new Vector3(0f, 4f, -2f));
		Obj("GameOverText", Vector3.zero, gameover.transform).Add<TextMesh>(t => t.text = "Game Over");
		GameObject director = Obj("Director", new Vector3(8f, 18f, 0f), null, "Director");
		director.Add<Director>(d =>
		{
			d.currentSceneName = "platformer";
			d.levelToLoad = Find("platformer");
			d.isRivetStage = true;
			d.endzone = endZone.transform;
			d.fallingPlatforms = new[] { girder.transform };
			d.temporalShifters = new[] { girder.transform };
			d.txtPopup = txtPopup;
			d.gameoverBox = gameover.transform;
			d.sounds = new[] { PlatformerKit.Clip("temporalShift"), PlatformerKit.Clip("platformsFall"), PlatformerKit.Clip("stageClear") };
		});

		GameObject hud = Obj("HUD", new Vector3(0f, 8f, -2f));
		hud.Add<ScoreManager>(s =>
		{
			s.directorObj = director.transform;
			// The three HUD texts are built as children of the HUD object, not under the inactive
			// Prefabs, so they are shown.
			s.scoreObject = PlatformerKit.TextPrefab("Score", hud.transform);
			s.highscoreObject = PlatformerKit.TextPrefab("Highscore", hud.transform);
			s.timebonusObject = PlatformerKit.TextPrefab("TimeBonus", hud.transform);
			s.bonusFont = new[] { new Font("bonus"), new Font("bonusLow") };
			s.bonusFontMaterial = new[] { new Material((Shader)null) { name = "bonus" }, new Material((Shader)null) { name = "bonusLow" } };
			s.timebonus = 90;
			s.timebonusTimer = 30;
			s.textPopup = popup;
		});

		// The camera rig keeps its height and follows the player's x; the camera target snaps to it.
		GameObject rig = Obj("CameraRig", new Vector3(0f, 3f, 0f));
		rig.Add<SmoothFollowZX>(f => f.target = player.transform);
		// The camera is a child of the rig, placed 15 back along z, so it moves only as the rig
		// moves.
		Cam("Main Camera", new Vector3(0f, 0f, -15f), 0f, "MainCamera", rig.transform);
		GameObject camTarget = Obj("CameraTarget");
		camTarget.Add<SmoothFollow3D>(f => f.target = player.transform);
		camTarget.Add<CameraTargetAttributes>();
		// The sky backdrop follows on the ground plane through its follower.
		GameObject skyFollower = Obj("SkyFollower", new Vector3(0f, 12f, 0f));
		Obj("Sky", new Vector3(0f, 12f, 0f)).Add<SmoothFollow2D>(f => { f.target = player.transform; f.follower = skyFollower.transform; });
	}

	// The stage's own helpers, kept apart from the other scenes' builders.
	static class PlatformerKit
	{
		/// <summary>
		/// The player starts at SpawnPark on the ledge; spawnPoint holds the park at index 0 and
		/// SpawnStart at index 1, both 1.05 above a top surface at y 0.
		/// </summary>
		internal static GameObject BuildPlayer(Transform deadDoctor)
		{
			Transform spawn0 = Obj("SpawnPark", new Vector3(-40f, 1.05f, 0f)).transform;
			Transform spawn1 = Obj("SpawnStart", new Vector3(0f, 1.05f, 0f)).transform;
			GameObject player = Obj("Player", spawn0.position, null, "Player");
			player.Add<CharacterController>();
			Transform[] quads = { Prefab("charQuad0", player.transform, Color.white), Prefab("charQuad1", player.transform, Color.white) };
			// Hammer heads in front, in front and above, and above, in the player's own frame.
			Vector3[] reach = { new Vector3(0f, 0f, 1f), new Vector3(0f, 1.5f, 0.8f), new Vector3(0f, 1.5f, 0f) };
			var hammer = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				GameObject h = Obj("hammerCollider" + i, reach[i], player.transform);
				h.Add<BoxCollider>(c => c.isTrigger = true);
				h.Add<HammerCollider>();
				hammer[i] = h.transform;
			}
			GameObject sonic = Obj("sonicScrewdriver", new Vector3(0f, 0.5f, 0.6f), player.transform);
			sonic.Look(Color.green);
			// The screwdriver is built switched off; nothing here turns it on.
			sonic.SetActive(false);
			GameObject extra = Obj("extraCollider", Vector3.zero, player.transform, "PlayerExtraCollider");
			var icons = new Transform[3];
			// Three life icons with no parent sit at x -6, -5 and -4, height 9 and z -2, the same
			// band as the Dalek's contact markers.
			for (int i = 0; i < 3; i++) icons[i] = Prefab("lifeIcon" + i, null, Color.red, new Vector3(-6f + i, 9f, -2f));
			player.Add<PlatformerController>(p =>
			{
				p.spawnPoint = new[] { spawn0, spawn1 };
				p.extraCollider = extra;
				p.deadDoctor = deadDoctor;
				p.sonicScrewdriver = sonic.transform;
				p.charTexture = Textures("doctor", 17);
				p.charQuad = quads;
				p.lifeIcon = icons;
				p.hammerCollider = hammer;
				p.invincibleDurationTimer = 1.5f;
				p.sounds = new[] { Clip("jump") };
				p.movement.walkSpeed = 6f;
			});
			player.Add<PlatformerPushBodies>();
			return player;
		}

		/// <summary>
		/// Builds the one Dalek at x 20 and hands it the templates from the inactive holder, plus
		/// two contact markers made here.
		/// </summary>
		internal static void BuildDalek(Transform grenade, Transform laser, Transform glow, Transform deadDalek, Transform popup)
		{
			GameObject dalek = Obj("Dalek", new Vector3(20f, 3.2f, 0f));
			dalek.Look(Color.gray);
			dalek.Add<BoxCollider>(c => c.size = new Vector3(1f, 1.5f, 1f));
			dalek.Add<Rigidbody>(r => { r.isKinematic = true; r.useGravity = false; });
			// Its sight: a trigger reaching down to the ground around it.
			Obj("sight", new Vector3(0f, -2.2f, 0f), dalek.transform).Add<BoxCollider>(c => { c.isTrigger = true; c.size = new Vector3(10f, 6f, 4f); });
			// The gun sits 0.6 to the Dalek's side, with its particle system built not to start by
			// itself.
			GameObject gun = Obj("laserGun", new Vector3(0.6f, 0f, 0f), dalek.transform);
			GameObject gunFx = Obj("laserGunFX", Vector3.zero, gun.transform);
			gunFx.Add<ParticleSystem>(p => p.playOnAwake = false);
			GameObject radar = Prefab("radarContact", null, Color.red, new Vector3(6f, 9f, -2f)).gameObject;
			GameObject visual = Prefab("visualContact", null, Color.white, new Vector3(8f, 9f, -2f)).gameObject;
			visual.SetActive(false);
			dalek.Add<Dalek>(d =>
			{
				d.spawnGlow = glow; d.deadDalek = deadDalek; d.scorePopup = popup;
				d.movementSpeed = -0.5f;
				d.grenade = grenade; d.laserBullet = laser;
				d.laserGun = gun.transform; d.laserGunParticleSystem = gunFx.transform;
				d.radarContact = radar.transform; d.visualContact = visual.transform;
			});
		}

		internal static GameObject Solid(string name, Vector3 position, Vector3 size)
		{
			// The size is given to the BoxCollider only; the transform's scale is not touched
			// here.
			GameObject go = Obj(name, position);
			go.Look(Color.gray);
			go.Add<BoxCollider>(c => c.size = size);
			return go;
		}

		internal static void Rivet(string name, Vector3 position, bool key, Transform popup, AudioClip clip)
		{
			GameObject r = Obj(name, position);
			r.Look(Color.yellow);
			r.Add<BoxCollider>(c => c.isTrigger = true);
			// Each rivet gets its own one-clip array around the shared clip passed in, with key
			// marking the key rivet.
			r.Add<pickupRivet>(p => { p.keyRivet = key; p.scorePopup = popup; p.sounds = new[] { clip }; });
		}

		/// <summary>
		/// With no position given the object goes to Vector3.zero; parent may be null, as for the
		/// life icons.
		/// </summary>
		internal static Transform Prefab(string name, Transform parent, Color colour, Vector3 position = default(Vector3))
		{
			GameObject go = Obj(name, position, parent);
			go.Look(colour);
			return go.transform;
		}

		internal static Transform TextPrefab(string name, Transform parent)
		{
			GameObject go = Obj(name, Vector3.zero, parent);
			go.Look(Color.white);
			go.Add<TextMesh>();
			return go.transform;
		}

		internal static Texture[] Textures(string name, int count)
		{
			// Names run from name0 up to name followed by count minus one; a count of zero returns
			// an empty array.
			var t = new Texture[count];
			for (int i = 0; i < count; i++) t[i] = new Texture2D(4, 4) { name = name + i };
			return t;
		}

		internal static AudioClip Clip(string name)
		{
			// 44100 samples at 44100 Hz in one channel make a one-second mono clip, neither 3D nor
			// streamed.
			return AudioClip.Create(name, 44100, 1, 44100, false, false);
		}
	}
}
