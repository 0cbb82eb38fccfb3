// Stand-in for UnityEngine.Component, Behaviour and MonoBehaviour: the shortcut properties,
// coroutines, Invoke/InvokeRepeating and messages, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public partial class Component : Object
	{
		GameObject _gameObject;
		public GameObject gameObject { get { return _gameObject; } internal set { _gameObject = value; } }
		public Transform transform { get { return _gameObject?.transform; } }
		public override string name { get { return _gameObject?.name; } set { if (_gameObject != null) _gameObject.name = value; } }
		public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public bool CompareTag(string t) { return _gameObject.tag == t; }
		public Component GetComponent(Type type) { return _gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : class { return _gameObject.GetComponent<T>(); }
		public Component GetComponent(string type) { return _gameObject.GetComponent(type); }
		public Component[] GetComponents(Type type) { return _gameObject.GetComponents(type); }
		public T[] GetComponents<T>() where T : class { return _gameObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return _gameObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : class { return _gameObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return _gameObject.GetComponentsInChildren(type); }
		public Component[] GetComponentsInChildren(Type type, bool includeInactive) { return _gameObject.GetComponentsInChildren(type, includeInactive); }
		public T[] GetComponentsInChildren<T>() where T : class { return _gameObject.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : class { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
		public void SendMessage(string methodName) { _gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { _gameObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { _gameObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { _gameObject.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.SendMessageUpwards(methodName, value, options); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { _gameObject.SendMessageUpwards(methodName, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { _gameObject.BroadcastMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { _gameObject.BroadcastMessage(methodName, options); }

		internal override void DestroyNow()
		{
			if (destroyed) return;
			// Here destroying a Transform destroys its whole game object. Unity refuses that: it
			// logs an error that the transform can not be destroyed and leaves the object in
			// place.
			if (this is Transform && !_gameObject.dying) { _gameObject.DestroyNow(); return; }
			if (this is Behaviour b && b.enabledRaw && _gameObject.activeInHierarchy && b.awoken) Engine.Call(this, "OnDisable");
			// Here OnDestroy is called even on a component that never woke, one whose object was
			// never active. Unity calls OnDestroy only on objects that have been active before.
			Engine.Call(this, "OnDestroy");
			destroyed = true;
			if (this is MonoBehaviour mb) mb.StopAllCoroutines();
			_gameObject.components.Remove(this);
		}
	}

	public partial class Behaviour : Component
	{
		internal bool enabledRaw = true;
		internal bool awoken, started;
		public bool enabled
		{
			get { return enabledRaw; }
			set
			{
				if (enabledRaw == value) return;
				enabledRaw = value;
				if (gameObject != null && gameObject.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingOn;
		internal string methodName;
		internal bool done;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForFixedUpdate : YieldInstruction { }
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public partial class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<Engine.Invocation> invokes = new List<Engine.Invocation>();
		public bool useGUILayout = true;

		public static void print(object message) { Debug.Log(message); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null); }
		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		/// <summary>
		/// When no such method exists, this gives null without a message. Unity logs an error that
		/// the coroutine couldn't be started.
		/// </summary>
		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = Engine.Invoke(this, methodName, value, false) as IEnumerator;
			return routine == null ? null : Engine.StartCoroutine(this, routine, methodName);
		}
		public void StopCoroutine(string methodName) { foreach (var c in coroutines.Where(c => c.methodName == methodName).ToList()) { c.done = true; coroutines.Remove(c); } }
		public void StopAllCoroutines() { foreach (var c in coroutines) c.done = true; coroutines.Clear(); }

		public void Invoke(string methodName, float time) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = -1f }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new Engine.Invocation { method = methodName, at = Time.time + time, rate = repeatRate }); }
		public void CancelInvoke() { invokes.Clear(); }
		public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
		public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }
		public bool IsInvoking() { return invokes.Count > 0; }
	}
}
