// Stand-in for the Unity player's frame loop (not part of Unity's API): the one place that holds
// the non-Unity members the example and tests use to drive the game (scenes, Step, output).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static partial class Engine
	{
		internal class Invocation { public string method; public float at, rate; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<KeyValuePair<float, Object>> delayedDestroys = new List<KeyValuePair<float, Object>>();
		static readonly List<Component> pendingActivation = new List<Component>();
		static int building;
		static int pendingLevel = -1;
		static float fixedAccumulator;
		/// <summary>Work a service stand-in finishes at the start of the next frame (an answer that comes later).</summary>
		internal static readonly List<Action> nextFrame = new List<Action>();

		/// <summary>The scenes in build order: name and the builder that makes its objects.</summary>
		public static readonly List<KeyValuePair<string, Action>> Scenes = new List<KeyValuePair<string, Action>>();
		/// <summary>Every line printed so far; Echo also writes them to Out.</summary>
		public static readonly List<string> Printed = new List<string>();
		public static TextWriter Out = Console.Out;
		public static bool Echo = true;
		/// <summary>Seconds of real time one frame takes.</summary>
		public static float FrameTime = 1f / 60f;
		/// <summary>The file PlayerPrefs is kept in; null keeps it in memory only.</summary>
		public static string PrefsFile;

		public static void Print(string kind, string text)
		{
			string line = "[" + Time.frameCount + "] " + kind + ": " + text;
			Printed.Add(line);
			if (Echo) Out.WriteLine(line);
		}

		/// <summary>Clears every object, the clock, input and the loaded prefs.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList()) go.DestroyNow();
			objects.Clear(); destroyQueue.Clear(); delayedDestroys.Clear(); pendingActivation.Clear(); Printed.Clear(); nextFrame.Clear();
			building = 0; pendingLevel = -1; fixedAccumulator = 0f;
			Time.Reset(); Input.Reset(); PlayerPrefs.Load();
			Application.loadedLevel = -1; Application.loadedLevelName = "";
			Physics.Reset();
		}

		/// <summary>Runs a builder the way a scene file is loaded: fields are set before Awake runs.</summary>
		public static void Build(Action builder)
		{
			building++;
			try { builder(); }
			finally { building--; }
			if (building > 0) return;
			var list = pendingActivation.ToList();
			pendingActivation.Clear();
			foreach (Component c in list)
				if (!c.destroyed && c.gameObject.activeInHierarchy) Activate(c);
		}

		/// <summary>Every object, active or not.</summary>
		public static List<GameObject> AllObjects() { return objects.ToList(); }

		public static int SceneIndex(string name) { return Scenes.FindIndex(s => s.Key == name); }

		/// <summary>Loads a scene at once (the start of a run); in play Application.LoadLevel waits for the frame's end.</summary>
		public static void LoadScene(int index)
		{
			if (index < 0 || index >= Scenes.Count) { Debug.LogError("Level " + index + " couldn't be loaded because it is not in the build settings"); return; }
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToList()) go.DestroyNow();
			Application.loadedLevel = index;
			Application.loadedLevelName = Scenes[index].Key;
			Time.timeSinceLevelLoad = 0f;
			Print("scene", "loaded " + index + " \"" + Scenes[index].Key + "\"");
			var survivors = objects.ToList();
			Build(Scenes[index].Value);
			foreach (GameObject go in survivors) if (!go.destroyed) Deliver(go, "OnLevelWasLoaded", index, true);
		}
		public static void LoadScene(string name) { LoadScene(SceneIndex(name)); }
		internal static void RequestLevel(int index) { pendingLevel = index; }

		/// <summary>Plays frames.</summary>
		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			Time.BeginFrame();
			Input.BeginFrame();
			foreach (Action a in nextFrame.ToList()) { nextFrame.Remove(a); a(); }
			RunStarts();
			fixedAccumulator += Time.deltaTime;
			float dt = Time.deltaTime;
			while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
			{
				fixedAccumulator -= Time.fixedDeltaTime;
				Time.deltaTime = Time.fixedDeltaTime;
				Time.fixedTime += Time.fixedDeltaTime;
				Broadcast("FixedUpdate");
				PhysicsStep();
				ResumeCoroutines(y => y is WaitForFixedUpdate);
			}
			Time.deltaTime = dt;
			Broadcast("Update");
			RunInvokes();
			ResumeCoroutines(y => !(y is WaitForFixedUpdate) && !(y is WaitForEndOfFrame));
			Broadcast("LateUpdate");
			AfterUpdate();
			BeginGUI();
			Broadcast("OnGUI");
			EndGUI();
			ResumeCoroutines(y => y is WaitForEndOfFrame);
			EndFrame();
		}
		static partial void PhysicsStep();
		static partial void AfterUpdate();
		static partial void BeginGUI();
		static partial void EndGUI();

		static void EndFrame()
		{
			foreach (var d in delayedDestroys.Where(d => d.Key <= Time.time).ToList()) { delayedDestroys.Remove(d); Object.Destroy(d.Value); }
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToList();
				destroyQueue.Clear();
				foreach (Object o in list) o.DestroyNow();
			}
			Input.EndFrame();
			if (pendingLevel >= 0)
			{
				int level = pendingLevel;
				pendingLevel = -1;
				LoadScene(level);
			}
		}

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToList())
						if (c is MonoBehaviour mb && mb.enabled && mb.awoken && !mb.destroyed && !destroyQueue.Contains(mb) && mb.gameObject.activeInHierarchy)
							yield return mb;
		}

		static void RunStarts()
		{
			foreach (MonoBehaviour mb in Live().Where(m => !m.started).ToList())
			{
				if (mb.started || mb.destroyed || !mb.enabled) continue;
				mb.started = true;
				Call(mb, "Start");
			}
		}

		static void Broadcast(string method)
		{
			foreach (MonoBehaviour mb in Live().ToList())
				if (mb.started && mb.enabled && !mb.destroyed && mb.gameObject.activeInHierarchy && Methods(mb.GetType(), method).Length > 0)
					Call(mb, method);
		}

		static void RunInvokes()
		{
			foreach (GameObject go in objects.ToList())
				if (go.activeInHierarchy)
					foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
						foreach (Invocation inv in mb.invokes.Where(i => i.at <= Time.time).ToList())
						{
							if (mb.destroyed || !mb.invokes.Contains(inv)) continue;
							if (inv.rate > 0f) inv.at += inv.rate; else mb.invokes.Remove(inv);
							Invoke(mb, inv.method, null, true);
						}
		}

		// ---- reflection: Unity's magic methods and messages, private ones too ----
		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();
		internal static MethodInfo[] Methods(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var found)) return found;
			var list = new List<MethodInfo>();
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition && !list.Any(l => l.GetBaseDefinition() == m.GetBaseDefinition()))
						list.Add(m);
			return methodCache[(type, name)] = list.ToArray();
		}

		/// <summary>Calls a method that takes no parameter; one that returns IEnumerator runs as a coroutine.</summary>
		internal static void Call(Component c, string method)
		{
			// Here any magic method that returns IEnumerator runs as a coroutine, Awake and Update
			// included. Unity takes Start as a coroutine but reports an error for a coroutine
			// Awake or Update.
			if (c is MonoBehaviour && Methods(c.GetType(), method).Length > 0) Invoke((MonoBehaviour)c, method, null, true);
		}

		internal static object Invoke(MonoBehaviour mb, string method, object value, bool startCoroutine)
		{
			MethodInfo[] ms = Methods(mb.GetType(), method);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == 1 && value != null && x.GetParameters()[0].ParameterType.IsInstanceOfType(value))
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 0)
				?? ms.FirstOrDefault(x => x.GetParameters().Length == 1 && value == null && !x.GetParameters()[0].ParameterType.IsValueType);
			if (m == null)
			{
				if (ms.Length > 0) Debug.LogError("Failed to call function " + method + " of class " + mb.GetType().Name + ": the value " + (value ?? "null") + " does not fit its parameter");
				return null;
			}
			object result;
			try { result = m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
			if (startCoroutine && result is IEnumerator routine) { StartCoroutine(mb, routine, method); return null; }
			return result;
		}

		internal static bool Deliver(GameObject go, string method, object value, bool startCoroutine)
		{
			if (go == null || !go.activeInHierarchy) return false;
			bool got = false;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
				if (!mb.destroyed && Methods(mb.GetType(), method).Length > 0)
				{
					got = true;
					Invoke(mb, method, value, startCoroutine);
				}
			return got;
		}

		internal static void Activate(Component c)
		{
			if (building > 0) { pendingActivation.Add(c); return; }
			if (!(c is Behaviour b) || c.destroyed) return;
			if (!b.awoken) { b.awoken = true; Call(b, "Main"); Call(b, "Awake"); } // Main: UnityScript's code outside functions, run on load
			if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
		}

		/// <summary>What Unity's serializer gives a new script: empty arrays, lists and strings, and an
		/// instance of each [Serializable] class, where its public or [SerializeField] fields hold null.</summary>
		internal static void Deserialize(object o)
		{
			for (Type t = o.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					Type ft = f.FieldType;
					if (f.GetValue(o) != null || f.IsNotSerialized || f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false))) continue;
					if (ft.IsArray && ft.GetArrayRank() == 1) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));
					else if (ft == typeof(string)) f.SetValue(o, "");
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(o, Activator.CreateInstance(ft));
					else if (ft.IsClass && ft.IsSerializable && !typeof(Object).IsAssignableFrom(ft) && !typeof(Delegate).IsAssignableFrom(ft) && ft.GetConstructor(Type.EmptyTypes) != null)
					{
						object inner = Activator.CreateInstance(ft);
						Deserialize(inner);
						f.SetValue(o, inner);
					}
				}
		}

		internal static Type FindType(string name, bool required = true)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetTypes().FirstOrDefault(x => (x.Name == name || x.FullName == name) && typeof(Component).IsAssignableFrom(x));
				if (t != null) return t;
			}
			if (required) throw new ArgumentException("Can't add component because class '" + name + "' doesn't exist!");
			return null;
		}

		// ---- coroutines ----
		internal interface IWait { bool keepWaiting { get; } }
		class Wait { public object instruction; public float until; public int frame; }
		static readonly Dictionary<Coroutine, Wait> waits = new Dictionary<Coroutine, Wait>();

		/// <summary>
		/// Here the routine starts and runs to its first yield even when the owner's game object is
		/// inactive. Unity refuses that: it logs that the coroutine couldn't be started because the
		/// game object is inactive, and runs nothing.
		/// </summary>
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); more = false; co.stack.Clear(); }
				if (!more)
				{
					if (co.stack.Count > 0) co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; co.owner.coroutines.Remove(co); waits.Remove(co); return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				waits[co] = new Wait { instruction = y, frame = Time.frameCount, until = y is WaitForSeconds w ? Time.time + w.seconds : 0f };
				return;
			}
		}

		static void ResumeCoroutines(Func<object, bool> kind)
		{
			foreach (var pair in waits.ToList())
			{
				Coroutine co = pair.Key;
				Wait w = pair.Value;
				if (co.done || co.owner.destroyed) { waits.Remove(co); continue; }
				// Here a coroutine whose game object is inactive is only held, and it goes on once
				// the object is active again. Unity stops all coroutines of a MonoBehaviour when
				// its game object is deactivated, so they never resume.
				if (!kind(w.instruction) || !co.owner.gameObject.activeInHierarchy) continue;
				bool ready = w.instruction is WaitForSeconds ? Time.time >= w.until
					: w.instruction is Coroutine other ? other.done
					: w.instruction is IWait iw ? !iw.keepWaiting
					: w.frame < Time.frameCount || w.instruction is WaitForFixedUpdate || w.instruction is WaitForEndOfFrame;
				if (!ready) continue;
				waits.Remove(co);
				Advance(co);
			}
		}
	}
}
