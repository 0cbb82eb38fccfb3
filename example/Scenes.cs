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
		new KeyValuePair<string, Action>("play", Play),
		new KeyValuePair<string, Action>("arena", Arena),
		new KeyValuePair<string, Action>("platformer", Platformer),
		new KeyValuePair<string, Action>("knife", Knife),
		new KeyValuePair<string, Action>("pressToStart", PressToStartScene),
		new KeyValuePair<string, Action>("_Instructions", Instructions),
		new KeyValuePair<string, Action>("HighscoreScreen", HighscoreScreen),
	};

	public static IEnumerable<string> Names() { return all.Select(s => s.Key); }
	public static int Find(string name) { return all.FindIndex(s => s.Key == name); }

	/// <summary>Resets the engine, registers the scenes, applies the options and loads the first scene.</summary>
	public static void Start(string scene)
	{
		Engine.Reset();
		Engine.Scenes.Clear();
		Engine.Scenes.AddRange(all);
		Options.Apply();
		Engine.LoadScene(scene);
	}

	// ---- the kit ----
	public static GameObject Obj(string name, Vector3 position = default(Vector3), Transform parent = null, string tag = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = position;
		if (tag != null) go.tag = tag;
		return go;
	}

	public static T Add<T>(this GameObject go, Action<T> init = null) where T : Component
	{
		T c = go.AddComponent<T>();
		init?.Invoke(c);
		return c;
	}
}
