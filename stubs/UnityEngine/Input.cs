// Stand-in for UnityEngine's Input, KeyCode, Touch, Screen and SystemInfo (engine absent): the start program or a
// test sets keys, the mouse, touches, axes and buttons through Input.Simulate…; Down/Up hold for the one frame after a change.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Mouse0 = 323, Mouse1, Mouse2
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId, tapCount;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Prev = new HashSet<KeyCode>(), s_Down = new HashSet<KeyCode>(), s_Up = new HashSet<KeyCode>();
		static HashSet<string> s_Buttons = new HashSet<string>(), s_PrevButtons = new HashSet<string>(), s_ButtonsDown = new HashSet<string>();
		static Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		static List<Touch> s_Pending = new List<Touch>();
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_Mouse, s_PrevMouse, s_MouseDelta;

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() { Engine.BeginFrameInput += BeginFrame; Engine.ResetHook += Reset; }

		// Engine's per-frame hook: what changed since the last frame is Down/Up for this frame.
		internal static void BeginFrame()
		{
			s_MouseDelta = s_Held.Contains(KeyCode.Mouse0) && s_Prev.Contains(KeyCode.Mouse0) ? s_Mouse - s_PrevMouse : Vector3.zero;
			s_PrevMouse = s_Mouse;
			s_Down = new HashSet<KeyCode>(s_Held); s_Down.ExceptWith(s_Prev);
			s_Up = new HashSet<KeyCode>(s_Prev); s_Up.ExceptWith(s_Held);
			s_Prev = new HashSet<KeyCode>(s_Held);
			s_ButtonsDown = new HashSet<string>(s_Buttons); s_ButtonsDown.ExceptWith(s_PrevButtons);
			s_PrevButtons = new HashSet<string>(s_Buttons);
			s_Touches = s_Pending.ToArray();
			// a touch not updated before the next frame stands still; an ended one is gone
			s_Pending.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < s_Pending.Count; i++) { Touch t = s_Pending[i]; t.phase = TouchPhase.Stationary; t.deltaPosition = Vector2.zero; s_Pending[i] = t; }
		}

		internal static void Reset()
		{
			s_Held.Clear(); s_Prev.Clear(); s_Down.Clear(); s_Up.Clear();
			s_Buttons.Clear(); s_PrevButtons.Clear(); s_ButtonsDown.Clear(); s_Axes.Clear();
			s_Pending.Clear(); s_Touches = new Touch[0];
			s_Mouse = s_PrevMouse = s_MouseDelta = Vector3.zero;
		}

		public static void SimulateKey(KeyCode key, bool down) { if (down) s_Held.Add(key); else s_Held.Remove(key); }
		/// <summary>Mouse button 0 (also KeyCode.Mouse0) pressed or released at a screen position (pixels, origin bottom left).</summary>
		public static void SimulateMouse(bool down, Vector3 position) { s_Mouse = position; SimulateKey(KeyCode.Mouse0, down); }
		public static void SimulateAxis(string axisName, float value) { s_Axes[axisName] = value; }
		public static void SimulateButton(string buttonName, bool down) { if (down) s_Buttons.Add(buttonName); else s_Buttons.Remove(buttonName); }
		/// <summary>The touches of the next frame, as given.</summary>
		public static void SimulateTouches(params Touch[] touches) { s_Pending = new List<Touch>(touches); }
		/// <summary>Begins, moves or ends one finger; the first finger also drives the mouse, as on Android.</summary>
		public static void SimulateTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			int i = s_Pending.FindIndex(t => t.fingerId == fingerId);
			Touch touch = new Touch { fingerId = fingerId, tapCount = 1, position = position, phase = phase };
			if (i >= 0) { touch.deltaPosition = position - s_Pending[i].position; s_Pending[i] = touch; }
			else { i = s_Pending.Count; s_Pending.Add(touch); }
			if (i == 0) SimulateMouse(phase != TouchPhase.Ended && phase != TouchPhase.Canceled, position);
		}

		public static bool GetKey(KeyCode key) { return s_Prev.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool GetButton(string buttonName) { return s_PrevButtons.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return s_ButtonsDown.Contains(buttonName); }
		/// <summary>A simulated axis' value; "Mouse X"/"Mouse Y" otherwise follow a drag of button 0 (pixels times 0.1).</summary>
		public static float GetAxis(string axisName)
		{
			float v;
			if (s_Axes.TryGetValue(axisName, out v)) return v;
			return axisName == "Mouse X" ? s_MouseDelta.x * 0.1f : axisName == "Mouse Y" ? s_MouseDelta.y * 0.1f : 0f;
		}
		public static Vector3 mousePosition { get { return s_PrevMouse; } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Touch GetTouch(int index) { return s_Touches[index]; }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
	}

	public static class SystemInfo
	{
		public static int systemMemorySize { get { return 2048; } }
	}
}
