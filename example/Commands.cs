// The start's commands, one a line: what a player does between frames, and what to print.
//   wait N            play N frames (1/60 s each)       seconds S     play S seconds
//   press B | release B | tap B    hold, let go, or press for one frame a button or key (Fire1, Jump, space, escape)
//   axis NAME V       set an axis (Horizontal, Vertical)
//   type TEXT         type text (\b backspace, \n Return)
//   touch OBJ | untouch            put a finger on an object (through the camera that sees it) or lift it
//   tap-on OBJ        touch an object for one frame        click OBJ    click an object with the mouse
//   gui TEXT          click the GUI button that shows TEXT
//   show OBJ          print an object's state             quit          stop
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
	public static bool Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#")) return true;
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string arg = sp < 0 ? "" : line.Substring(sp + 1).Trim();
		switch (cmd)
		{
			case "wait": Engine.Step(arg == "" ? 1 : int.Parse(arg)); break;
			case "seconds": Engine.Step((int)Math.Ceiling(float.Parse(arg, CultureInfo.InvariantCulture) / Engine.FrameTime)); break;
			case "press": Input.Set(arg, true); break;
			case "release": Input.Set(arg, false); break;
			case "tap": Input.Set(arg, true); Engine.Step(); Input.Set(arg, false); Engine.Step(); break;
			case "axis": string[] a = arg.Split(' '); Input.SetAxis(a[0], float.Parse(a[1], CultureInfo.InvariantCulture)); break;
			case "type": Input.Type(arg.Replace("\\b", "\b").Replace("\\n", "\n")); break;
			case "touch": Touch(Find(arg)); break;
			case "untouch": Input.TouchUp(); Input.Set("mouse 0", false); break;
			case "tap-on": Touch(Find(arg)); Engine.Step(); Input.TouchUp(); Input.Set("mouse 0", false); Engine.Step(); break;
			case "click": Click(Find(arg)); break;
			case "gui": Engine.ClickGUI(arg); break;
			case "show": Show(Find(arg)); break;
			case "quit": Engine.Print("app", "quit"); return false;
			default: Engine.Print("error", "unknown command: " + line); break;
		}
		return true;
	}

	static GameObject Find(string name)
	{
		GameObject go = GameObject.Find(name) ?? Engine.AllObjects().FirstOrDefault(g => g.name == name);
		if (go == null) Engine.Print("error", "no object named " + name);
		return go;
	}

	/// <summary>Where an object is on the screen, through the highest camera that sees it.</summary>
	public static Vector3 ScreenPoint(GameObject go)
	{
		foreach (Camera cam in Camera.allCameras.OrderByDescending(c => c.depth))
		{
			Vector3 p = cam.WorldToScreenPoint(go.transform.position);
			if (p.z > 0f && p.x >= 0f && p.x <= Screen.width && p.y >= 0f && p.y <= Screen.height) return p;
		}
		return Vector3.zero;
	}

	public static void Touch(GameObject go)
	{
		if (go == null) return;
		Vector3 p = ScreenPoint(go);
		Input.mousePosition = p;
		Input.TouchDown(p);
		Input.Set("mouse 0", true);
		go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
	}

	public static void Click(GameObject go)
	{
		if (go == null) return;
		Input.mousePosition = ScreenPoint(go);
		Input.Set("mouse 0", true);
		go.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
		Input.Set("mouse 0", false);
		go.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
		Engine.Step();
	}

	public static void Show(GameObject go)
	{
		if (go == null) return;
		Transform t = go.transform;
		string s = go.name + (go.activeInHierarchy ? " active" : " inactive") + " pos " + t.position + " rot " + t.eulerAngles + " scale " + t.localScale;
		Renderer r = go.renderer;
		if (r != null && r.sharedMaterial != null) s += " colour " + r.sharedMaterial.color + " offset " + r.sharedMaterial.mainTextureOffset + (r.sharedMaterial.mainTexture != null ? " texture " + r.sharedMaterial.mainTexture.name : "") + (r.enabled ? "" : " hidden");
		TextMesh tm = go.GetComponent<TextMesh>();
		if (tm != null) s += " text \"" + tm.text + "\"";
		if (go.guiText != null) s += " text \"" + go.guiText.text + "\"";
		if (go.guiTexture != null) s += " colour " + go.guiTexture.color + (go.guiTexture.enabled ? "" : " hidden");
		Engine.Print("state", s);
	}
}
