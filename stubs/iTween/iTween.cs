// Replacement for the iTween library: a small working version written for this project from how the game's scripts call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Each tween is an iTween component on the object it moves. Its arguments come from a Hashtable
// (keys without regard to case); it runs in Update, in scaled time unless "ignoretimescale".
public class iTween : MonoBehaviour
{
	public enum EaseType
	{
		easeInQuad, easeOutQuad, easeInOutQuad, easeInCubic, easeOutCubic, easeInOutCubic,
		easeInQuart, easeOutQuart, easeInOutQuart, easeInQuint, easeOutQuint, easeInOutQuint,
		easeInSine, easeOutSine, easeInOutSine, easeInExpo, easeOutExpo, easeInOutExpo,
		easeInCirc, easeOutCirc, easeInOutCirc, linear, spring, bounce,
		easeInBounce, easeOutBounce, easeInOutBounce, easeInBack, easeOutBack, easeInOutBack,
		elastic, easeInElastic, easeOutElastic, easeInOutElastic, punch
	}
	public enum LoopType { none, loop, pingPong }

	enum Kind { Move, MoveFrom, MoveAdd, Path, Rotate, RotateAdd, Scale, Fade, Value, Shake }

	public string type, method, _name;
	public float time, delay;
	public EaseType easeType;
	public LoopType loopType;
	public bool isRunning;

	Dictionary<string, object> args;
	Kind kind;
	Func<float, float> curve;
	bool stopped, reverse, ignoreTimeScale, isLocal;
	Space space;
	float delayLeft, runningTime, lastReal, lastP;
	float[] from, to;
	Vector3 amount, lastOffset;
	Vector3[] points;
	float[] pointDistances;
	object valueSample;
	readonly List<Action<Color>> fadeSetters = new List<Action<Color>>();
	readonly List<Color> fadeStarts = new List<Color>();

	// ---- the calls the game makes ----
	public static Hashtable Hash(params object[] args)
	{
		var h = new Hashtable();
		// On an odd number of arguments this stub logs the error and gives back an empty
		// Hashtable, so the tween still starts with default arguments; iTween logs the same
		// message but returns null.
		if (args.Length % 2 != 0) { Debug.LogError("Tween Error: Hash requires an even number of arguments!"); return h; }
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Move, "move", "to"); }
	public static void MoveFrom(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveFrom, "move", "from"); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.MoveAdd, "move", "add"); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Rotate, "rotate", "to"); }
	public static void RotateAdd(GameObject target, Hashtable args) { Launch(target, args, Kind.RotateAdd, "rotate", "add"); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Scale, "scale", "to"); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Fade, "color", "to"); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, args, Kind.Value, "value", "to"); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, args, Kind.Shake, "shake", "position"); }

	/// <summary>
	/// The DrawPath overloads do nothing in this stub, whatever path or colour they get; iTween
	/// draws the path in the editor with Gizmos.
	/// </summary>
	public static void DrawPath(Vector3[] path) { }
	public static void DrawPath(Vector3[] path, Color color) { }
	public static void DrawPath(Transform[] path) { }
	public static void DrawPath(Transform[] path, Color color) { }

	// Stop removes the tweens at once, without their callbacks.
	public static void Stop() { foreach (iTween tw in FindObjectsOfType<iTween>()) tw.Kill(); }
	public static void Stop(string type) { foreach (iTween tw in FindObjectsOfType<iTween>()) if (tw.IsOfType(type)) tw.Kill(); }
	public static void Stop(GameObject target) { Stop(target, null, false); }
	public static void Stop(GameObject target, bool includechildren) { Stop(target, null, includechildren); }
	public static void Stop(GameObject target, string type) { Stop(target, type, false); }
	public static void Stop(GameObject target, string type, bool includechildren)
	{
		if (target == null) return;
		foreach (iTween tw in includechildren ? target.GetComponentsInChildren<iTween>(true) : target.GetComponents<iTween>())
			if (type == null || tw.IsOfType(type)) tw.Kill();
	}
	public static void StopByName(string name) { foreach (iTween tw in FindObjectsOfType<iTween>()) if (tw._name == name) tw.Kill(); }
	public static void StopByName(GameObject target, string name) { foreach (iTween tw in target.GetComponents<iTween>()) if (tw._name == name) tw.Kill(); }
	public static int Count(GameObject target) { int n = 0; foreach (iTween tw in target.GetComponents<iTween>()) if (!tw.stopped) n++; return n; }

	// ---- setting a tween up ----
	static void Launch(GameObject target, Hashtable hash, Kind kind, string type, string method)
	{
		var a = new Dictionary<string, object>();
		if (hash != null) foreach (DictionaryEntry e in hash) a[e.Key.ToString().ToLowerInvariant()] = e.Value;
		// As iTween does, a tween the same in every argument as one already on the object is not added again.
		foreach (iTween old in target.GetComponents<iTween>())
			if (!old.stopped && old.type == type && old.method == method && old.SameArgs(a)) return;
		foreach (iTween old in target.GetComponents<iTween>())
			if (!old.stopped && old.ConflictsWith(kind, type, a)) old.Kill();
		iTween tw = target.AddComponent<iTween>();
		tw.args = a;
		tw.kind = kind;
		tw.type = type;
		tw.method = method;
		tw._name = a.ContainsKey("name") ? a["name"] as string : null;
		tw.time = a.ContainsKey("time") ? Num(a["time"]) : 1f;
		tw.delay = tw.delayLeft = a.ContainsKey("delay") ? Num(a["delay"]) : 0f;
		tw.easeType = ParseEnum(tw.Arg("easetype"), EaseType.easeOutExpo);
		tw.loopType = ParseEnum(tw.Arg("looptype"), LoopType.none);
		tw.curve = Curve(tw.easeType);
		tw.ignoreTimeScale = tw.Flag("ignoretimescale");
		tw.isLocal = tw.Flag("islocal");
		object sp = tw.Arg("space");
		tw.space = sp is Space ? (Space)sp : sp is string && ((string)sp).ToLowerInvariant() == "world" ? Space.World : Space.Self;
		tw.lastReal = Time.realtimeSinceStartup;
		// The From tweens jump to the given value at once and go back to where the object was.
		if (kind == Kind.MoveFrom)
		{
			Vector3 cur = tw.CurrentPosition();
			tw.from = Arr(tw.TargetVector("position", cur));
			tw.to = Arr(cur);
			tw.SetPosition(Vec(tw.from));
		}
	}

	bool ConflictsWith(Kind newKind, string newType, Dictionary<string, object> newArgs)
	{
		if (type != newType || newKind == Kind.Shake) return false;
		if (newKind == Kind.Value) return Equals(Arg("onupdate"), newArgs.ContainsKey("onupdate") ? newArgs["onupdate"] : null);
		return !((kind == Kind.MoveAdd || kind == Kind.RotateAdd) && (newKind == Kind.MoveAdd || newKind == Kind.RotateAdd));
	}

	bool SameArgs(Dictionary<string, object> other)
	{
		if (other.Count != args.Count) return false;
		foreach (var e in other) if (!args.ContainsKey(e.Key) || !Equals(args[e.Key], e.Value)) return false;
		return true;
	}

	bool IsOfType(string t)
	{
		t = t.ToLowerInvariant();
		return t == type || t == type + method || (type == "color" && (t == "fade" || t == "fadeto"));
	}

	void Kill()
	{
		if (stopped) return;
		if (kind == Kind.Shake && isRunning) SetPosition(CurrentPosition() - lastOffset);
		stopped = true;
		isRunning = false;
		Destroy(this);
	}

	object Arg(string key) { object v; return args.TryGetValue(key, out v) ? v : null; }
	bool Flag(string key)
	{
		object v = Arg(key);
		if (v is bool) return (bool)v;
		if (v is string) return ((string)v).ToLowerInvariant() == "true";
		return v != null && Num(v) != 0f;
	}
	bool Has(string key) { return args.ContainsKey(key); }

	static float Num(object v)
	{
		if (v is float) return (float)v;
		try { return Convert.ToSingle(v, CultureInfo.InvariantCulture); }
		catch (Exception) { return 0f; }
	}

	static T ParseEnum<T>(object v, T fallback) where T : struct
	{
		if (v is T) return (T)v;
		if (v is string)
		{
			T r;
			if (Enum.TryParse((string)v, true, out r)) return r;
			return fallback;
		}
		if (v != null && !(v is bool)) return (T)Enum.ToObject(typeof(T), (int)Num(v));
		return fallback;
	}

	// A Vector3 from key (Vector3 or Transform), then x/y/z replace single axes of it.
	Vector3 TargetVector(string key, Vector3 current)
	{
		Vector3 v = current;
		object o = Arg(key);
		if (o is Vector3) v = (Vector3)o;
		else if (o is Vector2) v = (Vector2)o;
		else if (o is Transform)
		{
			Transform t = (Transform)o;
			v = key == "scale" ? t.localScale : key == "rotation" ? (isLocal ? t.localEulerAngles : t.eulerAngles) : (isLocal ? t.localPosition : t.position);
		}
		if (Has("x")) v.x = Num(Arg("x"));
		if (Has("y")) v.y = Num(Arg("y"));
		if (Has("z")) v.z = Num(Arg("z"));
		return v;
	}

	Vector3 AmountVector()
	{
		object o = Arg("amount");
		Vector3 v = o is Vector3 ? (Vector3)o : Vector3.zero;
		if (Has("x")) v.x = Num(Arg("x"));
		if (Has("y")) v.y = Num(Arg("y"));
		if (Has("z")) v.z = Num(Arg("z"));
		return v;
	}

	Vector3 CurrentPosition() { return isLocal ? transform.localPosition : transform.position; }
	void SetPosition(Vector3 v) { if (isLocal) transform.localPosition = v; else transform.position = v; }
	Vector3 CurrentEuler() { return isLocal ? transform.localEulerAngles : transform.eulerAngles; }

	static float[] Arr(Vector3 v) { return new[] { v.x, v.y, v.z, 0f }; }
	static float[] Arr(Color c) { return new[] { c.r, c.g, c.b, c.a }; }
	static Vector3 Vec(float[] a) { return new Vector3(a[0], a[1], a[2]); }

	static float[] ValueArr(object v, out object sample)
	{
		sample = v;
		if (v is Vector3) return Arr((Vector3)v);
		if (v is Vector2) { Vector2 w = (Vector2)v; return new[] { w.x, w.y, 0f, 0f }; }
		if (v is Color) return Arr((Color)v);
		if (v is Rect) { Rect r = (Rect)v; return new[] { r.x, r.y, r.width, r.height }; }
		sample = 0f;
		return new[] { Num(v), 0f, 0f, 0f };
	}

	static object ValueOf(object sample, float[] a)
	{
		if (sample is Vector3) return Vec(a);
		if (sample is Vector2) return new Vector2(a[0], a[1]);
		if (sample is Color) return new Color(a[0], a[1], a[2], a[3]);
		if (sample is Rect) return new Rect(a[0], a[1], a[2], a[3]);
		return a[0];
	}

	static float Distance(float[] a, float[] b)
	{
		float s = 0f;
		for (int i = 0; i < 4; i++) s += (b[i] - a[i]) * (b[i] - a[i]);
		return Mathf.Sqrt(s);
	}

	// ---- the frame loop ----
	void Update()
	{
		if (stopped) return;
		float now = Time.realtimeSinceStartup;
		float dt = ignoreTimeScale ? now - lastReal : Time.deltaTime;
		lastReal = now;
		if (!isRunning)
		{
			delayLeft -= dt;
			if (delayLeft > 0f) return;
			dt = -delayLeft;
			TweenBegin();
			if (stopped) return;
		}
		runningTime += dt;
		float t = time > 0f ? Mathf.Clamp01(runningTime / time) : 1f;
		TweenApply(reverse ? 1f - t : t);
		if (stopped) return;
		SendCallback("onupdate", kind == Kind.Value ? ValueOf(valueSample, Lerp(from, to, lastP)) : null, kind == Kind.Value);
		if (t < 1f || stopped) return;
		if (loopType == LoopType.none)
		{
			stopped = true;
			isRunning = false;
			Destroy(this);
			SendCallback("oncomplete", null, false);
		}
		else
		{
			runningTime = 0f;
			if (loopType == LoopType.pingPong) reverse = !reverse;
			else lastP = 0f;
		}
	}

	// Reads the starting values when the delay has passed.
	void TweenBegin()
	{
		isRunning = true;
		float distance = 0f;
		switch (kind)
		{
		case Kind.Move:
			if (Arg("path") is Vector3[] || Arg("path") is Transform[]) { kind = Kind.Path; distance = BuildPath(); break; }
			from = Arr(CurrentPosition());
			to = Arr(TargetVector("position", Vec(from)));
			break;
		case Kind.MoveFrom:
			break;
		case Kind.MoveAdd:
		case Kind.RotateAdd:
		case Kind.Shake:
			amount = AmountVector();
			from = new float[4];
			to = Arr(amount);
			lastOffset = Vector3.zero;
			break;
		case Kind.Rotate:
			Vector3 start = CurrentEuler(), end = TargetVector("rotation", start);
			for (int i = 0; i < 3; i++) end[i] = start[i] + Mathf.DeltaAngle(start[i], end[i]);
			from = Arr(start);
			to = Arr(end);
			break;
		case Kind.Scale:
			from = Arr(transform.localScale);
			to = Arr(TargetVector("scale", transform.localScale));
			break;
		case Kind.Fade:
			BeginFade();
			break;
		case Kind.Value:
			from = ValueArr(Arg("from"), out valueSample);
			object ignored;
			to = ValueArr(Arg("to"), out ignored);
			break;
		}
		if (kind != Kind.Path && from != null) distance = Distance(from, to);
		if (Has("speed") && Num(Arg("speed")) > 0f) time = distance / Num(Arg("speed"));
		lastP = 0f;
		SendCallback("onstart", null, false);
	}

	void BeginFade()
	{
		bool children = !Has("includechildren") || Flag("includechildren");
		foreach (Renderer r in children ? GetComponentsInChildren<Renderer>() : GetComponents<Renderer>())
			if (r.material != null) AddFade(r.material.color, c => { if (r != null && r.material != null) r.material.color = c; });
		foreach (GUITexture g in children ? GetComponentsInChildren<GUITexture>() : GetComponents<GUITexture>())
			AddFade(g.color, c => { if (g != null) g.color = c; });
		foreach (GUIText g in children ? GetComponentsInChildren<GUIText>() : GetComponents<GUIText>())
			AddFade(g.color, c => { if (g != null) g.color = c; });
		from = new float[] { 0f, 0f, 0f, 0f };
		to = new float[] { 1f, 1f, 1f, 1f };
	}

	void AddFade(Color start, Action<Color> setter)
	{
		fadeStarts.Add(start);
		fadeSetters.Add(setter);
	}

	Color FadeColor(Color start, float p)
	{
		object c = Arg("color");
		if (c is Color) return LerpColor(start, (Color)c, p);
		float alpha = Has("alpha") ? Num(Arg("alpha")) : Has("amount") ? Num(Arg("amount")) : 0f;
		start.a = start.a + (alpha - start.a) * p;
		return start;
	}

	static Color LerpColor(Color a, Color b, float p) { return new Color(a.r + (b.r - a.r) * p, a.g + (b.g - a.g) * p, a.b + (b.b - a.b) * p, a.a + (b.a - a.a) * p); }

	float BuildPath()
	{
		var list = new List<Vector3>();
		object o = Arg("path");
		if (o is Vector3[]) list.AddRange((Vector3[])o);
		else foreach (Transform t in (Transform[])o) if (t != null) list.Add(isLocal ? t.localPosition : t.position);
		Vector3 cur = CurrentPosition();
		// The current position is put ahead of the given points unless it already equals the first
		// one; this stub reads no "movetopath" argument, while iTween uses it to decide whether
		// the current position joins the path.
		if (list.Count == 0 || list[0] != cur) list.Insert(0, cur);
		points = list.ToArray();
		pointDistances = new float[points.Length];
		for (int i = 1; i < points.Length; i++) pointDistances[i] = pointDistances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
		return pointDistances[points.Length - 1];
	}

	/// <summary>
	/// Positions here lie on straight lines between the points, placed by their share of the total
	/// length, so the object turns sharply at each point; iTween runs a Catmull-Rom curve through
	/// the points instead. Example: points (0,0,0), (3,0,0) and (3,4,0) give distances 0, 3 and 7,
	/// and p = 0.5 is distance 3.5, an eighth of the way along the second line: (3, 0.5, 0).
	/// </summary>
	Vector3 PathPoint(float p)
	{
		float total = pointDistances[points.Length - 1];
		if (points.Length == 1 || total <= 0f) return points[points.Length - 1];
		float d = p * total;
		int i = 1;
		while (i < points.Length - 1 && pointDistances[i] < d) i++;
		float seg = pointDistances[i] - pointDistances[i - 1];
		float f = seg > 0f ? (d - pointDistances[i - 1]) / seg : 1f;
		return points[i - 1] + (points[i] - points[i - 1]) * f;
	}

	static float[] Lerp(float[] a, float[] b, float p)
	{
		var r = new float[4];
		for (int i = 0; i < 4; i++) r[i] = a[i] + (b[i] - a[i]) * p;
		return r;
	}

	// x is the share of the time gone (0..1, run backwards on the way back of a ping-pong).
	void TweenApply(float x)
	{
		float p = kind == Kind.Shake ? x : curve(x);
		switch (kind)
		{
		case Kind.Move:
		case Kind.MoveFrom:
			SetPosition(Vec(Lerp(from, to, p)));
			break;
		// For "orienttopath" the look-ahead is fixed at 0.05 of the running time in this stub;
		// iTween reads it from a "lookahead" argument, 0.05 when that is absent.
		case Kind.Path:
			SetPosition(PathPoint(p));
			// "orienttopath": faces a point a little further along the path.
			if (Flag("orienttopath")) { Vector3 ahead = PathPoint(curve(Mathf.Min(1f, x + 0.05f))); transform.LookAt(isLocal && transform.parent != null ? transform.parent.TransformPoint(ahead) : ahead); }
			break;
		case Kind.MoveAdd:
			transform.Translate(amount * (p - lastP), space);
			break;
		case Kind.Rotate:
			Quaternion q = Quaternion.Euler(Vec(Lerp(from, to, p)));
			if (isLocal) transform.localRotation = q; else transform.rotation = q;
			break;
		case Kind.RotateAdd:
			transform.Rotate(amount * (p - lastP), space);
			break;
		case Kind.Scale:
			transform.localScale = Vec(Lerp(from, to, p));
			break;
		case Kind.Fade:
			for (int i = 0; i < fadeSetters.Count; i++) fadeSetters[i](FadeColor(fadeStarts[i], p));
			break;
		case Kind.Shake:
			// Random offsets up to amount that shrink to nothing, added on top of other movement.
			float left = reverse ? x : 1f - x;
			Vector3 offset = left <= 0f ? Vector3.zero : new Vector3(amount.x * UnityEngine.Random.Range(-1f, 1f), amount.y * UnityEngine.Random.Range(-1f, 1f), amount.z * UnityEngine.Random.Range(-1f, 1f)) * left;
			SetPosition(CurrentPosition() + offset - lastOffset);
			lastOffset = offset;
			break;
		}
		lastP = p;
	}

	void SendCallback(string key, object value, bool valueFirst)
	{
		string name = Arg(key) as string;
		if (string.IsNullOrEmpty(name)) return;
		GameObject target = Arg(key + "target") as GameObject;
		if (ReferenceEquals(target, null)) target = gameObject;
		if (target == null) return;
		object param = valueFirst || !Has(key + "params") ? value : Arg(key + "params");
		target.SendMessage(name, param, SendMessageOptions.DontRequireReceiver);
	}

	// ---- ease curves: each family's ease-in curve; ease-out and ease-in-out are made from it ----
	static Func<float, float> Curve(EaseType e)
	{
		switch (e)
		{
		case EaseType.linear: return t => t;
		// The spring and punch curves are this stub's own formulas, not iTween's, so the motion
		// differs between start and end. Both still end at 1: spring at t = 1 gives 1 -
		// cos(4.5π)·e^-6 = 1 - 0 = 1, and punch gives 1 - 0·cos(6π) = 1.
		case EaseType.spring: return t => 1f - Mathf.Cos(t * 4.5f * Mathf.PI) * Mathf.Exp(-6f * t);
		case EaseType.punch: return t => 1f - (1f - t) * Mathf.Cos(t * 6f * Mathf.PI);
		case EaseType.bounce: e = EaseType.easeOutBounce; break;
		case EaseType.elastic: e = EaseType.easeOutElastic; break;
		}
		string n = e.ToString();
		int mode = n.StartsWith("easeInOut") ? 2 : n.StartsWith("easeIn") ? 0 : 1;
		Func<float, float> f = InCurve(n.Substring(mode == 2 ? 9 : mode == 0 ? 6 : 7));
		if (mode == 0) return f;
		if (mode == 1) return t => 1f - f(1f - t);
		return t => t < 0.5f ? f(2f * t) / 2f : 1f - f(2f - 2f * t) / 2f;
	}

	static Func<float, float> InCurve(string family)
	{
		const float back = 1.70158f;
		switch (family)
		{
		case "Quad": return t => t * t;
		case "Cubic": return t => t * t * t;
		case "Quart": return t => t * t * t * t;
		case "Quint": return t => t * t * t * t * t;
		case "Sine": return t => 1f - Mathf.Cos(t * Mathf.PI / 2f);
		case "Expo": return t => t <= 0f ? 0f : Mathf.Pow(2f, 10f * t - 10f);
		case "Circ": return t => 1f - Mathf.Sqrt(Mathf.Max(0f, 1f - t * t));
		case "Back": return t => (back + 1f) * t * t * t - back * t * t;
		case "Elastic": return t => t <= 0f ? 0f : t >= 1f ? 1f : -Mathf.Pow(2f, 10f * t - 10f) * Mathf.Sin((10f * t - 10.75f) * 2f * Mathf.PI / 3f);
		case "Bounce": return t => 1f - BounceOut(1f - t);
		}
		return t => t;
	}

	static float BounceOut(float t)
	{
		const float n = 7.5625f, d = 2.75f;
		if (t < 1f / d) return n * t * t;
		if (t < 2f / d) { t -= 1.5f / d; return n * t * t + 0.75f; }
		if (t < 2.5f / d) { t -= 2.25f / d; return n * t * t + 0.9375f; }
		t -= 2.625f / d;
		return n * t * t + 0.984375f;
	}
}
