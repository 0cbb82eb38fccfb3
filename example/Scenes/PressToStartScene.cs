// The mini-games' front screen: the press-to-start button springs in, and an instructions button (guiButt_InstructionsOpen).
using UnityEngine;

public static partial class Scenes
{
	public static void PressToStartScene()
	{
		Cam("Main Camera", new Vector3(0f, 0f, -10f), 5f, "MainCamera");
		StartButton("pressToStart", new Vector3(0f, -2f, 0f), "arena", "_Instructions", true);
		FrontButton("instructionsButton", new Vector3(0.9f, 0.1f, 0f)).Add<guiButt_InstructionsOpen>(b =>
		{
			FrontButtonLooks(b.gameObject, t => b.normalTexture = t, t => b.hoverTexture = t, t => b.pressedTexture = t);
			b.sounds = new[] { FrontClip("buttonHover"), FrontClip("buttonPress") };
		});
	}

	/// <summary>A press-to-start button (a quad with PressToStart) that sends ButtonPressed to itself.</summary>
	public static PressToStart StartButton(string name, Vector3 position, string nextLevel, string firstplayNextLevel, bool autoFire)
	{
		GameObject go = Obj(name, position);
		go.Look(Color.white, "pressStartButton");
		return go.Add<PressToStart>(p =>
		{
			p.moveFromPos = new Vector3(0f, -5f, 0f);
			p.autoFire = autoFire;
			p.autoFireDelay = 1f;
			p.messagee = go;
			p.nextLevel = nextLevel;
			p.firstplayNextLevel = firstplayNextLevel;
			p.sounds = new[] { FrontClip("pressStart") };
		});
	}

	/// <summary>A GUITexture button (its position is in screen fractions).</summary>
	public static GameObject FrontButton(string name, Vector3 position, string tag = null)
	{
		GameObject go = Obj(name, position, null, tag);
		go.Add<GUITexture>(g => g.texture = new Texture2D(4, 4) { name = name });
		return go;
	}

	public static void FrontButtonLooks(GameObject go, System.Action<Texture> normal, System.Action<Texture> hover, System.Action<Texture> pressed)
	{
		normal(go.guiTexture.texture);
		hover(new Texture2D(4, 4) { name = go.name + "Hover" });
		pressed(new Texture2D(4, 4) { name = go.name + "Pressed" });
	}

	/// <summary>A guiButt_SlideInSendMessage button: hidden until Fire slides it in, then a click or Fire1 sends message to messagee.</summary>
	public static guiButt_SlideInSendMessage SlideButton(string name, Vector3 position, GameObject messagee, string message, string tag = null, bool autofire = false)
	{
		GameObject go = FrontButton(name, position, tag);
		return go.Add<guiButt_SlideInSendMessage>(b =>
		{
			FrontButtonLooks(go, t => b.normalTexture = t, t => b.hoverTexture = t, t => b.pressedTexture = t);
			b.moveFromPos = new Vector3(0f, -1f, 0f);
			b.onDelay = 0.5f;
			b.autofire = autofire;
			b.messagee = messagee;
			b.message = message;
			b.sounds = new[] { FrontClip("buttonHover"), FrontClip("buttonPress") };
		});
	}

	public static AudioClip FrontClip(string name) { return AudioClip.Create(name, 4410, 1, 44100, false, false); }
}
