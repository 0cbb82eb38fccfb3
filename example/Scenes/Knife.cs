// The knife-throw game: the hand under the turning camera pivot, the knife prefab, the target board
// with rings Cylinder0 (outer) .. Cylinder9 (bull), a balloon, the apprentice, a bottle behind the
// thrower, the close-up camera and the score.
using UnityEngine;

public static partial class Scenes
{
	public static void Knife()
	{
		GameObject prefabs = Obj("Prefabs");
		prefabs.SetActive(false);
		Transform knife = KnifePrefab(prefabs.transform);
		GameObject drum = Obj("drumRoll", Vector3.zero, prefabs.transform);
		drum.Add<AudioSource>(a => { a.clip = KnifeClip("drumroll"); a.loop = true; });
		GameObject pop = Obj("pop", Vector3.zero, prefabs.transform);
		pop.Add<ParticleSystem>(p => p.loop = false);

		// The board 10 ahead of the thrower: rings as thin boxes, each ring smaller than the last.
		GameObject stage = Obj("Stage");
		GameObject wheel = Obj("targetWheel", new Vector3(0f, 1.2f, 10f), stage.transform);
		for (int i = 0; i < 10; i++)
		{
			GameObject ring = Obj("Cylinder" + i, new Vector3(0f, 0f, -0.01f * i), wheel.transform, "targetCollider");
			ring.transform.localScale = new Vector3(4f - 0.4f * i, 4f - 0.4f * i, 0.5f);
			ring.Look(i % 2 == 0 ? Color.red : Color.white);
			ring.Add<BoxCollider>();
		}
		KnifeSolid("backWall", new Vector3(0f, 3.5f, 12f), new Vector3(30f, 9f, 1f), stage.transform, "targetMiss");
		KnifeSolid("floor", new Vector3(0f, -1.5f, 0f), new Vector3(30f, 1f, 40f), stage.transform, "targetMiss");
		KnifeSolid("rearWall", new Vector3(0f, 3.5f, -12f), new Vector3(30f, 9f, 1f), stage.transform, "targetMiss");
		KnifeTarget("balloon", new Vector3(1.6f, 2.6f, 9.2f), "targetBalloon", 250f, pop.transform);
		KnifeTarget("bottle", new Vector3(0f, 1.2f, -10f), "targetBottle", 12.7f, pop.transform);
		GameObject apprentice = Obj("apprentice", new Vector3(-3f, 0.5f, 10f), stage.transform);
		KnifeSolid("apprenticeBody", Vector3.zero, new Vector3(1f, 2.5f, 0.6f), apprentice.transform, "targetApprenticeCollider");
		KnifeSolid("restraint", new Vector3(0f, 1f, -0.1f), new Vector3(1.6f, 0.2f, 0.6f), apprentice.transform, "targetApprenticeRestraint");

		// The view: the pivot turns round; the hand stays in front of the main camera.
		GameObject pivot = Obj("cameraPivot");
		Camera main = Cam("Main Camera", new Vector3(0f, 1.6f, -2f), 0f, "MainCamera", pivot.transform);
		main.fieldOfView = 80f;
		Camera closeup = Cam("camCloseup", new Vector3(4f, 1.2f, 7f));
		closeup.transform.LookAt(wheel.transform.position);
		closeup.depth = 2;
		GameObject hand = Obj("hand", new Vector3(0.4f, 1.2f, 0f), pivot.transform);
		hand.transform.localScale = Vector3.one * 0.3f;
		hand.Look(new Color(0.9f, 0.7f, 0.6f));
		Transform spawn = Obj("knifeHand", new Vector3(0f, 0f, 1.5f), hand.transform).transform;
		GameObject aimLine = Obj("aimLine", new Vector3(0f, 0f, 10f), hand.transform);
		aimLine.Look(Color.yellow);
		aimLine.transform.localScale = new Vector3(0.05f, 0.05f, 20f);
		hand.Add<PlayerControls>(p =>
		{
			p.aimlineTarget = wheel.transform; p.aimLineObj = aimLine.transform; p.knifeHand = spawn; p.knifeObj = knife;
			p.DrumRoll = drum.transform; p.cameraPivotObj = pivot.transform; p.camCloseup = closeup;
			p.aimDelay = new[] { 0.5f, 1f }; p.RotY = 40f;
		});

		HudText("hudKnives", "PlayerControls.STATICknifeCount", new Vector3(-4f, 3f, 0f));
		// The act ends by itself after two minutes, as the arena's clock does, and the score goes to the highscore screen.
		Obj("sceneNext").Add<SceneNext_logic>(n => { n.nextStageToLoad = "HighscoreScreen"; n.myDelay = 120f; });

		GameObject score = Obj("ScoreManager");
		Font[] fonts = { new Font("bonusFont"), new Font("bonusFontSmall") };
		Material[] mats = { new Material((Shader)null) { name = "bonusFont" }, new Material((Shader)null) { name = "bonusFontSmall" } };
		GameObject scoreText = Obj("scoreText", Vector3.zero, score.transform), highText = Obj("highscoreText", Vector3.zero, score.transform);
		GameObject bonusText = Obj("timebonusText", Vector3.zero, score.transform);
		scoreText.Add<TextMesh>(); highText.Add<TextMesh>(); bonusText.Add<TextMesh>(); bonusText.Look(Color.white);
		score.Add<ScoreManager>(s =>
		{
			s.scoreObject = scoreText.transform; s.highscoreObject = highText.transform; s.timebonusObject = bonusText.transform;
			s.bonusFont = fonts; s.bonusFontMaterial = mats; s.scoreCountSpeed = 1000f;
		});
	}

	/// <summary>The knife: the flying body, its trigger blade that scores, and the camera riding on it.</summary>
	static Transform KnifePrefab(Transform holder)
	{
		GameObject knife = Obj("knife", Vector3.zero, holder);
		knife.Add<Rigidbody>(r => r.useGravity = false);
		GameObject blade = Obj("blade", Vector3.zero, knife.transform);
		blade.transform.localScale = new Vector3(0.1f, 0.1f, 0.6f);
		blade.Look(Color.gray);
		blade.Add<BoxCollider>(c => c.isTrigger = true);
		blade.Add<AudioSource>(a => { a.clip = KnifeClip("knifeThud"); a.playOnAwake = false; });
		GameObject popup = Obj("scorePopup", Vector3.zero, holder);
		popup.Add<TextMesh>();
		Obj("scorePopupShadow", new Vector3(0.05f, -0.05f, 0.05f), popup.transform).Add<TextMesh>();
		blade.Add<KnifeCollider>(k => { k.scorePopup = popup.transform; k.canScoreAgainTimer = 1f; k.targetRings = new GameObject[10]; });
		Transform cam = Cam("knifeCam", new Vector3(0f, 0.3f, -1f), 0f, null, knife.transform).transform;
		cam.camera.depth = 1;
		knife.Add<KnifeThrow>(k =>
		{
			k.knifeCam = cam; k.bulletSpeed = 10f;
			k.sounds = new[] { KnifeClip("ricochet0"), KnifeClip("ricochet1"), KnifeClip("ricochet2"), KnifeClip("ricochet3") };
		});
		return knife.transform;
	}

	/// <summary>A balloon or bottle: the object that dies on a hit, holding the tagged trigger whose drag is its bonus.</summary>
	static void KnifeTarget(string name, Vector3 position, string tag, float bonus, Transform pop)
	{
		GameObject target = Obj(name, position);
		target.Look(tag == "targetBalloon" ? Color.blue : Color.green);
		target.transform.localScale = new Vector3(0.6f, 0.8f, 0.6f);
		target.Add<BoxCollider>();
		target.Add<DalekGrenade>(d => d.grenadeBlast = pop);
		GameObject hit = Obj(name + "Collider", Vector3.zero, target.transform, tag);
		hit.Add<Rigidbody>(r => { r.isKinematic = true; r.drag = bonus; });
		hit.Add<BoxCollider>(c => c.isTrigger = true);
	}

	static GameObject KnifeSolid(string name, Vector3 position, Vector3 size, Transform parent, string tag)
	{
		GameObject go = Obj(name, position, parent, tag);
		go.transform.localScale = size;
		go.Look(Color.gray);
		go.Add<BoxCollider>();
		return go;
	}

	static AudioClip KnifeClip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false, false); }
}
