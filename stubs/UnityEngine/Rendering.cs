// Stand-in for UnityEngine's rendering types (Renderer, Material, Texture, Camera, Light, particles, TextMesh, GUIText, GUITexture, Gizmos): written for this project from how the game's scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static partial class Engine
	{
		// Each frame after LateUpdate: plays sources and particle systems that have just become active, and
		// sends OnBecameVisible/OnBecameInvisible to renderers that came into or left the view of a camera.
		static partial void AfterUpdate()
		{
			Camera[] cameras = Camera.allCameras;
			foreach (GameObject go in objects.ToList())
				foreach (Component c in go.components.ToList())
				{
					if (c.destroyed) continue;
					if (c is AudioSource source) source.Refresh();
					else if (c is ParticleSystem ps) ps.Refresh();
					else if (c is Renderer r)
					{
						bool visible = r.enabled && go.activeInHierarchy && cameras.Any(cam => cam.Sees(r));
						if (visible == r.visible) continue;
						r.visible = visible;
						Deliver(go, visible ? "OnBecameVisible" : "OnBecameInvisible", null, true);
					}
				}
		}

		/// <summary>What a line renderer would draw (not Unity API: Unity 4 has no getters for these).</summary>
		public static string Describe(LineRenderer line)
		{
			return "line " + line.positions.Length + " points, width " + line.startWidth + "-" + line.endWidth + ", colour " + line.startColor + "-" + line.endColor;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material[] mats = new Material[0];
		[NonSerialized] internal bool visible;

		public bool isVisible { get { return visible; } }
		public Material sharedMaterial
		{
			get { return mats.Length > 0 ? mats[0] : null; }
			set { if (mats.Length == 0) mats = new Material[1]; mats[0] = value; }
		}
		public Material[] sharedMaterials { get { return (Material[])mats.Clone(); } set { mats = value == null ? new Material[0] : (Material[])value.Clone(); } }
		// As in Unity, reading material makes this renderer its own copy of the shared material.
		public Material material { get { return Instance(0); } set { sharedMaterial = value; } }
		public Material[] materials
		{
			get { for (int i = 0; i < mats.Length; i++) Instance(i); return (Material[])mats.Clone(); }
			set { sharedMaterials = value; }
		}
		Material Instance(int i)
		{
			if (i >= mats.Length || mats[i] == null) return null;
			if (mats[i].owner != this) mats[i] = new Material(mats[i]) { name = mats[i].name + " (Instance)", owner = this };
			return mats[i];
		}
	}

	public class MeshRenderer : Renderer { }

	public class LineRenderer : Renderer
	{
		public bool useWorldSpace = true;
		internal Vector3[] positions = new Vector3[0];
		internal float startWidth = 1f, endWidth = 1f;
		internal Color startColor = Color.white, endColor = Color.white;
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
		public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class TrailRenderer : Renderer
	{
		public float time = 5f, startWidth = 1f, endWidth = 1f;
		public bool autodestruct;
	}

	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();
		public static Shader Find(string name)
		{
			if (!found.TryGetValue(name, out Shader s)) found[name] = s = new Shader { name = name };
			return s;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		[NonSerialized] internal Renderer owner;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>(), scales = new Dictionary<string, Vector2>();

		Material() : this((Shader)null) { }
		public Material(Shader shader) { this.shader = shader; colors["_Color"] = Color.white; }
		public Material(Material source) { shader = source.shader; name = source.name; CopyPropertiesFromMaterial(source); }

		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		/// <summary>
		/// Unity answers from the properties the material's shader declares; this stub says true
		/// only for names already set, plus _MainTex.
		/// </summary>
		public bool HasProperty(string propertyName) { return colors.ContainsKey(propertyName) || textures.ContainsKey(propertyName) || propertyName == "_MainTex"; }
		public void SetColor(string propertyName, Color value) { colors[propertyName] = value; }
		public Color GetColor(string propertyName) { return colors.TryGetValue(propertyName, out Color c) ? c : Color.clear; }
		public void SetTexture(string propertyName, Texture value) { textures[propertyName] = value; }
		public Texture GetTexture(string propertyName) { return textures.TryGetValue(propertyName, out Texture t) ? t : null; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }
		public Vector2 GetTextureOffset(string propertyName) { return offsets.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.zero; }
		public void SetTextureScale(string propertyName, Vector2 scale) { scales[propertyName] = scale; }
		public Vector2 GetTextureScale(string propertyName) { return scales.TryGetValue(propertyName, out Vector2 v) ? v : Vector2.one; }
		public void CopyPropertiesFromMaterial(Material mat)
		{
			colors.Clear(); textures.Clear(); offsets.Clear(); scales.Clear();
			foreach (var p in mat.colors) colors[p.Key] = p.Value;
			foreach (var p in mat.textures) textures[p.Key] = p.Value;
			foreach (var p in mat.offsets) offsets[p.Key] = p.Value;
			foreach (var p in mat.scales) scales[p.Key] = p.Value;
		}
	}

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5, RGB565 = 7, DXT1 = 10, DXT5 = 12 }

	public class Texture : Object
	{
		internal int w, h;
		protected Texture() { }
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		[NonSerialized] Color[] pixels;
		public TextureFormat format { get; private set; } = TextureFormat.ARGB32;
		Texture2D() { }
		public Texture2D(int width, int height) { w = width; h = height; }
		/// <summary>
		/// The mipmap flag is ignored; Unity would give the texture mipmap levels.
		/// </summary>
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { this.format = format; }
		public void SetPixel(int x, int y, Color color)
		{
			if (pixels == null) pixels = new Color[w * h];
			if (x >= 0 && y >= 0 && x < w && y < h) pixels[y * w + x] = color;
		}
		/// <summary>
		/// Out-of-range coordinates give Color.clear here, whereas Unity clamps or repeats them by
		/// the texture's wrap mode.
		/// </summary>
		public Color GetPixel(int x, int y) { return pixels != null && x >= 0 && y >= 0 && x < w && y < h ? pixels[y * w + x] : Color.clear; }
		/// <summary>
		/// Empty: pixels set above are read back at once without it, while in Unity Apply uploads
		/// them to the graphics card.
		/// </summary>
		public void Apply() { }
	}

	public class Font : Object
	{
		public Material material;
		public Font() { }
		public Font(string name) { this.name = name; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0f);
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		float setAspect = -1f;

		static IEnumerable<Camera> Enabled()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed);
		}
		public static Camera main { get { return Enabled().FirstOrDefault(c => c.CompareTag("MainCamera")); } }
		/// <summary>
		/// Always null here; in Unity it is the camera being rendered during render callbacks, and
		/// null at other times.
		/// </summary>
		public static Camera current { get { return null; } }
		public static Camera[] allCameras { get { return Enabled().ToArray(); } }
		public static int allCamerasCount { get { return Enabled().Count(); } }

		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { return setAspect > 0f ? setAspect : pixelRect.height > 0f ? pixelRect.width / pixelRect.height : 1f; } set { setAspect = value; } }
		public void ResetAspect() { setAspect = -1f; }

		// The half width and height of the view at a distance z in front of the camera.
		Vector2 HalfSize(float z)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * z;
			return new Vector2(h * aspect, h);
		}
		Vector3 ToLocal(Vector3 world) { return Quaternion.Inverse(transform.rotation) * (world - transform.position); }

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 half = HalfSize(v.z);
			return transform.position + transform.rotation * new Vector3((v.x * 2f - 1f) * half.x, (v.y * 2f - 1f) * half.y, v.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = ToLocal(p);
			Vector2 half = HalfSize(orthographic ? 1f : l.z);
			if (half.x == 0f || half.y == 0f) return new Vector3(0.5f, 0.5f, l.z);
			return new Vector3(l.x / half.x * 0.5f + 0.5f, l.y / half.y * 0.5f + 0.5f, l.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane));
			return new Ray(origin, orthographic ? transform.rotation * Vector3.forward : origin - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }

		// Whether a renderer's bounds (a sphere around its position, half its largest scale) are inside the view.
		internal bool Sees(Renderer r)
		{
			if ((cullingMask & (1 << r.gameObject.layer)) == 0) return false;
			Vector3 s = r.transform.lossyScale;
			float radius = 0.5f * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
			Vector3 l = ToLocal(r.transform.position);
			if (l.z + radius < nearClipPlane || l.z - radius > farClipPlane) return false;
			if (orthographic)
			{
				Vector2 half = HalfSize(1f);
				return Mathf.Abs(l.x) <= half.x + radius && Mathf.Abs(l.y) <= half.y + radius;
			}
			Vector2 t = HalfSize(1f);
			float nx = Mathf.Sqrt(1f + t.x * t.x), ny = Mathf.Sqrt(1f + t.y * t.y);
			return (Mathf.Abs(l.x) - t.x * l.z) / nx <= radius && (Mathf.Abs(l.y) - t.y * l.z) / ny <= radius;
		}
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public float intensity = 1f, range = 10f;
		public Color color = Color.white;
	}

	public class ParticleSystem : Component
	{
		public float startSpeed = 5f, startSize = 1f, startLifetime = 5f, emissionRate = 10f, duration = 5f, playbackSpeed = 1f;
		public Color startColor = Color.white;
		public bool enableEmission = true, loop = true, playOnAwake = true;
		[NonSerialized] bool playing, seen;
		[NonSerialized] float startedAt;

		public bool isPlaying { get { Refresh(); return playing && (loop || Time.time - startedAt < duration + startLifetime); } }
		public bool isStopped { get { return !isPlaying; } }
		/// <summary>
		/// Gives only 1 while playing with emission on, else 0, while Unity returns the number of
		/// live particles.
		/// </summary>
		public int particleCount { get { return isPlaying && enableEmission ? 1 : 0; } }

		internal void Refresh()
		{
			bool active = gameObject != null && gameObject.activeInHierarchy;
			if (active && !seen) { seen = true; if (playOnAwake) Play(false); }
			else if (!active && seen) { seen = false; playing = false; }
		}
		IEnumerable<ParticleSystem> Systems(bool withChildren) { return withChildren ? gameObject.GetComponentsInChildren<ParticleSystem>() : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) { ps.seen |= ps.gameObject.activeInHierarchy; if (!ps.isPlaying) { ps.playing = true; ps.startedAt = Time.time; } } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem ps in Systems(withChildren)) { ps.seen |= ps.gameObject.activeInHierarchy; ps.playing = false; } }
		/// <summary>
		/// Clear and Emit do nothing here; in Unity they remove the system's particles or emit
		/// count new ones.
		/// </summary>
		public void Clear() { }
		public void Emit(int count) { }
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float minEmission = 50f, maxEmission = 50f;
		/// <summary>
		/// Emit and ClearParticles do nothing here, while Unity spawns or removes particles.
		/// </summary>
		public void Emit() { }
		public void Emit(int count) { }
		public void ClearParticles() { }
	}

	public class TextMesh : Component
	{
		string _text = "";
		public Font font;
		public Color color = Color.white;
		public float characterSize = 1f;
		public int fontSize;
		public string text
		{
			get { return _text; }
			// Unlike Unity, a changed text is also printed through Engine.Print.
			set { if (value != _text) Engine.Print("text", name + ": " + value); _text = value; }
		}
	}

	public class GUIElement : Behaviour { }

	public class GUIText : GUIElement
	{
		string _text = "";
		Material _material;
		public Font font;
		public Color color = Color.white;
		public Vector2 pixelOffset;
		public string text
		{
			get { return _text; }
			set { if (value != _text) Engine.Print("text", name + ": " + value); _text = value; }
		}
		public Material material { get { return _material ?? (_material = new Material((Shader)null) { name = "Font Material" }); } set { _material = value; } }
	}

	public class GUITexture : GUIElement
	{
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		/// <summary>
		/// Gizmo calls draw nothing here; Unity draws them in the scene view.
		/// </summary>
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
	}
}
