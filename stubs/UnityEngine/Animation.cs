// Stand-in for UnityEngine's legacy Animation (engine absent): named clips with a length (blank art: a clip
// asked for by name is made with the default length, 1 s, unless a scene builder added it with another), Play /
// CrossFade / Blend / Stop, per-state time, speed, weight, layer and wrap mode advanced every frame, and
// AnimationEvents sent at their time to the animated object (also when a loop wraps or a frame jumps over them).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum AnimationPlayMode { Stop = 0, Queue = 1, Mix = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }

	public class AnimationEvent
	{
		public float time, floatParameter;
		public string functionName, stringParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;
	}

	public class AnimationClip : Object
	{
		/// <summary>Seconds; blank clips have 1 s. (Settable here so that a scene builder can give the real length.)</summary>
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
		readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		public AnimationEvent[] events
		{
			get { return m_Events.ToArray(); }
			set { m_Events.Clear(); foreach (AnimationEvent e in value) AddEvent(e); }
		}
		public void AddEvent(AnimationEvent e)
		{
			int i = m_Events.Count;
			while (i > 0 && m_Events[i - 1].time > e.time) i--;
			m_Events.Insert(i, e);
		}
		internal List<AnimationEvent> EventList { get { return m_Events; } }
	}

	public class AnimationState
	{
		internal Animation m_Owner;
		internal float m_Target, m_FadeSpeed;
		internal bool m_StopAtZero, m_Fresh;
		public string name;
		public AnimationClip clip;
		public float time, weight, speed = 1f;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public AnimationBlendMode blendMode;

		public float length { get { return clip.length; } }
		public float normalizedTime { get { return length > 0 ? time / length : 0; } set { time = value * length; } }
		/// <summary>
		/// Does nothing here; in Unity it limits the state to that transform and, by default, its
		/// children.
		/// </summary>
		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }

		internal WrapMode Wrap
		{
			get { return wrapMode != WrapMode.Default ? wrapMode : m_Owner.wrapMode != WrapMode.Default ? m_Owner.wrapMode : WrapMode.Once; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		static readonly List<Animation> s_Live = new List<Animation>();
		readonly List<AnimationState> m_States = new List<AnimationState>();
		public WrapMode wrapMode;

		public Animation() { s_Live.Add(this); }

		/// <summary>The state of that name; a blank clip of the default length is made for a name not added yet.</summary>
		public AnimationState this[string name] { get { return State(name); } }

		/// <summary>
		/// A name never added gets a fresh blank clip and state here, so the indexer never gives
		/// null and Play always returns true; in Unity the indexer gives null for an unknown name,
		/// and Play returns false when there is no clip to play.
		/// </summary>
		AnimationState State(string name)
		{
			foreach (AnimationState s in m_States) if (s.name == name) return s;
			AnimationClip clip = new AnimationClip();
			clip.name = name;
			AddClip(clip, name);
			return m_States[m_States.Count - 1];
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			m_States.RemoveAll(s => s.name == newName);
			AnimationState st = new AnimationState();
			st.m_Owner = this; st.name = newName; st.clip = clip; st.wrapMode = clip.wrapMode;
			m_States.Add(st);
		}
		public AnimationClip GetClip(string name)
		{
			foreach (AnimationState s in m_States) if (s.name == name) return s.clip;
			return null;
		}

		public bool isPlaying { get { return m_States.Exists(s => s.enabled); } }
		public bool IsPlaying(string name) { return m_States.Exists(s => s.enabled && s.name == name); }

		/// <summary>Plays the default clip: the first one added.</summary>
		public bool Play() { return m_States.Count > 0 && Play(m_States[0].name); }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = State(name);
			StopOthers(s, mode == PlayMode.StopAll);
			Start(s);
			s.weight = 1; s.m_FadeSpeed = 0;
			return true;
		}
		/// <summary>Mix plays on top of the others without stopping them.</summary>
		public bool Play(string name, AnimationPlayMode mode)
		{
			if (mode != AnimationPlayMode.Mix) return Play(name);
			AnimationState s = State(name);
			Start(s);
			s.weight = 1; s.m_FadeSpeed = 0;
			return true;
		}

		public void CrossFade(string name) { CrossFade(name, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string name, float fadeLength) { CrossFade(name, fadeLength, PlayMode.StopSameLayer); }
		/// <summary>Fades the state in over fadeLength and the others of its layer (all with StopAll) out; they stop at weight 0.</summary>
		public void CrossFade(string name, float fadeLength, PlayMode mode)
		{
			AnimationState s = State(name);
			foreach (AnimationState o in m_States)
				if (o != s && o.enabled && (mode == PlayMode.StopAll || o.layer == s.layer)) FadeTo(o, 0, fadeLength, true);
			Start(s);
			FadeTo(s, 1, fadeLength, false);
		}

		public void Blend(string name) { Blend(name, 1f, 0.3f); }
		public void Blend(string name, float targetWeight) { Blend(name, targetWeight, 0.3f); }
		public void Blend(string name, float targetWeight, float fadeLength)
		{
			AnimationState s = State(name);
			if (targetWeight > 0) Start(s);
			if (s.enabled) FadeTo(s, targetWeight, fadeLength, targetWeight <= 0);
		}

		public void Stop() { foreach (AnimationState s in m_States) StopState(s); }
		public void Stop(string name) { foreach (AnimationState s in m_States) if (s.name == name) StopState(s); }
		public void Rewind() { foreach (AnimationState s in m_States) s.time = 0; }
		public void Rewind(string name) { foreach (AnimationState s in m_States) if (s.name == name) s.time = 0; }

		public IEnumerator GetEnumerator() { return m_States.ToArray().GetEnumerator(); }

		void StopOthers(AnimationState s, bool all)
		{
			foreach (AnimationState o in m_States) if (o != s && (all || o.layer == s.layer)) StopState(o);
		}
		static void Start(AnimationState s)
		{
			if (s.enabled) return;
			s.enabled = true; s.m_Fresh = true; s.m_StopAtZero = false;
		}
		static void FadeTo(AnimationState s, float target, float fade, bool stopAtZero)
		{
			s.m_Target = target; s.m_StopAtZero = stopAtZero;
			s.m_FadeSpeed = fade > 0 ? Math.Max(Math.Abs(target - s.weight) / fade, 1e-6f) : 0;
			if (fade <= 0) { s.weight = target; if (stopAtZero && target <= 0) StopState(s); }
		}
		static void StopState(AnimationState s) { s.enabled = false; s.time = 0; s.weight = 0; s.m_FadeSpeed = 0; s.m_Fresh = false; }

		// ---- the frame's animation step (Engine.AnimationStep) ----
		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() { Engine.AnimationStep = StepAll; }

		static void StepAll(float dt)
		{
			s_Live.RemoveAll(a => a == null);
			foreach (Animation a in s_Live.ToArray())
				if (a != null && a.enabled && a.gameObject.activeInHierarchy) a.Step(dt);
		}

		/// <summary>
		/// Only time, weight and events move here; no transform or other property is changed,
		/// unlike Unity, where a playing clip poses the animated object.
		/// </summary>
		void Step(float dt)
		{
			List<AnimationEvent> fire = new List<AnimationEvent>();
			foreach (AnimationState s in m_States.ToArray())
			{
				if (!s.enabled) continue;
				if (s.m_FadeSpeed > 0)
				{
					float d = s.m_Target - s.weight, step = s.m_FadeSpeed * dt;
					if (Math.Abs(d) <= step)
					{
						s.weight = s.m_Target; s.m_FadeSpeed = 0;
						if (s.m_StopAtZero && s.m_Target <= 0) { StopState(s); continue; }
					}
					else s.weight += Math.Sign(d) * step;
				}
				float prev = s.time, L = s.length;
				s.time += dt * s.speed;
				bool fresh = s.m_Fresh;
				s.m_Fresh = false;
				WrapMode w = s.Wrap;
				List<AnimationEvent> evs = s.clip.EventList;
				if (w == WrapMode.Loop || w == WrapMode.PingPong)
				{
					if (L > 0 && evs.Count > 0 && s.time > prev)
						for (long k = (long)Math.Floor(prev / L), end = Math.Min((long)Math.Floor(s.time / L), k + 1000); k <= end; k++)
							foreach (AnimationEvent e in evs) Window(fire, e, k * L + e.time, prev, s.time, fresh);
				}
				else
				{
					float to = Math.Min(s.time, L);
					foreach (AnimationEvent e in evs) Window(fire, e, e.time, prev, to, fresh);
					if (w == WrapMode.Once && s.time >= L) StopState(s);
				}
			}
			foreach (AnimationEvent e in fire) Fire(e);
		}

		static void Window(List<AnimationEvent> fire, AnimationEvent e, double t, float prev, float to, bool fresh)
		{
			if ((t > prev || (fresh && t == prev)) && t <= to) fire.Add(e);
		}

		/// <summary>Sends the event by SendMessage with what the receiving method takes: the event itself, its object,
		/// string, float or int parameter, or nothing.</summary>
		void Fire(AnimationEvent e)
		{
			if (this == null || string.IsNullOrEmpty(e.functionName)) return;
			object arg = e.objectReferenceParameter != null ? (object)e.objectReferenceParameter : e.stringParameter;
			foreach (Component b in gameObject.m_components.ToArray())
			{
				if (!(b is MonoBehaviour)) continue;
				MethodInfo m = null;
				for (Type t = b.GetType(); m == null && t != null; t = t.BaseType)
					foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (mi.Name == e.functionName && mi.GetParameters().Length <= 1) { m = mi; break; }
				if (m == null) continue;
				ParameterInfo[] ps = m.GetParameters();
				Type pt = ps.Length == 0 ? null : ps[0].ParameterType;
				arg = pt == null ? null : pt == typeof(AnimationEvent) ? e : pt == typeof(string) ? e.stringParameter
					: pt == typeof(float) ? e.floatParameter : pt == typeof(int) ? e.intParameter : pt.IsEnum ? Enum.ToObject(pt, e.intParameter)
					: (object)e.objectReferenceParameter;
				break;
			}
			gameObject.SendMessage(e.functionName, arg, e.messageOptions);
		}
	}
}
