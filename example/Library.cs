// The library example (`library KEY TEXT`): PlayerPrefsSerializer saves an object made from TEXT
// under KEY and loads it back, once more for a class not marked [Serializable], and loads a key never
// saved; two SingletonMonoBehaviour objects keep the first; Singleton<T> gives one instance.
using System;
using UnityEngine;

public static class Library
{
	[Serializable] public class Note { public string text; public int length; public override string ToString() { return "'" + text + "' (" + length + " letters)"; } }
	public class PlainNote { public string text; public override string ToString() { return "'" + text + "'"; } }
	public class Keeper : SingletonMonoBehaviour<Keeper> { }
	public class Counter { public int made = ++count; static int count; }

	public static void Run(string key, string text)
	{
		Options.Apply();
		Engine.Reset();
		PlayerPrefsSerializer.Save(key, new Note { text = text, length = text.Length });
		Engine.Print("library", "loaded " + key + ": " + PlayerPrefsSerializer.Load<Note>(key));
		PlayerPrefsSerializer.handleNonSerializable = true;
		PlayerPrefsSerializer.Save(key + "Plain", new PlainNote { text = text });
		Engine.Print("library", "loaded " + key + "Plain, not [Serializable]: " + PlayerPrefsSerializer.Load<PlainNote>(key + "Plain"));
		Engine.Print("library", "loaded " + key + "Never, never saved: " + (PlayerPrefsSerializer.Load<Note>(key + "Never") == null ? "null, the default" : "?"));

		GameObject first = new GameObject("keeper1"), second = new GameObject("keeper2");
		first.AddComponent<Keeper>();
		second.AddComponent<Keeper>();
		Engine.Step();
		Engine.Print("library", "keeper1 " + (first == null ? "destroyed" : "kept") + ", keeper2 " + (second == null ? "destroyed" : "kept"));
		Engine.Print("library", "Singleton<Counter>: instance " + Singleton<Counter>.Instance.made + ", again " + Singleton<Counter>.Instance.made);
	}
}
