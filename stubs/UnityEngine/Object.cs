// Stand-in for UnityEngine.Object: destroyed-equals-null, Destroy at the end of the frame,
// Instantiate (copies an object with its children, components and field values), Find*OfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }

	public partial class Object
	{
		internal bool destroyed;
		string _name = "";
		public HideFlags hideFlags;

		public virtual string name { get { return _name; } set { _name = value; } }
		/// <summary>
		/// Runtime hash codes need not be unique, so two live objects can share an ID here, unlike
		/// Unity, which gives every object its own instance ID.
		/// </summary>
		public int GetInstanceID() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }
		public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && destroyed); }
		public override int GetHashCode() { return GetInstanceID(); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t)
		{
			if (IsNull(obj)) return;
			if (t > 0f) Engine.delayedDestroys.Add(new KeyValuePair<float, Object>(Time.time + t, obj));
			else if (!Engine.destroyQueue.Contains(obj)) Engine.destroyQueue.Add(obj);
		}
		public static void DestroyImmediate(Object obj) { if (!IsNull(obj)) obj.DestroyNow(); }
		internal virtual void DestroyNow() { destroyed = true; }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type)
		{
			IEnumerable<Object> found;
			if (type == typeof(GameObject) || type == typeof(Object))
				found = Engine.objects.Where(g => g.activeInHierarchy);
			else
				found = Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !c.destroyed);
			var list = found.ToList();
			Array arr = Array.CreateInstance(type, list.Count);
			for (int i = 0; i < list.Count; i++) arr.SetValue(list[i], i);
			return arr as Object[] ?? list.ToArray();
		}
		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

		public static Object Instantiate(Object original) { return Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Instantiate(original, (Vector3?)position, (Quaternion?)rotation); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }

		static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original as Component)?.gameObject;
			// The name is in a private field of Object, where the copy stops, so such a clone's
			// name is empty here, not the original's name with "(Clone)" added as in Unity.
			if (src == null) return CloneFields(original, new Dictionary<object, object>());
			var map = new Dictionary<object, object>();
			GameObject copy = CloneHierarchy(src, null, map);
			copy.name = src.name + "(Clone)";
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (var pair in map.ToList())
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, typeof(Component));
			copy.transform.UpdateActivation(true);
			return original is Component oc ? (Object)map[oc] : copy;
		}

		static GameObject CloneHierarchy(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			var go = new GameObject(src.name, false);
			map[src] = go;
			go.tag = src.tag; go.layer = src.layer; go.activeSelf = src.activeSelf;
			Transform t = go.transform;
			map[src.transform] = t;
			if (parent != null) t.SetParentRaw(parent);
			t.localPosition = src.transform.localPosition; t.localRotation = src.transform.localRotation; t.localScale = src.transform.localScale;
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					var nc = (Component)Activator.CreateInstance(c.GetType(), true);
					map[c] = nc;
					go.AttachRaw(nc);
				}
			foreach (Transform child in src.transform.children.ToList()) CloneHierarchy(child.gameObject, t, map);
			return go;
		}

		static Object CloneFields(Object o, Dictionary<object, object> map)
		{
			var copy = (Object)Activator.CreateInstance(o.GetType(), true);
			map[o] = copy;
			CopyFields(o, copy, map, typeof(Object));
			return copy;
		}

		internal static void CopyFields(object src, object dst, Dictionary<object, object> map, Type stopAt)
		{
			for (Type t = src.GetType(); t != null && t != stopAt && t != typeof(object); t = t.BaseType)
			{
				if (t == typeof(Behaviour) || t == typeof(MonoBehaviour)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized) f.SetValue(dst, CopyValue(f.GetValue(src), map));
			}
			if (src is Behaviour b) ((Behaviour)dst).enabledRaw = b.enabledRaw;
		}

		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (map.TryGetValue(v, out object mapped)) return mapped;
			if (v is Array a && !(v is Object))
			{
				Array na = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) na.SetValue(CopyValue(a.GetValue(i), map), i);
				return na;
			}
			Type vt = v.GetType();
			// A List is returned as is, so the original and the copy share it, unlike Unity, which
			// gives the copy its own list.
			if (vt.IsClass && vt.IsSerializable && !(v is Object) && !(v is string) && !(v is Delegate) && !(v is ICollection))
			{
				object c = Activator.CreateInstance(vt, true);
				map[v] = c;
				CopyFields(v, c, map, typeof(object));
				return c;
			}
			return v;
		}
	}
}
