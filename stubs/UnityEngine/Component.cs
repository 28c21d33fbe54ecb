// Stand-in for UnityEngine's Component, Behaviour and MonoBehaviour (engine absent): lookups forward to the
// GameObject; MonoBehaviour has Invoke, coroutines and print.
using System.Collections;
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject m_gameObject;
		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.m_transform;
		public Renderer renderer => m_gameObject.GetComponent<Renderer>();
		public string tag { get { return m_gameObject.tag; } set { m_gameObject.tag = value; } }
		public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
		public bool CompareTag(string t) => m_gameObject.tag == t;

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public Component GetComponent(string type) => m_gameObject.GetComponent(type);
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public T GetComponentInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type, bool includeInactive = false) => m_gameObject.GetComponentInChildren(type, includeInactive);
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_gameObject.GetComponentsInChildren<T>(includeInactive);

		public void SendMessage(string methodName) => m_gameObject.SendMessage(methodName);
		public void SendMessage(string methodName, object value) => m_gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour b && b.m_awoken && !m_destroyed && m_gameObject.activeInHierarchy)
				{
					if (value) Engine.Wake(b); else Engine.Sleep(b);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken, m_onEnabled, m_started;

		public void Invoke(string methodName, float time) => Engine.AddInvoke(this, methodName, time);

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine, null);
		public Coroutine StartCoroutine(string methodName)
		{
			var e = Engine.Call(this, methodName) as IEnumerator;
			return e == null ? null : Engine.StartRoutine(this, e, methodName);
		}
		public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);

		public static void print(object message) => Debug.Log(message);
	}
}
