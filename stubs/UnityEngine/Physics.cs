// Stand-in for UnityEngine's physics (engine absent): every collider is a box (BoxCollider's size and centre,
// a CharacterController's upright radius/height box) scaled by its transform. Physics.Raycast tests rays against
// them; CharacterController.Move slides box-wise and stops at solid colliders; Rigidbody moves by its velocity;
// a per-frame pass sends OnTriggerEnter / Stay / Exit to both objects when a controller's or rigidbody's box
// overlaps a trigger box (Unity's rule: one side needs a rigidbody or controller).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public struct LayerMask
	{
		// The game's layers (the project's tag manager is absent): Unity's built-in ones and the names the scripts use.
		static readonly string[] s_Names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"Layer_LevelObjects", "Layer_Player", "Enemy", "Krish", "Pellelin", "Ragdoll", "CanRayCheck" };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { LayerMask m; m.value = v; return m; }
		public static int NameToLayer(string name) { return string.IsNullOrEmpty(name) ? -1 : Array.IndexOf(s_Names, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : ""; }
	}

	[Flags]
	public enum CollisionFlags { None = 0, Sides = 1, CollidedSides = 1, Above = 2, CollidedAbove = 2, Below = 4, CollidedBelow = 4 }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Transform transform
		{
			get { Rigidbody r = rigidbody; return r != null ? r.transform : collider == null ? null : collider.transform; }
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		static readonly HashSet<int> s_Ignored = new HashSet<int>();

		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore)
		{
			if (ignore) { s_Ignored.Add(a * 32 + b); s_Ignored.Add(b * 32 + a); }
			else { s_Ignored.Remove(a * 32 + b); s_Ignored.Remove(b * 32 + a); }
		}
		public static bool GetIgnoreLayerCollision(int a, int b) { return s_Ignored.Contains(a * 32 + b); }

		public static bool Raycast(Vector3 origin, Vector3 direction) { RaycastHit h; return Raycast(origin, direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) { RaycastHit h; return Raycast(origin, direction, out h, maxDistance, layerMask); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { return Raycast(origin, direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) { return Raycast(origin, direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask) { return Raycast(ray.origin, ray.direction, out hit, maxDistance, layerMask); }

		/// <summary>The nearest collider box (active, enabled, on a layer in the mask) the ray enters within maxDistance;
		/// as in Unity, a box the ray starts inside is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir == Vector3.zero) return false;
			hit.distance = maxDistance;
			foreach (Collider c in Collider.Live())
			{
				float t; Vector3 n;
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.RayBox(origin, dir, out t, out n) && t <= hit.distance)
				{
					hit.collider = c; hit.distance = t; hit.normal = n;
				}
			}
			if (hit.collider == null) return false;
			hit.point = origin + dir * hit.distance;
			return true;
		}

		// ---- the frame's physics step (Engine.PhysicsStep) ----
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init()
		{
			Engine.PhysicsStep = Step;
			Engine.ResetHook += () => { s_Ignored.Clear(); s_Pairs.Clear(); };
		}

		static Dictionary<Pair, Collider[]> s_Pairs = new Dictionary<Pair, Collider[]>();

		/// <summary>An unordered pair of colliders, by reference.</summary>
		struct Pair : IEquatable<Pair>
		{
			readonly Collider a, b;
			public Pair(Collider a, Collider b) { this.a = a; this.b = b; }
			public bool Equals(Pair o) { return ReferenceEquals(a, o.a) && ReferenceEquals(b, o.b) || ReferenceEquals(a, o.b) && ReferenceEquals(b, o.a); }
			public override bool Equals(object o) { return o is Pair && Equals((Pair)o); }
			public override int GetHashCode() { return RuntimeHelpers.GetHashCode(a) ^ RuntimeHelpers.GetHashCode(b); }
		}

		static void Step(float dt)
		{
			foreach (Rigidbody r in Rigidbody.s_Live.ToArray())
				if (r != null && r.gameObject.activeInHierarchy) r.Step(dt);
			Rigidbody.s_Live.RemoveAll(r => r == null);

			// Trigger pass: every overlapping pair of a trigger and a body (controller or rigidbody).
			List<Collider> all = Collider.Live();
			int n = all.Count;
			Box[] boxes = new Box[n];
			Rigidbody[] bodies = new Rigidbody[n];
			bool[] isBody = new bool[n];
			for (int i = 0; i < n; i++)
			{
				boxes[i] = all[i].WorldBox();
				CharacterController cc = all[i] as CharacterController;
				if (cc != null && cc.m_Swept) { boxes[i] = boxes[i].Union(cc.m_SweptBox); cc.m_Swept = false; }
				bodies[i] = all[i].attachedRigidbody;
				isBody[i] = cc != null || bodies[i] != null;
			}
			// Only trigger messages come out of this pass: two solid colliders touching send no
			// OnCollisionEnter, Stay or Exit here, which Unity sends when a non-kinematic
			// rigidbody is involved.
			Dictionary<Pair, Collider[]> now = new Dictionary<Pair, Collider[]>();
			for (int i = 0; i < n; i++)
			{
				if (!isBody[i]) continue;
				Collider a = all[i];
				for (int j = 0; j < n; j++)
				{
					Collider b = all[j];
					if (i == j || (!a.isTrigger && !b.isTrigger) || (isBody[j] && j < i) || !boxes[i].Overlaps(boxes[j])) continue;
					if (a.gameObject == b.gameObject || (bodies[i] != null && bodies[i] == bodies[j])
						|| GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer)) continue;
					now[new Pair(a, b)] = new[] { a, b };
				}
			}
			List<KeyValuePair<string, Collider[]>> events = new List<KeyValuePair<string, Collider[]>>();
			foreach (KeyValuePair<Pair, Collider[]> p in now)
				events.Add(new KeyValuePair<string, Collider[]>(s_Pairs.ContainsKey(p.Key) ? "OnTriggerStay" : "OnTriggerEnter", p.Value));
			foreach (KeyValuePair<Pair, Collider[]> p in s_Pairs)
				if (!now.ContainsKey(p.Key) && p.Value[0].IsLive() && p.Value[1].IsLive())
					events.Add(new KeyValuePair<string, Collider[]>("OnTriggerExit", p.Value));
			s_Pairs = now;
			foreach (KeyValuePair<string, Collider[]> e in events)
			{
				Send(e.Value[0], e.Key, e.Value[1]);
				Send(e.Value[1], e.Key, e.Value[0]);
			}
		}

		static void Send(Collider to, string message, Collider other)
		{
			if (to == null || other == null) return;
			GameObject go = to.gameObject;
			go.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
			Rigidbody r = to.attachedRigidbody;
			if (r != null && r.gameObject != go) r.gameObject.SendMessage(message, other, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>World axis-aligned box.</summary>
	internal struct Box
	{
		public Vector3 min, max;
		public Box(Vector3 min, Vector3 max) { this.min = min; this.max = max; }
		public static float A(Vector3 v, int i) { return i == 0 ? v.x : i == 1 ? v.y : v.z; }
		public static Vector3 Set(Vector3 v, int i, float f) { if (i == 0) v.x = f; else if (i == 1) v.y = f; else v.z = f; return v; }
		public Box Union(Box o)
		{
			return new Box(new Vector3(Math.Min(min.x, o.min.x), Math.Min(min.y, o.min.y), Math.Min(min.z, o.min.z)),
				new Vector3(Math.Max(max.x, o.max.x), Math.Max(max.y, o.max.y), Math.Max(max.z, o.max.z)));
		}
		public bool Overlaps(Box o)
		{
			return min.x < o.max.x && max.x > o.min.x && min.y < o.max.y && max.y > o.min.y && min.z < o.max.z && max.z > o.min.z;
		}
		public Box Moved(Vector3 d) { return new Box(min + d, max + d); }
	}

	public class Collider : Component
	{
		static readonly List<Collider> s_Live = new List<Collider>();
		bool m_Enabled = true;
		public bool isTrigger;

		public Collider() { s_Live.Add(this); }

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Bounds bounds { get { Box b = WorldBox(); Bounds r = new Bounds(); r.SetMinMax(b.min, b.max); return r; } }
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		/// <summary>Colliders taking part in physics now: alive, enabled, on an active object.</summary>
		internal static List<Collider> Live()
		{
			s_Live.RemoveAll(c => c == null);
			return s_Live.FindAll(c => c.IsLive());
		}
		internal bool IsLive() { return this != null && m_Enabled && gameObject.activeInHierarchy; }

		public Vector3 ClosestPointOnBounds(Vector3 p)
		{
			Box b = WorldBox();
			return new Vector3(Math.Min(Math.Max(p.x, b.min.x), b.max.x), Math.Min(Math.Max(p.y, b.min.y), b.max.y), Math.Min(Math.Max(p.z, b.min.z), b.max.z));
		}

		/// <summary>The local box: centre and size before the transform.</summary>
		internal virtual void LocalBox(out Vector3 center, out Vector3 size) { center = Vector3.zero; size = Vector3.one; }

		internal virtual Box WorldBox()
		{
			Vector3 c, s;
			LocalBox(out c, out s);
			Box b = new Box();
			for (int i = 0; i < 8; i++)
			{
				Vector3 p = transform.TransformPoint(c + new Vector3(((i & 1) - 0.5f) * s.x, ((i >> 1 & 1) - 0.5f) * s.y, ((i >> 2 & 1) - 0.5f) * s.z));
				b = i == 0 ? new Box(p, p) : b.Union(new Box(p, p));
			}
			return b;
		}

		/// <summary>Ray (unit direction) against the box in its own space; t is the world distance to where it enters.</summary>
		internal virtual bool RayBox(Vector3 origin, Vector3 dir, out float t, out Vector3 normal)
		{
			t = 0; normal = Vector3.zero;
			Vector3 c, s;
			LocalBox(out c, out s);
			Vector3 lo = transform.InverseTransformPoint(origin), ld = transform.InverseTransformPoint(origin + dir) - lo;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1; float sign = 0;
			for (int i = 0; i < 3; i++)
			{
				float o = Box.A(lo, i), d = Box.A(ld, i), mn = Box.A(c, i) - Box.A(s, i) * 0.5f, mx = Box.A(c, i) + Box.A(s, i) * 0.5f;
				if (float.IsNaN(o) || float.IsNaN(d)) return false;
				if (Math.Abs(d) < 1e-9f) { if (o < mn || o > mx) return false; continue; }
				float t1 = (mn - o) / d, t2 = (mx - o) / d;
				if (t1 > t2) { float x = t1; t1 = t2; t2 = x; }
				if (t1 > tmin) { tmin = t1; axis = i; sign = d > 0 ? -1 : 1; }
				if (t2 < tmax) tmax = t2;
				if (tmin > tmax) return false;
			}
			if (axis < 0 || tmin < 0) return false;
			t = tmin;
			normal = (transform.rotation * Box.Set(Vector3.zero, axis, sign)).normalized;
			return true;
		}

		/// <summary>Moves a box by move, axis by axis (x, z, then y), stopping at solid colliders; steps up ledges
		/// no higher than stepOffset. Returns the distance actually moved.</summary>
		internal Vector3 Sweep(Box box, Vector3 move, float stepOffset, out CollisionFlags flags)
		{
			flags = CollisionFlags.None;
			List<Box> solids = new List<Box>();
			int layer = gameObject.layer;
			foreach (Collider c in Live())
				if (c != this && !c.isTrigger && !Physics.GetIgnoreLayerCollision(layer, c.gameObject.layer)) solids.Add(c.WorldBox());
			Vector3 start = box.min;
			foreach (int a in new[] { 0, 2, 1 })
			{
				float want = Box.A(move, a);
				if (want == 0) continue;
				Box blocker;
				float got = Slide(solids, box, a, want, out blocker);
				if (got != want && a != 1 && stepOffset > 0)
				{
					float lift = blocker.max.y - box.min.y;
					Box up = box.Moved(new Vector3(0, lift, 0)), b2;
					if (lift > 0 && lift <= stepOffset && Slide(solids, box, 1, lift, out b2) == lift && Slide(solids, up, a, want, out b2) == want)
					{
						box = up; got = want;
					}
				}
				if (got != want) flags |= a != 1 ? CollisionFlags.Sides : want < 0 ? CollisionFlags.Below : CollisionFlags.Above;
				box = box.Moved(Box.Set(Vector3.zero, a, got));
			}
			return box.min - start;
		}

		static float Slide(List<Box> solids, Box box, int a, float want, out Box blocker)
		{
			const float eps = 0.02f; // a skin: boxes that sink this little into a solid still stand on it, as in Unity
			blocker = new Box();
			int b1 = (a + 1) % 3, b2 = (a + 2) % 3;
			foreach (Box s in solids)
			{
				if (!(Box.A(s.min, b1) < Box.A(box.max, b1) - eps && Box.A(s.max, b1) > Box.A(box.min, b1) + eps
					&& Box.A(s.min, b2) < Box.A(box.max, b2) - eps && Box.A(s.max, b2) > Box.A(box.min, b2) + eps)) continue;
				if (want > 0 && Box.A(s.min, a) >= Box.A(box.max, a) - eps)
				{
					float room = Math.Max(0, Box.A(s.min, a) - Box.A(box.max, a));
					if (room < want) { want = room; blocker = s; }
				}
				else if (want < 0 && Box.A(s.max, a) <= Box.A(box.min, a) + eps)
				{
					float room = Math.Min(0, Box.A(s.max, a) - Box.A(box.min, a));
					if (room > want) { want = room; blocker = s; }
				}
			}
			return want;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero, size = Vector3.one;
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = size; }
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// slopeLimit is stored but never read here: ledges up to stepOffset are climbed and any
		/// other blocker stops the box, whereas Unity's controller uses slopeLimit to decide which
		/// slopes it can walk up.
		/// </summary>
		public float height = 2f, radius = 0.5f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center = Vector3.zero;
		public bool isGrounded { get; private set; }
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal bool m_Swept;
		internal Box m_SweptBox;

		/// <summary>An upright box: 2*radius wide and deep, height tall (at least 2*radius), scaled, around the moved centre.</summary>
		internal override Box WorldBox()
		{
			Vector3 s = Lossy(transform), c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z)), h = Math.Max(height * Math.Abs(s.y) * 0.5f, r);
			Vector3 e = new Vector3(r, h, r);
			return new Box(c - e, c + e);
		}
		static Vector3 Lossy(Transform t)
		{
			Vector3 s = Vector3.one;
			for (; t != null; t = t.parent) s = Vector3.Scale(s, t.localScale);
			return s;
		}
		internal override void LocalBox(out Vector3 c, out Vector3 s) { c = center; s = new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); }

		/// <summary>Moves by motion, stopping at solid colliders; sets isGrounded, velocity and collisionFlags.
		/// A disabled controller does not move.</summary>
		public CollisionFlags Move(Vector3 motion)
		{
			// A disabled or inactive controller returns None with no message here; Unity logs an
			// error when Move is called on an inactive controller.
			if (!IsLive()) return CollisionFlags.None;
			Box box = WorldBox();
			CollisionFlags flags;
			// Nothing the sweep runs into gets an OnControllerColliderHit message, which Unity's
			// Move sends for each collider it hits.
			Vector3 moved = Sweep(box, motion, stepOffset, out flags);
			transform.position = transform.position + moved;
			Box end = box.Moved(moved);
			m_SweptBox = (m_Swept ? m_SweptBox : box).Union(end);
			m_Swept = true;
			velocity = Time.deltaTime > 0 ? moved / Time.deltaTime : Vector3.zero;
			isGrounded = (flags & CollisionFlags.Below) != 0;
			collisionFlags = flags;
			return flags;
		}

		float m_FallSpeed;
		/// <summary>Moves at speed (units per second) across the ground, y ignored; gravity pulls it down. True when grounded.</summary>
		public bool SimpleMove(Vector3 speed)
		{
			m_FallSpeed = isGrounded ? Physics.gravity.y * Time.deltaTime : m_FallSpeed + Physics.gravity.y * Time.deltaTime;
			Move(new Vector3(speed.x, m_FallSpeed, speed.z) * Time.deltaTime);
			return isGrounded;
		}
	}

	public class Rigidbody : Component
	{
		internal static readonly List<Rigidbody> s_Live = new List<Rigidbody>();
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public float mass = 1f;
		Vector3 m_Force;

		public Rigidbody() { s_Live.Add(this); }

		/// <summary>Applied at the next physics step (ForceMode.Force: velocity += force / mass * dt).</summary>
		public void AddForce(Vector3 force) { m_Force = m_Force + force; }

		/// <summary>
		/// The body moves straight through solid colliders with no contact response; in Unity a
		/// non-kinematic rigidbody with a collider is stopped by other colliders.
		/// </summary>
		internal void Step(float dt)
		{
			if (isKinematic) { m_Force = Vector3.zero; return; }
			velocity = velocity + m_Force * (dt / mass) + (useGravity ? Physics.gravity * dt : Vector3.zero);
			m_Force = Vector3.zero;
			transform.position = transform.position + velocity * dt;
		}
	}
}
