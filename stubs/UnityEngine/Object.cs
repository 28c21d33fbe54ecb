// Stand-in for UnityEngine.Object (engine absent): destroyed objects compare equal to null, Instantiate copies
// a hierarchy with the components' serialized fields (references inside the copy point into the copy), Destroy at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public class Object
	{
		static int s_nextId;
		readonly int m_id = ++s_nextId;
		internal bool m_destroyed;
		string m_name = "";

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public int GetInstanceID() => m_id;
		public override string ToString() => name + " (" + GetType().FullName + ")";
		public override bool Equals(object o) => o is Object x ? this == x : (o == null && m_destroyed);
		public override int GetHashCode() => m_id;

		static bool Dead(Object o) => o is null || o.m_destroyed;
		public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !Dead(o);

		public static void Destroy(Object obj) { if (!Dead(obj)) Engine.QueueDestroy(obj); }
		public static void DestroyImmediate(Object obj) => Engine.DestroyNow(obj);

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.m_gameObject;
			if (!(go is null)) go.transform.root.gameObject.m_keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			// Only components are searched, so asking for GameObject or another non-component
			// Object type finds nothing here, while Unity's search also returns loaded objects of
			// those types.
			foreach (var c in Engine.Live<Component>()) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public static Object[] FindObjectsOfType(Type type) => Engine.Live<Component>().FindAll(type.IsInstanceOfType).ToArray();
		public static T FindObjectOfType<T>() where T : Object => FindObjectOfType(typeof(T)) as T;

		public static Object Instantiate(Object original) => Clone(original, false, default(Vector3), default(Quaternion));
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Clone(original, true, position, rotation);

		static Object Clone(Object original, bool place, Vector3 pos, Quaternion rot)
		{
			if (Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			var src = original as GameObject ?? (original as Component)?.m_gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			if (src is null)
			{
				var o = (Object)Activator.CreateInstance(original.GetType(), true);
				map[original] = o; CopyFields(original, o, original.GetType(), true, map);
				o.name = original.name + "(Clone)";
				return o;
			}
			Engine.s_deferDepth++;
			try
			{
				var pairs = new List<(Component, Component)>();
				var root = CloneTree(src, null, map, pairs);
				root.name = src.name + "(Clone)";
				root.transform.m_localPosition = place ? pos : src.transform.position;
				root.transform.m_localRotation = place ? rot : src.transform.rotation;
				foreach (var (a, b) in pairs)
				{
					if (a is Behaviour ba) ((Behaviour)b).m_enabled = ba.m_enabled;
					var t = a.GetType();
					CopyFields(a, b, t, t.Namespace != null && t.Namespace.StartsWith("UnityEngine"), map);
				}
			}
			finally { Engine.EndDefer(); }
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(src.name) { m_activeSelf = src.m_activeSelf, layer = src.layer };
			g.tag = src.tag;
			var t = g.transform; var st = src.transform;
			map[src] = g; map[st] = t;
			t.m_localPosition = st.m_localPosition; t.m_localRotation = st.m_localRotation; t.m_localScale = st.m_localScale;
			if (!(parent is null)) { t.m_parent = parent; parent.m_children.Add(t); }
			foreach (var c in src.m_components.ToArray())
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				Engine.Attach(g, n);
				map[c] = n; pairs.Add((c, n));
			}
			foreach (var ch in st.m_children.ToArray()) CloneTree(ch.gameObject, t, map, pairs);
			return g;
		}

		static readonly object Skip = new object();

		static void CopyFields(object from, object to, Type t, bool all, Dictionary<object, object> map)
		{
			for (var k = t; k != null && k != typeof(MonoBehaviour) && k != typeof(Behaviour) && k != typeof(Component)
				&& k != typeof(Object) && k != typeof(object) && k != typeof(ValueType); k = k.BaseType)
				foreach (var f in k.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || !all && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), true)))) continue;
					var v = Copy(f.GetValue(from), all, map);
					if (v != Skip) f.SetValue(to, v);
				}
		}

		static object Copy(object v, bool all, Dictionary<object, object> map)
		{
			if (v == null) return null;
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			var t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || v is string || v is decimal || t.Namespace == "UnityEngine" && t.IsValueType) return v;
			if (v is Delegate || v is MemberInfo) return all ? v : Skip;
			// Every copied object gets a map entry, so a plain class instance reached from two
			// serialized fields is copied once and stays shared in the clone; Unity's serializer,
			// without SerializeReference, gives each field its own copy.
			if (map.TryGetValue(v, out var done)) return done;
			if (v is Array a)
			{
				if (a.Rank != 1) return all ? a.Clone() : Skip;
				var n = Array.CreateInstance(t.GetElementType(), a.Length); map[v] = n;
				for (int i = 0; i < a.Length; i++) { var e = Copy(a.GetValue(i), all, map); n.SetValue(e == Skip ? null : e, i); }
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(t); map[v] = n;
				foreach (var e in (IList)v) { var c = Copy(e, all, map); n.Add(c == Skip ? null : c); }
				return n;
			}
			if (v is IDictionary d)
			{
				if (!all) return Skip;
				var n = (IDictionary)Activator.CreateInstance(t); map[v] = n;
				foreach (DictionaryEntry e in d) n[Copy(e.Key, all, map)] = Copy(e.Value, all, map);
				return n;
			}
			if (!all && (!t.IsDefined(typeof(SerializableAttribute), false) || t.Namespace != null && t.Namespace.StartsWith("System"))) return Skip;
			var r = !all && !t.IsValueType && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			if (!t.IsValueType) map[v] = r;
			CopyFields(v, r, t, all, map);
			return r;
		}
	}
}
