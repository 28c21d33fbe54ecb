// Stand-in for UnityEngine.GameObject (engine absent): name, tag, layer, active state, components, Find, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> m_components = new List<Component>();
		internal readonly Transform m_transform;
		internal bool m_activeSelf = true, m_asset, m_keep;
		public int layer;
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag that is not defined in the
		/// project is set.
		/// </summary>
		public string tag { get; set; } = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			m_transform = new Transform { m_gameObject = this };
			m_components.Add(m_transform);
			Engine.Register(this);
		}

		public Transform transform => m_transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_activeSelf;
		public Renderer renderer => GetComponent<Renderer>();
		/// <summary>False for prefabs kept by Resources (they are not in the scene).</summary>
		public bool activeInHierarchy => !m_asset && ActiveChain();
		bool ActiveChain()
		{
			for (var t = m_transform; !(t is null); t = t.m_parent) if (!t.m_gameObject.m_activeSelf) return false;
			return true;
		}

		public void SetActive(bool value)
		{
			if (value == m_activeSelf || m_destroyed) return;
			bool was = activeInHierarchy;
			m_activeSelf = value;
			if (was != activeInHierarchy) Engine.ActiveChanged(this, !was);
		}

		public bool CompareTag(string t) => tag == t;

		public T GetComponent<T>()
		{
			foreach (var c in m_components) if (c is T x) return x;
			return default(T);
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in m_components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (var c in m_components)
				for (var k = c.GetType(); k != null; k = k.BaseType) if (k.Name == type) return c;
			return null;
		}

		public T[] GetComponents<T>()
		{
			var l = new List<T>();
			foreach (var c in m_components) if (c is T x) l.Add(x);
			return l.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false)
		{
			if (!includeInactive && !ActiveChain()) return null;
			var c = GetComponent(type);
			if (!(c is null)) return c;
			foreach (var t in m_transform.m_children)
				if ((c = t.m_gameObject.GetComponentInChildren(type, includeInactive)) != null) return c;
			return null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			var l = new List<T>();
			Collect(l, includeInactive);
			return l.ToArray();
		}
		void Collect<T>(List<T> l, bool includeInactive)
		{
			if (!includeInactive && !ActiveChain()) return;
			foreach (var c in m_components) if (c is T x) l.Add(x);
			foreach (var t in m_transform.m_children) t.m_gameObject.Collect(l, includeInactive);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			// Only the first type of each RequireComponent is added here; Unity also adds the
			// second and third.
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (!r.m_Type0.IsAbstract && GetComponent(r.m_Type0) is null) AddComponent(r.m_Type0);
			var c = (Component)Activator.CreateInstance(type, true);
			Engine.Attach(this, c);
			return c;
		}

		public void SendMessage(string methodName) => Engine.Send(this, methodName, false, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value) => Engine.Send(this, methodName, true, value, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, object value, SendMessageOptions options) => Engine.Send(this, methodName, true, value, options);
		public void SendMessage(string methodName, SendMessageOptions options) => Engine.Send(this, methodName, false, null, options);

		public static GameObject Find(string name)
		{
			bool rootOnly = name.StartsWith("/");
			var parts = name.TrimStart('/').Split('/');
			foreach (var go in Engine.s_objects)
			{
				if (!go.activeInHierarchy) continue;
				var t = go.m_transform; int i = parts.Length - 1;
				for (; i >= 0 && !(t is null) && t.m_gameObject.name == parts[i]; i--) t = t.m_parent;
				if (i < 0 && (!rootOnly || t is null)) return go;
			}
			return null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (var go in Engine.s_objects) if (go.activeInHierarchy && go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			var l = new List<GameObject>();
			foreach (var go in Engine.s_objects) if (go.activeInHierarchy && go.tag == tag) l.Add(go);
			return l.ToArray();
		}
	}
}
