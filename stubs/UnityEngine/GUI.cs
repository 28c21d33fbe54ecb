// Stand-in for UnityEngine's immediate-mode GUI (engine absent): GUI, GUILayout, GUIStyle, GUISkin, GUIContent.
// Nothing is drawn. A button is true in the frame the start program clicked it (GUI.SimulateClick), a text field returns
// what was typed into it (GUI.SimulateType), and what the last frame showed is kept in GUI.LastFrameTexts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), active = new GUIStyleState();
		public TextAnchor alignment;
		public int fontSize;
	}

	public class GUISettings
	{
		public Color cursorColor = Color.white;
	}

	public class GUISkin : Object
	{
		public GUISettings settings = new GUISettings();
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white;
		public static bool enabled = true;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		static GUISkin s_Skin;
		public static GUISkin skin { get { if (s_Skin == null) s_Skin = new GUISkin(); return s_Skin; } set { s_Skin = value; } }

		/// <summary>Buttons, labels, boxes, images, windows and fields drawn in the last frame, in drawing order.</summary>
		public static List<string> LastFrameTexts { get; private set; } = new List<string>();
		static List<string> s_Texts = new List<string>();
		static int s_Buttons, s_Fields, s_ClickIndex = -1;
		static string s_Click;
		static Dictionary<int, string> s_Typed = new Dictionary<int, string>();

		[System.Runtime.CompilerServices.ModuleInitializer]
		internal static void Init() { Engine.BeginGUI += BeginFrame; Engine.EndGUI += EndFrame; Engine.ResetHook += () => { BeginFrame(); EndFrame(); }; }

		internal static void BeginFrame()
		{
			s_Texts = new List<string>();
			s_Buttons = s_Fields = 0;
			ResetState();
		}
		// Unity starts every script's OnGUI with the default skin, colour, matrix and enabled state.
		internal static void ResetState() { color = Color.white; enabled = true; matrix = Matrix4x4.identity; s_Skin = null; }
		internal static void EndFrame()
		{
			LastFrameTexts = s_Texts;
			s_Click = null; s_ClickIndex = -1; s_Typed.Clear();
		}

		/// <summary>In the next frame, the first enabled button with this text (or texture name) returns true.</summary>
		public static void SimulateClick(string labelOrTextureName) { s_Click = labelOrTextureName.Trim(); }
		/// <summary>In the next frame, the button drawn as number index (from 0) returns true, if enabled.</summary>
		public static void SimulateClickIndex(int index) { s_ClickIndex = index; }
		/// <summary>In the next frame, the text or password field drawn as number index (from 0) returns this text.</summary>
		public static void SimulateType(int fieldIndexInFrame, string text) { s_Typed[fieldIndexInFrame] = text; }

		static string Name(GUIContent c, GUIStyle style)
		{
			if (!string.IsNullOrEmpty(c.text)) return c.text;
			if (c.image != null) return c.image.name;
			return style != null && style.normal.background != null ? style.normal.background.name : "";
		}
		static void Show(string text) { if (!string.IsNullOrEmpty(text)) s_Texts.Add(text); }
		static bool Press(GUIContent c, GUIStyle style)
		{
			string name = Name(c, style);
			int index = s_Buttons++;
			s_Texts.Add("[" + index + ": " + name + "]");
			if (!enabled || !(index == s_ClickIndex || s_Click != null && string.Equals(s_Click, name, StringComparison.OrdinalIgnoreCase))) return false;
			s_Click = null; s_ClickIndex = -1;
			return true;
		}
		static string Field(string text, bool hidden)
		{
			int index = s_Fields++;
			string typed;
			if (enabled && s_Typed.TryGetValue(index, out typed)) text = typed;
			s_Texts.Add("field " + index + ": " + (hidden ? new string('*', text.Length) : text));
			return text;
		}

		/// <summary>
		/// The position is ignored here: a press comes only from a simulated click matched by text,
		/// texture name or drawing index, whereas Unity tests the mouse against this rectangle.
		/// </summary>
		public static bool Button(Rect position, string text) { return Press(new GUIContent(text), null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Press(new GUIContent(text), style); }
		public static bool Button(Rect position, Texture image) { return Press(new GUIContent(image), null); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return Press(new GUIContent(image), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Press(content, style); }

		public static void Label(Rect position, string text) { Show(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { Show(content.text); DrawTexture(position, content.image); }
		public static void Label(Rect position, Texture image) { DrawTexture(position, image); }
		public static void Box(Rect position, string text) { Show(text); }
		public static void Box(Rect position, string text, GUIStyle style) { Show(text); }
		public static void Box(Rect position, Texture image) { DrawTexture(position, image); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { Show(content.text); DrawTexture(position, content.image); }
		public static void DrawTexture(Rect position, Texture image) { if (image != null) Show("image " + image.name); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { DrawTexture(position, image); }

		public static string TextField(Rect position, string text) { return Field(text, false); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Field(text, false); }
		/// <summary>
		/// The mask character is ignored: the recorded text always uses asterisks, whereas Unity
		/// draws the given character.
		/// </summary>
		public static string PasswordField(Rect position, string password, char maskChar) { return Field(password, true); }
		public static string PasswordField(Rect position, string password, char maskChar, GUIStyle style) { return Field(password, true); }

		/// <summary>The window's contents are drawn at once, in place.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			Show(text);
			func(id);
			return clientRect;
		}
		/// <summary>
		/// Empty in this stub; in Unity a group makes the positions of the controls inside it
		/// relative to its rectangle and clips them to it.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
	}

	public static class GUILayout
	{
		public static Rect Window(int id, Rect screenRect, GUI.WindowFunction func, string text, GUIStyle style, params GUILayoutOption[] options)
		{ return GUI.Window(id, screenRect, func, text); }
		/// <summary>
		/// Returns the scroll position unchanged, whereas Unity returns it moved by the user's
		/// scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		/// <summary>
		/// The size is dropped: the returned option carries no value, unlike Unity's.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(); }
	}
}
