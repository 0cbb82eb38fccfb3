// Stand-in for UnityEngine's immediate-mode GUI (GUI, GUIUtility, GUIStyle, GUISkin, GUIContent): written for this project from how the game's scripts use them.
// Nothing is drawn: the text of each label, box, button, text area and window title (and a label image's name) is printed once when it
// appears, and Engine.ClickGUI makes a button return true.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Engine
	{
		static readonly List<string> guiClicks = new List<string>();
		static List<string> guiDrawn = new List<string>(), guiPrevious = new List<string>();
		static int guiFrame;

		/// <summary>Clicks a GUI button: the next GUI.Button drawn with this text (or image name) returns true once.</summary>
		public static void ClickGUI(string text) { guiClicks.Add(text); }

		static partial void BeginGUI()
		{
			// the clock going back means Engine.Reset ran: forget the last run's GUI
			if (Time.frameCount <= guiFrame) { guiPrevious.Clear(); guiClicks.Clear(); }
			guiFrame = Time.frameCount;
			guiDrawn = new List<string>();
			GUI.BeginFrame();
		}
		static partial void EndGUI() { guiPrevious = guiDrawn; }

		// Prints a text that was drawn more often this frame than the frame before.
		internal static void DrawnGUI(string kind, string text)
		{
			if (string.IsNullOrEmpty(text)) return;
			string key = kind + " '" + text + "'";
			guiDrawn.Add(key);
			if (guiDrawn.Count(k => k == key) > guiPrevious.Count(k => k == key)) Print("gui", key);
		}
		internal static bool TakeClick(string text)
		{
			int i = string.IsNullOrEmpty(text) ? -1 : guiClicks.FindIndex(c => string.Equals(c, text, StringComparison.OrdinalIgnoreCase));
			if (i < 0) return false;
			guiClicks.RemoveAt(i);
			return true;
		}
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);
		static readonly GUISkin defaultSkin = new GUISkin { name = "GameSkin" };
		static GUISkin _skin = defaultSkin;
		public static GUISkin skin { get { return _skin; } set { _skin = value ?? defaultSkin; } }
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;

		internal static void BeginFrame() { _skin = defaultSkin; matrix = Matrix4x4.identity; color = contentColor = backgroundColor = Color.white; enabled = true; changed = false; depth = 0; }
		static string Text(GUIContent c) { return c == null ? null : !string.IsNullOrEmpty(c.text) ? c.text : c.image != null ? c.image.name : null; }

		public static void Label(Rect position, string text) { Engine.DrawnGUI("label", text); }
		public static void Label(Rect position, Texture image) { if (image != null) Engine.DrawnGUI("image", image.name); }
		public static void Label(Rect position, GUIContent content) { if (!string.IsNullOrEmpty(content?.text)) Engine.DrawnGUI("label", content.text); }
		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
		/// <summary>
		/// With a style the image's name is not printed, unlike the overload without one; Unity
		/// draws the image either way.
		/// </summary>
		public static void Label(Rect position, Texture image, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Label(position, content); }

		public static void Box(Rect position, string text) { Engine.DrawnGUI("box", text); }
		/// <summary>
		/// A box with only an image prints nothing here, while Unity draws the image inside the
		/// box.
		/// </summary>
		public static void Box(Rect position, Texture image) { }
		public static void Box(Rect position, GUIContent content) { if (!string.IsNullOrEmpty(content?.text)) Engine.DrawnGUI("box", content.text); }
		public static void Box(Rect position, string text, GUIStyle style) { Box(position, text); }
		public static void Box(Rect position, Texture image, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Box(position, content); }

		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }
		public static bool Button(Rect position, Texture image) { return Button(position, new GUIContent(image)); }
		public static bool Button(Rect position, GUIContent content)
		{
			if (!string.IsNullOrEmpty(content?.text)) Engine.DrawnGUI("button", content.text);
			// True only for a click queued with Engine.ClickGUI whose text (or the image name,
			// when the text is empty) matches ignoring case; Unity returns true when a real mouse
			// press is released over the button.
			return enabled && Engine.TakeClick(Text(content));
		}
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, text); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Button(position, image); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content); }

		/// <summary>
		/// The text comes back exactly as passed, so a text area never changes its string here; in
		/// Unity typing into the focused area makes it return the edited text.
		/// </summary>
		public static string TextArea(Rect position, string text) { Engine.DrawnGUI("textarea", text); return text; }
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextArea(position, text); }

		public static void DrawTexture(Rect position, Texture image) { }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, new GUIContent(text)); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
		{
			if (!string.IsNullOrEmpty(content?.text)) Engine.DrawnGUI("window", content.text);
			// The window function runs right away inside this call and the rect is returned as
			// passed; in Unity GUI.DragWindow inside the window can move it, and the moved rect is
			// what comes back.
			func?.Invoke(id);
			return clientRect;
		}
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) { return Window(id, clientRect, func, text); }

		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			GUI.matrix = Matrix4x4.TRS(pivot, Quaternion.identity, new Vector3(scale.x, scale.y, 1f)) * Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public static readonly GUIContent none = new GUIContent("");
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(GUIContent src) { text = src.text; image = src.image; tooltip = src.tooltip; }
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public bool wordWrap;
		/// <summary>
		/// A new style is built on every read, whereas Unity hands back one cached instance, so
		/// changes made to the returned style are not kept here.
		/// </summary>
		public static GUIStyle none { get { return new GUIStyle(); } }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { name = other.name; normal = other.normal; hover = other.hover; active = other.active; font = other.font; fontSize = other.fontSize; wordWrap = other.wordWrap; }
		// A style named by a string is looked up in the current skin.
		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, label = new GUIStyle { name = "label" },
			textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" }, window = new GUIStyle { name = "window" },
			scrollView = new GUIStyle { name = "scrollview" };
		public GUIStyle[] customStyles = new GUIStyle[0];
		[NonSerialized] readonly HashSet<string> missing = new HashSet<string>();

		public GUIStyle FindStyle(string styleName)
		{
			return new[] { box, button, label, textField, textArea, window, scrollView }.Concat(customStyles ?? new GUIStyle[0])
				.FirstOrDefault(s => s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase));
		}
		// As in Unity a missing style logs an error, here only the first time it is asked for.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s != null) return s;
			if (missing.Add(styleName)) Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
			return GUIStyle.none;
		}
	}
}
