// The scenes in build order and the small kit their builders use to make objects the way a
// scene file holds them (names, tags, parents, Inspector values set before Awake).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	static readonly List<KeyValuePair<string, Action>> all = new List<KeyValuePair<string, Action>>
	{
		new KeyValuePair<string, Action>("boot", Boot),
		new KeyValuePair<string, Action>("splash", Splash),
		new KeyValuePair<string, Action>("title", Title),
		new KeyValuePair<string, Action>("Gameplay Endless", Play),
		new KeyValuePair<string, Action>("arena", Arena),
		new KeyValuePair<string, Action>("platformer", Platformer),
		new KeyValuePair<string, Action>("knife", Knife),
		new KeyValuePair<string, Action>("pressToStart", PressToStartScene),
		new KeyValuePair<string, Action>("_Instructions", Instructions),
		new KeyValuePair<string, Action>("HighscoreScreen", HighscoreScreen),
	};

	public static IEnumerable<string> Names() { return all.Select(s => s.Key); }
	public static int Find(string name) { return all.FindIndex(s => s.Key == name); }

	/// <summary>Applies the options (the prefs file before Reset loads it), resets the engine, registers the scenes and loads the first scene.</summary>
	public static void Start(string scene)
	{
		Options.Apply();
		Engine.Reset();
		Engine.Scenes.Clear();
		foreach (var entry in all)
		{
			var s = entry;
			Engine.Scenes.Add(new KeyValuePair<string, Action>(s.Key, () => { s.Value(); Extras(s.Key); }));
		}
		Engine.LoadScene(scene);
	}

	/// <summary>Objects that any scene may hold besides its own builder's (the remaining behaviours).</summary>
	static partial void Extras(string scene);

	// ---- the kit ----
	public static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>A mesh renderer with a material of its own, in the given colour.</summary>
	public static Renderer Look(this GameObject go, Color colour, string material = null)
	{
		var r = go.AddComponent<MeshRenderer>();
		r.sharedMaterial = new Material((Shader)null) { color = colour, name = material ?? go.name };
		return r;
	}

	public static Camera Cam(string name, Vector3 position, float orthographicSize = 0f, string tag = null, Transform parent = null)
	{
		Camera c = Obj(name, position, parent, tag).Add<Camera>();
		c.orthographic = orthographicSize > 0f;
		c.orthographicSize = orthographicSize;
		return c;
	}

	/// <summary>The screen transition every scene of the falling-bird game has: four sliding panels,
	/// the flash plane and the transition camera.</summary>
	public static transitionsManager TransitionRig()
	{
		GameObject root = Obj("Transitions", new Vector3(0f, 0f, -50f));
		Camera cam = Cam("transitionCam", new Vector3(0f, 0f, -10f), 5f, null, root.transform);
		cam.depth = 10;
		cam.gameObject.SetActive(false);
		var t = root.Add<transitionsManager>(m => m.transitionCam = cam);
		GameObject stink = Obj("stinkPlane", Vector3.zero, root.transform);
		stink.Look(Color.black);
		stink.SetActive(false);
		GameObject flash = Obj("flashPlane", Vector3.zero, root.transform);
		flash.Look(Color.white);
		flash.SetActive(false);
		t.transitions = new[] { stink.transform, flash.transform };
		t.transitionPiece = new Transform[4];
		t.transitionPieceTarget = new Transform[4];
		float[] xs = { -12f, -6f, 6f, 12f };
		for (int i = 0; i < 4; i++)
		{
			t.transitionPiece[i] = Obj("transitionPiece" + i, new Vector3(xs[i], 0f, 0f), root.transform).transform;
			t.transitionPiece[i].gameObject.Look(Color.gray);
			t.transitionPieceTarget[i] = Obj("transitionPieceTarget" + i, new Vector3(xs[i] / 4f, 0f, 0f), root.transform).transform;
		}
		return t;
	}

	public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}
}
