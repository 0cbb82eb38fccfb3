// Stand-in for Unity's physics (colliders, Rigidbody, CharacterController, Physics): written for this project from how the game's scripts use it.
// Every collider is treated as its world axis-aligned box: a box as the box round its rotated corners,
// a sphere or capsule as the box round it, a CharacterController as an upright box. Bodies stop at
// boxes (no bounce, friction or step climbing); the centre of mass is the transform's position and
// the inertia is the mass.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4, CollidedSides = 1, CollidedAbove = 2, CollidedBelow = 4 }

	public struct LayerMask
	{
		int m_Mask;
		public int value { get { return m_Mask; } set { m_Mask = value; } }
		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					var rb = t.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
		public Bounds bounds { get { return enabled && gameObject.activeInHierarchy ? WorldBounds() : new Bounds(); } }

		internal bool live { get { return !destroyed && enabled && gameObject != null && gameObject.activeInHierarchy; } }
		// A unit box unless a shape says otherwise.
		internal virtual Bounds WorldBounds() { return Box(Vector3.zero, Vector3.one * 0.5f, true); }

		// The world box round a local box (centre, half size already scaled), turned with the transform.
		internal Bounds Box(Vector3 center, Vector3 half, bool turn)
		{
			Vector3 e = half;
			if (turn)
			{
				Quaternion r = transform.rotation;
				Vector3 ax = r * new Vector3(half.x, 0f, 0f), ay = r * new Vector3(0f, half.y, 0f), az = r * new Vector3(0f, 0f, half.z);
				e = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			}
			return new Bounds(transform.TransformPoint(center), e * 2f);
		}
		internal Vector3 scale { get { Vector3 s = transform.lossyScale; return new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Bounds WorldBounds() { return Box(center, Vector3.Scale(size * 0.5f, scale), true); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Bounds WorldBounds() { Vector3 s = scale; return Box(center, Vector3.one * radius * Mathf.Max(s.x, Mathf.Max(s.y, s.z)), false); }
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Bounds WorldBounds() { return Capsule(this, center, radius, height, direction, true); }

		internal static Bounds Capsule(Collider c, Vector3 center, float radius, float height, int direction, bool turn)
		{
			Vector3 s = c.scale;
			float r = radius * Mathf.Max(s[(direction + 1) % 3], s[(direction + 2) % 3]);
			Vector3 half = Vector3.one * r;
			half[direction] = Mathf.Max(r, height * 0.5f * s[direction]);
			return c.Box(center, half, turn);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag = 0.05f, mass = 1f, maxAngularVelocity = 7f;
		public bool useGravity = true, isKinematic;
		public RigidbodyConstraints constraints;
		// Forces added since the last step, as velocity change per second and at once.
		[NonSerialized] internal Vector3 acceleration, velocityChange, angularAcceleration, angularVelocityChange;

		float invMass { get { return 1f / Mathf.Max(mass, 1e-7f); } }

		// Force and Impulse are divided by the mass; Force and Acceleration act over the step, the others at once.
		void Add(ref Vector3 overStep, ref Vector3 atOnce, Vector3 v, ForceMode mode)
		{
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) v *= invMass;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) overStep += v;
			else atOnce += v;
		}
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { Add(ref acceleration, ref velocityChange, force, mode); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { Add(ref angularAcceleration, ref angularVelocityChange, torque, mode); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}
		/// <summary>
		/// Sets the position at once, unlike Unity, which moves the body during the next physics
		/// step.
		/// </summary>
		public void MovePosition(Vector3 position) { transform.position = position; }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		/// <summary>
		/// slopeLimit is never read in this stub, unlike Unity, where the controller will not climb
		/// a slope steeper than the limit.
		/// </summary>
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public bool isGrounded { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		public Vector3 velocity { get; private set; }

		// The capsule stays upright whatever the transform's rotation, as in Unity.
		internal override Bounds WorldBounds() { return CapsuleCollider.Capsule(this, center, radius, height, 1, false); }

		/// <summary>Moves by motion (vertical first, then x and z), stopping at solid colliders.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!live) { Debug.LogError("CharacterController.Move called on inactive controller"); return CollisionFlags.None; }
			Vector3 start = transform.position;
			var others = Physics.LiveColliders().Where(c => !c.isTrigger && !c.transform.IsChildOf(transform)).ToList();
			var hits = new List<Physics.Contact>();
			Physics.Shift(transform, new List<Collider> { this }, others, motion, hits);
			CollisionFlags flags = CollisionFlags.None;
			foreach (var h in hits) flags |= h.normal.y > 0.5f ? CollisionFlags.Below : h.normal.y < -0.5f ? CollisionFlags.Above : CollisionFlags.Sides;
			collisionFlags = flags;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			velocity = Time.deltaTime > 0f ? (transform.position - start) / Time.deltaTime : Vector3.zero;
			foreach (var h in hits.GroupBy(h => h.other).Select(g => g.First()))
				Engine.Deliver(gameObject, "OnControllerColliderHit", new ControllerColliderHit { controller = this, collider = h.other, point = h.point, normal = h.normal, moveDirection = motion.normalized, moveLength = motion.magnitude }, true);
			return flags;
		}
	}

	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Collider thisCollider { get; internal set; }
		public Collider otherCollider { get; internal set; }
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; internal set; }
		public Rigidbody rigidbody { get; internal set; }
		public Collider collider { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : collider.transform; } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = -5, AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		const float Eps = 1e-4f, TouchGap = 0.01f;
		static readonly HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>(Pairs.Comparer);
		static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(Pairs.Comparer);
		static HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(Pairs.Comparer);

		internal struct Contact { public Collider own, other; public Vector3 point, normal, velocity; }

		// Pairs by reference: a destroyed collider equals null, so Unity's equality would mix them up.
		class Pairs : IEqualityComparer<(Collider, Collider)>
		{
			internal static readonly Pairs Comparer = new Pairs();
			public bool Equals((Collider, Collider) a, (Collider, Collider) b) { return ReferenceEquals(a.Item1, b.Item1) && ReferenceEquals(a.Item2, b.Item2); }
			public int GetHashCode((Collider, Collider) p) { return p.Item1.GetInstanceID() * 31 + p.Item2.GetInstanceID(); }
		}
		static (Collider, Collider) Key(Collider a, Collider b) { return a.GetInstanceID() <= b.GetInstanceID() ? (a, b) : (b, a); }

		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore = true)
		{
			if (collider1 == null || collider2 == null) return;
			if (ignore) ignored.Add(Key(collider1, collider2));
			else ignored.Remove(Key(collider1, collider2));
		}
		internal static bool Ignored(Collider a, Collider b) { return ignored.Count > 0 && ignored.Contains(Key(a, b)); }

		internal static List<Collider> LiveColliders()
		{
			var list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Collider col && col.live) list.Add(col);
			return list;
		}

		// ---- raycasts: nearest hit on any enabled collider, triggers too; a ray starting inside a box misses it ----
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			if (ray.direction == Vector3.zero) return false;
			foreach (Collider c in LiveColliders())
			{
				if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
				Bounds b = c.bounds;
				float d;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance || (found && d >= hitInfo.distance)) continue;
				Vector3 p = ray.GetPoint(d);
				// The normal is that of the nearest face of the box, so a ray striking a sphere or
				// capsule gets an axis-aligned normal rather than the surface normal Unity gives.
				hitInfo = new RaycastHit { point = p, distance = d, normal = FaceNormal(b, p), collider = c };
				found = true;
			}
			return found;
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return Raycast(ray, out hit, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return Raycast(new Ray(origin, direction), out hitInfo, distance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { RaycastHit hit; return Raycast(new Ray(origin, direction), out hit, distance, layerMask); }

		static Vector3 FaceNormal(Bounds b, Vector3 p)
		{
			Vector3 n = Vector3.zero, min = b.min, max = b.max;
			float best = float.MaxValue;
			for (int i = 0; i < 3; i++)
			{
				float lo = Mathf.Abs(p[i] - min[i]), hi = Mathf.Abs(max[i] - p[i]);
				if (lo < best) { best = lo; n = Vector3.zero; n[i] = -1f; }
				if (hi < best) { best = hi; n = Vector3.zero; n[i] = 1f; }
			}
			return n;
		}

		// ---- moving boxes ----
		/// <summary>Moves t by motion: first pushes the own boxes out of any box they overlap, then goes
		/// along y, x and z in turn, stopping each where an own box would enter another. Each touch is added to hits.</summary>
		internal static void Shift(Transform t, List<Collider> own, List<Collider> others, Vector3 motion, List<Contact> hits)
		{
			foreach (Collider o in own)
				foreach (Collider x in others)
				{
					if (Ignored(o, x)) continue;
					Bounds ob = o.bounds, xb = x.bounds;
					if (!Inside(ob, xb)) continue;
					var pushes = new List<Vector3>();
					for (int i = 0; i < 3; i++)
					{
						Vector3 up = Vector3.zero, down = Vector3.zero;
						up[i] = xb.max[i] - ob.min[i]; down[i] = xb.min[i] - ob.max[i];
						pushes.Add(up); pushes.Add(down);
					}
					// The shortest push that does not leave the box inside a collider without a Rigidbody (a moving one is
					// pushed out in turn); the shortest if none is free.
					pushes = pushes.OrderBy(p => p.magnitude).ToList();
					Vector3 push = pushes.FirstOrDefault(p => !others.Any(y => y != x && !Ignored(o, y) && y.attachedRigidbody == null && Inside(new Bounds(ob.center + p, ob.size), y.bounds)));
					if (push == Vector3.zero) push = pushes[0];
					t.position += push;
					hits.Add(new Contact { own = o, other = x, normal = push.normalized, point = xb.ClosestPoint(o.bounds.center) });
				}
			foreach (int axis in new[] { 1, 0, 2 })
			{
				float d = motion[axis];
				if (d == 0f) continue;
				var limits = new List<KeyValuePair<Contact, float>>();
				foreach (Collider o in own)
				{
					Bounds ob = o.bounds;
					Vector3 min = ob.min, max = ob.max;
					foreach (Collider x in others)
					{
						if (Ignored(o, x)) continue;
						Vector3 xmin = x.bounds.min, xmax = x.bounds.max;
						bool across = true;
						for (int i = 0; i < 3; i++)
							if (i != axis && (max[i] <= xmin[i] + Eps || min[i] >= xmax[i] - Eps)) across = false;
						if (!across) continue;
						float limit;
						if (d > 0f && max[axis] <= xmin[axis] + Eps && max[axis] + d > xmin[axis]) limit = Mathf.Max(0f, xmin[axis] - max[axis]);
						else if (d < 0f && min[axis] >= xmax[axis] - Eps && min[axis] + d < xmax[axis]) limit = Mathf.Min(0f, xmax[axis] - min[axis]);
						else continue;
						Vector3 n = Vector3.zero;
						n[axis] = d > 0f ? -1f : 1f;
						limits.Add(new KeyValuePair<Contact, float>(new Contact { own = o, other = x, normal = n }, limit));
					}
				}
				foreach (var l in limits) d = d > 0f ? Mathf.Min(d, l.Value) : Mathf.Max(d, l.Value);
				Vector3 step = Vector3.zero;
				step[axis] = d;
				t.position += step;
				foreach (var l in limits)
					if (Mathf.Abs(l.Value - d) <= Eps)
					{
						Contact c = l.Key;
						c.point = c.other.bounds.ClosestPoint(c.own.bounds.center);
						hits.Add(c);
					}
			}
		}

		// ---- the fixed step ----
		internal static void Step(float dt)
		{
			List<Collider> all = LiveColliders();
			List<Collider> solid = all.Where(c => !c.isTrigger).ToList();
			var hits = new List<Contact>();
			foreach (GameObject go in Engine.objects.ToList())
				if (go.activeInHierarchy)
					foreach (Rigidbody rb in go.components.OfType<Rigidbody>().ToList())
						if (!rb.destroyed && !rb.isKinematic) Move(rb, dt, solid, hits);
						else if (!rb.destroyed) rb.acceleration = rb.velocityChange = rb.angularAcceleration = rb.angularVelocityChange = Vector3.zero;

			// Collisions: a touch not in the last step's set begins a contact; one still touching stays.
			var now = new HashSet<(Collider, Collider)>(Pairs.Comparer);
			foreach (var p in contacts)
				if (p.Item1.live && p.Item2.live && !Ignored(p.Item1, p.Item2) && Touching(p.Item1.bounds, p.Item2.bounds)) now.Add(p);
			var begun = new List<Contact>();
			foreach (Contact h in hits)
				if (now.Add(Key(h.own, h.other)) && !contacts.Contains(Key(h.own, h.other))) begun.Add(h);
			contacts = now;
			// Only OnCollisionEnter is sent; OnCollisionStay and OnCollisionExit never are, unlike
			// Unity, which sends them while a contact lasts and when it ends.
			foreach (Contact h in begun)
			{
				Rigidbody ra = h.own.attachedRigidbody, rb = h.other.attachedRigidbody;
				Vector3 vb = rb != null ? rb.velocity : Vector3.zero;
				Tell(h.own, "OnCollisionEnter", new Collision { collider = h.other, rigidbody = rb, relativeVelocity = vb - h.velocity,
					contacts = new[] { new ContactPoint { point = h.point, normal = h.normal, thisCollider = h.own, otherCollider = h.other } } });
				Tell(h.other, "OnCollisionEnter", new Collision { collider = h.own, rigidbody = ra, relativeVelocity = h.velocity - vb,
					contacts = new[] { new ContactPoint { point = h.point, normal = -h.normal, thisCollider = h.other, otherCollider = h.own } } });
			}

			// Triggers: pairs with a trigger and a Rigidbody or CharacterController on one side.
			all = LiveColliders();
			var boxes = all.Select(c => c.bounds).ToList();
			var inside = new HashSet<(Collider, Collider)>(Pairs.Comparer);
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (!a.isTrigger && !b.isTrigger || a.gameObject == b.gameObject || !boxes[i].Intersects(boxes[j])) continue;
					Rigidbody ra = a.attachedRigidbody, rb = b.attachedRigidbody;
					if (ra == null && rb == null && !(a is CharacterController) && !(b is CharacterController)) continue;
					if (ra != null && ReferenceEquals(ra, rb) || Ignored(a, b)) continue;
					inside.Add(Key(a, b));
				}
			var before = triggers;
			triggers = inside;
			foreach (var p in inside) TellBoth(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
			// As in Unity 4, a pair ended by disabling or destroying one side gets no OnTriggerExit.
			foreach (var p in before)
				if (!inside.Contains(p) && p.Item1.live && p.Item2.live) TellBoth(p, "OnTriggerExit");

			ignored.RemoveWhere(p => p.Item1.destroyed || p.Item2.destroyed);
		}

		static bool Inside(Bounds a, Bounds b)
		{
			for (int i = 0; i < 3; i++)
				if (a.max[i] <= b.min[i] + Eps || a.min[i] >= b.max[i] - Eps) return false;
			return true;
		}

		static bool Touching(Bounds a, Bounds b)
		{
			a.extents += Vector3.one * TouchGap;
			return a.Intersects(b);
		}

		static void Move(Rigidbody rb, float dt, List<Collider> solid, List<Contact> hits)
		{
			RigidbodyConstraints k = rb.constraints;
			Vector3 v = rb.velocity + rb.acceleration * dt + rb.velocityChange;
			if (rb.useGravity) v += gravity * dt;
			v *= Mathf.Clamp01(1f - rb.drag * dt);
			v = Freeze(v, k, RigidbodyConstraints.FreezePositionX);
			Vector3 w = (rb.angularVelocity + rb.angularAcceleration * dt + rb.angularVelocityChange) * Mathf.Clamp01(1f - rb.angularDrag * dt);
			w = Vector3.ClampMagnitude(Freeze(w, k, RigidbodyConstraints.FreezeRotationX), rb.maxAngularVelocity);
			rb.acceleration = rb.velocityChange = rb.angularAcceleration = rb.angularVelocityChange = Vector3.zero;
			if (w != Vector3.zero) rb.transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w.normalized) * rb.transform.rotation;

			var own = solid.Where(c => ReferenceEquals(c.attachedRigidbody, rb)).ToList();
			var others = solid.Where(c => !ReferenceEquals(c.attachedRigidbody, rb)).ToList();
			var mine = new List<Contact>();
			// Colliders of other Rigidbodies are in others, so a body stops at another body as at
			// a wall and never pushes it, unlike Unity, where the two exchange momentum.
			Shift(rb.transform, own, others, v * dt, mine);
			foreach (Contact h in mine)
			{
				Contact c = h;
				c.velocity = v;
				hits.Add(c);
				float into = Vector3.Dot(v, h.normal);
				if (into < 0f) v -= h.normal * into;
			}
			rb.velocity = v;
			rb.angularVelocity = w;
		}

		// Zeroes the frozen components; first is the X flag of the group (position or rotation).
		static Vector3 Freeze(Vector3 v, RigidbodyConstraints k, RigidbodyConstraints first)
		{
			int f = (int)first;
			if (((int)k & f) != 0) v.x = 0f;
			if (((int)k & f << 1) != 0) v.y = 0f;
			if (((int)k & f << 2) != 0) v.z = 0f;
			return v;
		}

		static void TellBoth((Collider, Collider) p, string method)
		{
			Tell(p.Item1, method, p.Item2);
			Tell(p.Item2, method, p.Item1);
		}

		// Sends to the collider's object and, when the collider is a child of its Rigidbody, to the Rigidbody's object too.
		static void Tell(Collider self, string method, object value)
		{
			if (self.destroyed || self.gameObject == null) return;
			GameObject go = self.gameObject;
			Engine.Deliver(go, method, value, true);
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != go) Engine.Deliver(rb.gameObject, method, value, true);
		}

		internal static void Reset()
		{
			ignored.Clear(); contacts.Clear(); triggers.Clear();
			gravity = new Vector3(0f, -9.81f, 0f);
		}
	}

	public static partial class Engine
	{
		static partial void PhysicsStep() { Physics.Step(Time.fixedDeltaTime); }
	}
}
