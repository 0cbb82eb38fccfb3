// Stand-in for Unity's static services: Time, Input (state set by the example), Application,
// Screen, PlayerPrefs (kept in Engine.PrefsFile), Debug, QualitySettings, AudioListener.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime, fixedTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount;
		public static float maximumDeltaTime = 0.3333333f;
		/// <summary>
		/// Returns deltaTime unsmoothed; Unity's is a smoothed deltaTime.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		internal static void Reset() { time = deltaTime = fixedTime = realtimeSinceStartup = timeSinceLevelLoad = 0f; fixedDeltaTime = 0.02f; timeScale = 1f; frameCount = 0; }
		internal static void BeginFrame()
		{
			frameCount++;
			// Advances by the fixed Engine.FrameTime, not wall-clock time as in Unity, and
			// deltaTime is not capped by maximumDeltaTime as Unity caps it.
			realtimeSinceStartup += Engine.FrameTime;
			deltaTime = Engine.FrameTime * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly List<KeyValuePair<string, bool>> queued = new List<KeyValuePair<string, bool>>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static readonly List<Touch> touchList = new List<Touch>();
		static string queuedText = "";
		public static string inputString { get; private set; } = "";
		public static Vector3 mousePosition;
		public static DeviceOrientation deviceOrientation = DeviceOrientation.Unknown;
		public static Vector3 acceleration;
		public static string[] joystickNames = new string[0];
		public static bool multiTouchEnabled = true;

		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); queued.Clear(); axes.Clear(); touchList.Clear();
			queuedText = inputString = ""; mousePosition = Vector3.zero; deviceOrientation = DeviceOrientation.Unknown;
		}

		// ---- set by the example and tests; applied at the start of the next frame ----
		/// <summary>Holds (true) or releases (false) a button, a key ("space", "escape", "a") or a mouse button ("mouse 0").</summary>
		public static void Set(string name, bool pressed) { queued.Add(new KeyValuePair<string, bool>(name.ToLowerInvariant(), pressed)); }
		public static void SetAxis(string name, float value) { axes[name] = value; }
		public static void Type(string text) { queuedText += text; }
		public static void TouchDown(Vector2 position) { touchList.Add(new Touch { fingerId = touchList.Count, position = position, phase = TouchPhase.Began, tapCount = 1 }); }
		public static void TouchUp() { for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Ended; touchList[i] = t; } }

		internal static void BeginFrame()
		{
			foreach (var q in queued)
			{
				if (q.Value && held.Add(q.Key)) down.Add(q.Key);
				if (!q.Value && held.Remove(q.Key)) up.Add(q.Key);
			}
			queued.Clear();
			inputString = queuedText;
			queuedText = "";
		}
		internal static void EndFrame()
		{
			down.Clear(); up.Clear(); inputString = "";
			touchList.RemoveAll(t => t.phase == TouchPhase.Ended);
			for (int i = 0; i < touchList.Count; i++) { Touch t = touchList[i]; t.phase = TouchPhase.Stationary; t.deltaTime = Time.deltaTime; touchList[i] = t; }
		}

		/// <summary>
		/// An unknown name gives false here, while Unity throws an ArgumentException for a button
		/// or axis not set up in the input manager.
		/// </summary>
		public static bool GetButton(string name) { return held.Contains(name.ToLowerInvariant()); }
		public static bool GetButtonDown(string name) { return down.Contains(name.ToLowerInvariant()); }
		public static bool GetButtonUp(string name) { return up.Contains(name.ToLowerInvariant()); }
		public static bool GetKey(string name) { return GetButton(name); }
		public static bool GetKeyDown(string name) { return GetButtonDown(name); }
		public static bool GetKeyUp(string name) { return GetButtonUp(name); }
		public static bool GetKey(KeyCode key) { return GetButton(KeyName(key)); }
		public static bool GetKeyDown(KeyCode key) { return GetButtonDown(KeyName(key)); }
		public static bool GetKeyUp(KeyCode key) { return GetButtonUp(KeyName(key)); }
		public static bool GetMouseButton(int button) { return GetButton("mouse " + button); }
		public static bool GetMouseButtonDown(int button) { return GetButtonDown("mouse " + button); }
		public static bool GetMouseButtonUp(int button) { return GetButtonUp("mouse " + button); }
		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }
		static string KeyName(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.KeypadEnter: return "enter";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		/// <summary>
		/// Returns the value given to SetAxis with no smoothing, and 0 for an unknown name where
		/// Unity throws.
		/// </summary>
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		/// <summary>
		/// Only the sign is kept, so 0.4 gives 1; Unity's raw value for a joystick axis can lie
		/// between -1 and 1.
		/// </summary>
		public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0f ? 1f : v < 0f ? -1f : 0f; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static string[] GetJoystickNames() { return joystickNames.ToArray(); }
	}

	public enum KeyCode
	{
		None, Backspace, Tab, Return, Escape, Space, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, RightArrow, LeftArrow, KeypadEnter, LeftShift, RightShift, LeftControl, RightControl, Mouse0, Mouse1, Mouse2
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static int loadedLevel = -1;
		public static string loadedLevelName = "";
		public static bool isEditor;
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		/// <summary>
		/// Fixed false; in Unity it is true while a level is being loaded.
		/// </summary>
		public static bool isLoadingLevel { get { return false; } }
		public static int levelCount { get { return Engine.Scenes.Count; } }
		public static void LoadLevel(int index) { Engine.RequestLevel(index); }
		public static void LoadLevel(string name)
		{
			int index = Engine.SceneIndex(name);
			if (index < 0) Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
			else Engine.RequestLevel(index);
		}
		public static void OpenURL(string url) { Engine.Print("url", url); }
		/// <summary>
		/// Quit is only printed and play goes on, while a built Unity player would close.
		/// </summary>
		public static void Quit() { Engine.Print("app", "quit"); }
		// Nothing is drawn, so the capture is a blank (black) PNG of the screen's size times superSize.
		public static void CaptureScreenshot(string filename, int superSize = 0)
		{
			// The file is written at once; Unity takes the capture at the end of the frame.
			int k = Math.Max(superSize, 1), w = Screen.width * k, h = Screen.height * k;
			var pixels = new MemoryStream();
			using (var z = new System.IO.Compression.ZLibStream(pixels, System.IO.Compression.CompressionLevel.Fastest, true))
				for (int y = 0, row = 1 + w; y < h; y++) z.Write(new byte[row], 0, row);
			using (FileStream file = File.Create(filename))
			{
				file.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
				PngChunk(file, "IHDR", BigEndian(w).Concat(BigEndian(h)).Concat(new byte[] { 8, 0, 0, 0, 0 }).ToArray());
				PngChunk(file, "IDAT", pixels.ToArray());
				PngChunk(file, "IEND", new byte[0]);
			}
			Engine.Print("screenshot", filename + " " + w + "x" + h);
		}
		static byte[] BigEndian(int v) { return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v }; }
		static void PngChunk(Stream s, string type, byte[] data)
		{
			byte[] body = System.Text.Encoding.ASCII.GetBytes(type).Concat(data).ToArray();
			uint crc = 0xFFFFFFFF;
			foreach (byte b in body) { crc ^= b; for (int i = 0; i < 8; i++) crc = (crc >> 1) ^ (0xEDB88320u & (0u - (crc & 1u))); }
			s.Write(BigEndian(data.Length), 0, 4); s.Write(body, 0, body.Length); s.Write(BigEndian((int)~crc), 0, 4);
		}
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		public static int width = 960, height = 640;
		public static bool fullScreen = true;
		public static float dpi = 160f;
		static int _sleepTimeout = SleepTimeout.SystemSetting;
		public static int sleepTimeout
		{
			get { return _sleepTimeout; }
			set { if (_sleepTimeout != value) Engine.Print("screen", "sleepTimeout = " + (value == SleepTimeout.NeverSleep ? "NeverSleep" : value == SleepTimeout.SystemSetting ? "SystemSetting" : value.ToString())); _sleepTimeout = value; }
		}
		public static void SetResolution(int w, int h, bool full)
		{
			// Applied at once; Unity switches resolution only when the current frame has finished.
			width = w; height = h; fullScreen = full;
			Engine.Print("screen", "resolution " + w + "x" + h + (full ? " fullscreen" : ""));
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		internal static void Load()
		{
			values.Clear();
			if (Engine.PrefsFile == null || !File.Exists(Engine.PrefsFile)) return;
			foreach (string line in File.ReadAllLines(Engine.PrefsFile))
			{
				string[] p = line.Split('\t');
				if (p.Length < 3) continue;
				string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
				values[key] = p[0] == "int" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "float" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
			}
		}
		public static void Save()
		{
			if (Engine.PrefsFile == null) return;
			File.WriteAllLines(Engine.PrefsFile, values.Select(kv => (kv.Value is int ? "int" : kv.Value is float ? "float" : "string") + "\t"
				+ Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		static void Set(string key, object value)
		{
			bool same = values.TryGetValue(key, out object old) && Equals(old, value);
			values[key] = value;
			if (!same) Engine.Print("prefs", key + " = " + Convert.ToString(value, CultureInfo.InvariantCulture));
			// Each change is written to Engine.PrefsFile at once, while Unity writes prefs to disk
			// only on Save or when the application quits.
			Save();
		}
		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetFloat(string key, float value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { if (values.Remove(key)) { Engine.Print("prefs", "deleted " + key); Save(); } }
		public static void DeleteAll() { values.Clear(); Engine.Print("prefs", "deleted all"); Save(); }
	}

	public static class Debug
	{
		public static bool isDebugBuild;
		public static void Log(object message) { Engine.Print("log", Convert.ToString(message, CultureInfo.InvariantCulture)); }
		/// <summary>
		/// The context object is ignored; Unity uses it to highlight that object in the editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Engine.Print("warning", Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Engine.Print("error", Convert.ToString(message, CultureInfo.InvariantCulture)); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { Engine.Print("exception", e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim()); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default(Color), float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default(Color), float duration = 0f) { }
		/// <summary>
		/// Does nothing here; in the Unity editor it pauses play.
		/// </summary>
		public static void Break() { }
	}

	public static class QualitySettings { public static int vSyncCount; }

	public static class AudioListener
	{
		static float _volume = 1f;
		static bool _pause;
		public static float volume { get { return _volume; } set { if (_volume != value) Engine.Print("audio", "listener volume " + value.ToString(CultureInfo.InvariantCulture)); _volume = value; } }
		public static bool pause { get { return _pause; } set { if (_pause != value) Engine.Print("audio", value ? "listener paused" : "listener resumed"); _pause = value; } }
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	/// <summary>
	/// The type is ignored; Unity adds the required component whenever this one is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)] public sealed class RequireComponent : Attribute { public RequireComponent(Type t) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
