// Stand-in for UnityEngine.GameObject: components, tags, active state, messages and Find.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }

	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keepOnLoad, dying;
		/// <summary>
		/// Any string is accepted as a tag, and CompareTag is a plain string comparison; Unity
		/// reports an error for a tag that is not defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;
		public bool activeSelf { get; internal set; } = true;
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }
		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, true) { }
		public GameObject(string name, params Type[] components) : this(name, true) { foreach (Type t in components) AddComponent(t); }
		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			AttachRaw(transform);
			Engine.objects.Add(this);
		}

		internal void AttachRaw(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) transform.UpdateActivation(activeInHierarchy);
		}

		public bool CompareTag(string t) { return tag == t; }

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			if (c is MonoBehaviour) Engine.Deserialize(c);
			AttachRaw(c);
			if (activeInHierarchy) Engine.Activate(c);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(string className) { return AddComponent(Engine.FindType(className)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c)); }
		public T GetComponent<T>() where T : class { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(string type) { Type t = Engine.FindType(type, false); return t == null ? null : GetComponent(t); }
		public Component[] GetComponents(Type type) { return components.Where(c => !c.destroyed && type.IsInstanceOfType(c)).ToArray(); }
		public T[] GetComponents<T>() where T : class { return GetComponents(typeof(T)).Cast<T>().ToArray(); }
		public Component GetComponentInChildren(Type type) { return GetComponentsInChildren(type).FirstOrDefault(); }
		public T GetComponentInChildren<T>() where T : class { return GetComponentInChildren(typeof(T)) as T; }
		public Component[] GetComponentsInChildren(Type type) { return GetComponentsInChildren(type, false); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive)
		{
			var list = new List<Component>();
			Collect(this, type, includeInactive, list);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() where T : class { return GetComponentsInChildren(typeof(T)).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return GetComponentsInChildren(typeof(T), includeInactive).Cast<T>().ToArray(); }
		static void Collect(GameObject go, Type type, bool includeInactive, List<Component> list)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents(type));
			foreach (Transform child in go.transform.children) Collect(child.gameObject, type, includeInactive, list);
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			if (!Engine.Deliver(this, methodName, value, true) && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			for (Transform t = transform; t != null; t = t.parent) got |= Engine.Deliver(t.gameObject, methodName, value, true);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool got = false;
			foreach (Transform t in transform.SelfAndDescendants().ToList()) got |= Engine.Deliver(t.gameObject, methodName, value, true);
			if (!got && options == SendMessageOptions.RequireReceiver) Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
		}
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }

		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			foreach (GameObject go in Engine.objects.ToList())
				if (go.name == parts[parts.Length - 1] && go.activeInHierarchy && MatchesPath(go.transform, parts, name.StartsWith("/")))
					return go;
			return null;
		}
		static bool MatchesPath(Transform t, string[] parts, bool rooted)
		{
			for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
				if (t == null || t.name != parts[i]) return false;
			return !rooted || t == null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		/// <summary>
		/// A tag that no object carries gives an empty array here; Unity throws a UnityException
		/// when the tag is not defined in the project.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }

		internal override void DestroyNow()
		{
			if (destroyed || dying) return;
			dying = true;
			foreach (Transform child in transform.children.ToList()) child.gameObject.DestroyNow();
			foreach (Component c in components.ToList()) c.DestroyNow();
			transform.SetParentRaw(null);
			destroyed = true;
			Engine.objects.Remove(this);
		}
	}
}
