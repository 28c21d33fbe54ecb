// Stand-in for the Unity player loop (engine absent): host entry points, scenes, resources, frame stepping,
// lifecycle messages found by name, coroutines, invokes, destruction at end of frame, level loading.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances game time by exactly this much (times timeScale), however long the
		/// frame really took; Unity's deltaTime follows the real frame time.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		// Hooks the other engine parts assign from a [ModuleInitializer].
		internal static Action<float> PhysicsStep, AnimationStep;
		internal static Action BeginFrameInput, BeginGUI, EndGUI, ResetHook;

		static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
		static readonly List<string> s_sceneOrder = new List<string>();
		internal static readonly Dictionary<string, Func<Object>> s_resources = new Dictionary<string, Func<Object>>();
		internal static readonly Dictionary<string, Object> s_resourceCache = new Dictionary<string, Object>();

		internal static readonly List<GameObject> s_objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly List<Routine> s_routines = new List<Routine>();
		static readonly List<(MonoBehaviour b, string name, double due)> s_invokes = new List<(MonoBehaviour, string, double)>();
		internal static int s_frame, s_assetDepth, s_deferDepth;
		static readonly List<GameObject> s_deferred = new List<GameObject>();
		static string s_pendingLoad; static AsyncOperation s_pendingOp; static int s_pendingFrame;
		internal static string s_levelName = ""; internal static int s_levelIndex = -1;

		public static void Reset()
		{
			foreach (var go in s_objects) Forget(go);
			foreach (var o in s_resourceCache.Values) if (o is GameObject g) Forget(g); else if (!(o is null)) o.m_destroyed = true;
			s_objects.Clear(); s_behaviours.Clear(); s_destroyQueue.Clear(); s_routines.Clear(); s_invokes.Clear(); s_deferred.Clear();
			s_frame = s_assetDepth = s_deferDepth = 0; s_pendingLoad = null; s_pendingOp = null;
			s_levelName = ""; s_levelIndex = -1; s_resourceCache.Clear(); QuitRequested = false;
			Time.s_time = Time.s_real = Time.s_sinceLoad = 0; Time.s_dt = 0; Time.timeScale = 1f;
			PlayerPrefs.s_data = null;
			ResetHook?.Invoke();
		}

		static void Forget(GameObject go)
		{
			go.m_destroyed = true;
			foreach (var c in go.m_components) c.m_destroyed = true;
			foreach (var t in go.transform.m_children) Forget(t.gameObject);
		}

		public static void RegisterScene(string name, Action build)
		{
			if (!s_scenes.ContainsKey(name)) s_sceneOrder.Add(name);
			s_scenes[name] = build;
		}

		public static void RegisterResource(string path, Func<Object> make) { s_resources[path] = make; s_resourceCache.Remove(path); }

		/// <summary>Loads a scene at once (the host's first scene); Application.LoadLevel waits for the frame's end.</summary>
		public static void LoadScene(string name) { CheckScene(name); s_pendingLoad = null; DoLoad(name, null); }

		public static void RunSeconds(float s)
		{
			int n = (int)Math.Ceiling(s / FrameTime - 1e-4);
			for (int i = 0; i < n; i++) Step();
		}

		/// <summary>One frame; none once the app has quit.</summary>
		public static void Step()
		{
			if (QuitRequested) return;
			s_frame++;
			float dt = FrameTime * Time.timeScale;
			Time.s_dt = dt; Time.s_time += dt; Time.s_sinceLoad += dt; Time.s_real += FrameTime;
			BeginFrameInput?.Invoke();
			RunStarts();
			// FixedUpdate and the physics step run once per frame with the frame's dt; Unity runs
			// them at its fixed timestep, which can be several times or not at all in one frame.
			if (dt > 0)
			{
				foreach (var b in s_behaviours.ToArray()) if (b.m_started && Live(b)) Call(b, "FixedUpdate");
				PhysicsStep?.Invoke(dt);
			}
			RunStarts();
			// Those live when the pass begins: a script switched on by another's Update waits for the next frame.
			foreach (var b in s_behaviours.FindAll(x => x.m_started && Live(x))) if (Live(b)) Call(b, "Update");
			RunRoutines();
			AnimationStep?.Invoke(dt);
			foreach (var b in s_behaviours.ToArray()) if (b.m_started && Live(b)) Call(b, "LateUpdate");
			BeginGUI?.Invoke();
			// OnGUI is called once per frame here; Unity calls it several times a frame, once for
			// each GUI event such as layout, repaint and input.
			foreach (var b in s_behaviours.ToArray()) if (b.m_started && Live(b) && Methods(b.GetType(), "OnGUI").Length > 0) { GUI.ResetState(); Call(b, "OnGUI"); }
			EndGUI?.Invoke();
			var q = s_destroyQueue.ToArray(); s_destroyQueue.Clear();
			foreach (var o in q) DestroyNow(o);
			if (s_pendingLoad != null && s_frame >= s_pendingFrame)
			{
				var n = s_pendingLoad; var op = s_pendingOp; s_pendingLoad = null; s_pendingOp = null;
				DoLoad(n, op);
			}
		}

		// ---- scenes
		static void CheckScene(string name)
		{
			if (name == null || !s_scenes.ContainsKey(name))
				throw new InvalidOperationException("Scene '" + name + "' is not registered (Engine.RegisterScene); it cannot be loaded.");
		}

		internal static AsyncOperation RequestLoad(string name, bool async)
		{
			CheckScene(name);
			s_pendingLoad = name; s_pendingOp = async ? new AsyncOperation() : null;
			// An async load always completes on the frame after the request, and a plain one at
			// the end of this frame; in Unity an async load takes as long as the loading needs.
			s_pendingFrame = s_frame + (async ? 1 : 0);
			return s_pendingOp;
		}
		internal static bool Loading => s_pendingLoad != null;

		static void DoLoad(string name, AsyncOperation op)
		{
			foreach (var go in s_objects.ToArray())
				if (!go.m_destroyed && go.transform.m_parent is null && !go.m_keep) DestroyNow(go);
			s_levelName = name; s_levelIndex = s_sceneOrder.IndexOf(name); Time.s_sinceLoad = 0;
			s_deferDepth++;
			try { s_scenes[name](); }
			finally { EndDefer(); }
			foreach (var b in s_behaviours.ToArray())
				if (b.m_awoken && !b.m_destroyed && b.gameObject.activeInHierarchy) Call(b, "OnLevelWasLoaded", true, s_levelIndex);
			if (op != null) { op.m_done = true; }
		}

		// ---- objects
		internal static void Register(GameObject go)
		{
			if (s_assetDepth > 0) { go.m_asset = true; return; }
			s_objects.Add(go);
			if (s_deferDepth > 0) s_deferred.Add(go);
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.m_gameObject = go; go.m_components.Add(c);
			if (c is MonoBehaviour b && !go.m_asset)
			{
				s_behaviours.Add(b);
				if (s_deferDepth > 0) { if (!s_deferred.Contains(go)) s_deferred.Add(go); }
				else Wake(b);
			}
		}

		internal static void EndDefer()
		{
			if (--s_deferDepth > 0) return;
			var l = s_deferred.ToArray(); s_deferred.Clear();
			foreach (var go in l) if (!go.m_destroyed) foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour b) Wake(b);
		}

		internal static List<T> Live<T>() where T : class
		{
			var l = new List<T>();
			foreach (var go in s_objects) if (go.activeInHierarchy) foreach (var c in go.m_components) if (c is T x) l.Add(x);
			return l;
		}

		static bool Live(MonoBehaviour b) => !b.m_destroyed && b.m_enabled && b.m_awoken && b.gameObject.activeInHierarchy;

		internal static void Wake(MonoBehaviour b)
		{
			if (b.m_destroyed || b.gameObject.m_asset || !b.gameObject.activeInHierarchy) return;
			if (!b.m_awoken) { b.m_awoken = true; Call(b, "Awake"); }
			// As in Unity, a script switched on joins the end of the update order.
			if (b.m_enabled && !b.m_onEnabled && !b.m_destroyed && b.gameObject.activeInHierarchy) { s_behaviours.Remove(b); s_behaviours.Add(b); b.m_onEnabled = true; Call(b, "OnEnable"); }
		}

		internal static void Sleep(MonoBehaviour b)
		{
			if (!b.m_onEnabled) return;
			b.m_onEnabled = false; Call(b, "OnDisable");
		}

		internal static void ActiveChanged(GameObject go, bool nowActive)
		{
			if (go.m_asset) return;
			if (nowActive && s_deferDepth > 0) { s_deferred.Add(go); return; }
			if (nowActive) ActivateTree(go); else DeactivateTree(go);
		}

		static void ActivateTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour b) Wake(b);
			foreach (var t in go.transform.m_children.ToArray()) if (t.gameObject.m_activeSelf) ActivateTree(t.gameObject);
		}

		static void DeactivateTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray()) if (c is MonoBehaviour b) Sleep(b);
			foreach (var r in s_routines) if (r.owner.m_gameObject == go) r.done = true;
			foreach (var t in go.transform.m_children.ToArray()) DeactivateTree(t.gameObject);
		}

		internal static void QueueDestroy(Object o) { if (!(o is null) && !s_destroyQueue.Contains(o)) s_destroyQueue.Add(o); }

		internal static void DestroyNow(Object o)
		{
			if (o is null || o.m_destroyed) return;
			if (o is GameObject go)
			{
				if (go.activeInHierarchy) DeactivateTree(go);
				DestroyTree(go);
				go.transform.m_parent?.m_children.Remove(go.transform);
				go.transform.m_parent = null;
			}
			else if (o is Component c)
			{
				if (c is Transform) { Debug.LogError("Destroying the Transform component is not allowed."); return; }
				if (c is MonoBehaviour b) { Sleep(b); if (b.m_awoken) Call(b, "OnDestroy"); s_behaviours.Remove(b); }
				c.m_gameObject?.m_components.Remove(c);
				c.m_destroyed = true;
			}
			else o.m_destroyed = true;
		}

		static void DestroyTree(GameObject go)
		{
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour b && b.m_awoken && !b.m_destroyed) Call(b, "OnDestroy");
			foreach (var t in go.transform.m_children.ToArray()) DestroyTree(t.gameObject);
			foreach (var c in go.m_components) { c.m_destroyed = true; if (c is MonoBehaviour b) s_behaviours.Remove(b); }
			go.m_destroyed = true;
			s_objects.Remove(go);
		}

		static void RunStarts()
		{
			foreach (var b in s_behaviours.ToArray())
				if (!b.m_started && Live(b))
				{
					b.m_started = true;
					if (Call(b, "Start") is IEnumerator e) b.StartCoroutine(e);
				}
		}

		/// <summary>The app is closing: OnApplicationQuit to every script; QuitRequested turns true.</summary>
		public static void Quit()
		{
			QuitRequested = true;
			foreach (var b in s_behaviours.ToArray()) if (b.m_awoken && !b.m_destroyed) Call(b, "OnApplicationQuit");
		}

		// ---- messages by name
		static readonly Dictionary<(Type, string), MethodInfo[]> s_methods = new Dictionary<(Type, string), MethodInfo[]>();
		static readonly object NoArg = new object();

		static MethodInfo[] Methods(Type t, string name)
		{
			if (s_methods.TryGetValue((t, name), out var found)) return found;
			var l = new List<MethodInfo>();
			for (var k = t; k != null && k != typeof(MonoBehaviour); k = k.BaseType)
				foreach (var m in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name == name && n <= 1 && !m.IsGenericMethodDefinition && !l.Exists(x => x.GetParameters().Length == n)) l.Add(m);
				}
			return s_methods[(t, name)] = l.ToArray();
		}

		/// <summary>Calls a message with no argument; returns what it returned (Start may be a coroutine).</summary>
		internal static object Call(MonoBehaviour b, string name) { Invoke(b, name, false, null, out var r); return r; }
		internal static void Call(MonoBehaviour b, string name, bool hasArg, object arg) => Invoke(b, name, hasArg, arg, out _);

		/// <summary>True when the component has a method of that name (it was called, or its parameter did not fit).</summary>
		internal static bool Invoke(Component c, string name, bool hasArg, object arg, out object ret)
		{
			ret = null;
			var ms = Methods(c.GetType(), name);
			if (ms.Length == 0) return false;
			MethodInfo m = ms[0];
			foreach (var x in ms) if (x.GetParameters().Length == (hasArg ? 1 : 0)) m = x;
			var ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
			{
				if (!hasArg || !Fit(arg, ps[0].ParameterType, out var a))
				{
					Debug.LogError("Failed to call function " + name + " of class " + c.GetType().Name + (hasArg ? ": the argument does not fit " + ps[0].ParameterType.Name
						: ": Calling function " + name + " with no parameters but the function requires 1."));
					return true;
				}
				args = new[] { a };
			}
			try { ret = m.Invoke(c, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			return true;
		}

		static bool Fit(object v, Type t, out object r)
		{
			r = v;
			if (v == null) { if (t.IsValueType) r = Activator.CreateInstance(t); return true; }
			if (t.IsInstanceOfType(v)) return true;
			if (v is IConvertible && (t.IsPrimitive || t == typeof(decimal) || t == typeof(string)))
				try { r = Convert.ChangeType(v, t, System.Globalization.CultureInfo.InvariantCulture); return true; } catch (Exception) { }
			return false;
		}

		internal static void Send(GameObject go, string name, bool hasArg, object arg, SendMessageOptions opt)
		{
			if (!go.activeInHierarchy) return;
			bool any = false;
			foreach (var c in go.m_components.ToArray())
				if (c is MonoBehaviour && !c.m_destroyed && Invoke(c, name, hasArg, arg, out _)) any = true;
			if (!any && opt == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static void LogException(Exception e)
		{
			var l = new List<string> { e.GetType().FullName + ": " + e.Message };
			foreach (var s in (e.StackTrace ?? "").Split('\n')) if (!s.Contains(" System.Reflection.") && !s.Contains("InvokeStub_")) l.Add(s.TrimEnd());
			Log?.Invoke(string.Join("\n", l));
		}

		// ---- invokes
		internal static void AddInvoke(MonoBehaviour b, string name, float delay) => s_invokes.Add((b, name, Time.s_time + delay));

		// ---- coroutines
		internal sealed class Routine
		{
			public MonoBehaviour owner; public string name; public IEnumerator root; public Coroutine handle;
			public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public object wait; public double until; public int frame; public bool done;
		}

		internal static Coroutine StartRoutine(MonoBehaviour b, IEnumerator e, string name)
		{
			if (e == null) return null;
			if (!b.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = b, name = name, root = e };
			r.handle = new Coroutine { m_routine = r };
			r.stack.Push(e);
			s_routines.Add(r);
			Advance(r);
			return r.handle;
		}

		internal static void StopRoutines(MonoBehaviour b, string name)
		{
			foreach (var r in s_routines) if (r.owner == (object)b && (name == null || r.name == name)) r.done = true;
		}

		static void Advance(Routine r)
		{
			while (!r.done)
			{
				if (r.stack.Count == 0) { r.done = true; return; }
				var top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); r.done = true; return; }
				if (r.done) return;
				if (!more) { r.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator inner) { r.stack.Push(inner); continue; }
				r.wait = y; r.frame = s_frame;
				if (y is WaitForSeconds w) r.until = Time.s_time + w.m_seconds;
				return;
			}
		}

		static bool Ready(Routine r)
		{
			if (r.frame >= s_frame) return false;
			switch (r.wait)
			{
				case null: return true;
				case WaitForSeconds _: return Time.s_time + 1e-5 >= r.until;
				case Coroutine c: return c.m_routine == null || c.m_routine.done;
			}
			var p = r.wait.GetType().GetProperty("isDone", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return p == null || p.PropertyType != typeof(bool) || (bool)p.GetValue(r.wait);
		}

		static void RunRoutines()
		{
			foreach (var r in s_routines.ToArray())
			{
				if (r.done) continue;
				if (r.owner.m_destroyed || !r.owner.gameObject.activeInHierarchy) { r.done = true; continue; }
				if (Ready(r)) Advance(r);
			}
			s_routines.RemoveAll(r => r.done);
			foreach (var i in s_invokes.ToArray())
			{
				if (i.due > Time.s_time + 1e-5) continue;
				s_invokes.Remove(i);
				if (!i.b.m_destroyed) Call(i.b, i.name);
			}
		}
	}
}
