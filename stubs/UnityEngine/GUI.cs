// Stand-in for Unity's immediate-mode GUI (OnGUI with GUI / GUILayout) and the on-screen
// keyboard (iPhoneKeyboard / TouchScreenKeyboard). Nothing is drawn: each frame's OnGUI pass
// records the texts it shows, and a button returns true in the pass after the host clicked the
// button with that text ("TEXT #N": the Nth button with that text). The keyboard takes the text
// the host types.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

	public class Event
	{
		public EventType type = EventType.Repaint;
		public Vector2 mousePosition;
		public KeyCode keyCode;
		public static Event current = new Event();
		public void Use() { type = EventType.Used; }
	}

	public class GUIContent
	{
		public string text = "";
		public Texture image;
		public string tooltip = "";
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
		public static GUIContent none { get { return new GUIContent(); } }
	}

	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class RectOffset { public int left, right, top, bottom; }

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap, richText = true, stretchWidth = true, stretchHeight;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public RectOffset margin = new RectOffset(), padding = new RectOffset(), border = new RectOffset(), overflow = new RectOffset();
		public GUIStyle() { }
		/// <summary>
		/// Copies only the name, font, size, alignment and word wrap. Unity's copy constructor
		/// copies every setting, so here fontStyle, richText, the state colours, the offsets and
		/// the fixed sizes fall back to their defaults.
		/// </summary>
		public GUIStyle(GUIStyle other) { if (other != null) { name = other.name; font = other.font; fontSize = other.fontSize; alignment = other.alignment; wordWrap = other.wordWrap; } }
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
		/// <summary>
		/// Sizes are a fixed 8 units per character and 16 high, and CalcHeight is always 16. Unity
		/// measures the text with the style's font, padding and wrapping.
		/// </summary>
		public Vector2 CalcSize(GUIContent c) { return new Vector2(c.text.Length * 8, 16); }
		public float CalcHeight(GUIContent c, float width) { return 16; }
	}

	public class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), textArea = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
		public GUIStyle[] customStyles = new GUIStyle[0];
		/// <summary>
		/// This always returns a fresh empty style with the asked name. Unity returns the matching
		/// style from the skin, with its settings.
		/// </summary>
		public GUIStyle GetStyle(string name) { return new GUIStyle { name = name }; }
	}

	public sealed class GUILayoutOption { internal float value; internal int kind; }

	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();
		internal static readonly List<string> lastDrawn = new List<string>();
		internal static readonly List<string> clicks = new List<string>();
		internal static readonly Dictionary<string, string> typed = new Dictionary<string, string>();
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static string tooltip = "";
		static GUISkin m_skin;
		public static GUISkin skin { get { if (m_skin == null) m_skin = new GUISkin(); return m_skin; } set { m_skin = value; } }

		/// <summary>
		/// Each call makes a single OnGUI pass per live script, and Event.current keeps whatever it
		/// holds, Repaint by default. Unity calls OnGUI several times a frame, at least once for
		/// Layout and once for Repaint, plus once per input event.
		/// </summary>
		internal static void RunOnGUI()
		{
			drawn.Clear();
			foreach (Component c in Engine.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || !m.started || !m.IsLive || !Messages.Has(m.GetType(), "OnGUI")) continue;
				Messages.CallEngine(m, "OnGUI", Messages.NoArg);
			}
			clicks.Clear();
			typed.Clear();
			lastDrawn.Clear();
			lastDrawn.AddRange(drawn);
		}

		internal static void Show(string kind, string text) { drawn.Add(kind + ": " + text); }
		internal static bool Clicked(string text)
		{
			string key = (text ?? "").Trim();
			// "TEXT #N" reaches the Nth button with this text in the pass, a plain "TEXT" the first
			int n = drawn.FindAll(d => d == "button: " + text || d == "toggle: " + text).Count;
			int i = clicks.FindIndex(k => k == key || k == key + " #" + n);
			if (i < 0) return false;
			clicks.RemoveAt(i);
			changed = true;
			return true;
		}
		static string Txt(GUIContent c) { return c == null ? "" : c.text; }

		public static void Label(Rect r, string text) { Show("label", text); }
		public static void Label(Rect r, string text, GUIStyle s) { Show("label", text); }
		public static void Label(Rect r, GUIContent c) { Show("label", Txt(c)); }
		public static void Label(Rect r, Texture t) { }
		public static void Box(Rect r, string text) { Show("box", text); }
		public static void Box(Rect r, string text, GUIStyle s) { Show("box", text); }
		public static void Box(Rect r, GUIContent c) { Show("box", Txt(c)); }
		public static bool Button(Rect r, string text) { Show("button", text); return Clicked(text); }
		public static bool Button(Rect r, string text, GUIStyle s) { Show("button", text); return Clicked(text); }
		public static bool Button(Rect r, GUIContent c) { Show("button", Txt(c)); return Clicked(Txt(c)); }
		/// <summary>
		/// A texture-only button records nothing and never reports a click in this stub. In Unity
		/// it can be clicked like a text button.
		/// </summary>
		public static bool Button(Rect r, Texture t) { return false; }
		public static bool RepeatButton(Rect r, string text) { return Button(r, text); }
		public static string TextField(Rect r, string text) { return TypedOr(text); }
		/// <summary>
		/// The max length is ignored here. Unity's field stops the player typing past it.
		/// </summary>
		public static string TextField(Rect r, string text, int max) { return TypedOr(text); }
		public static string TextArea(Rect r, string text) { return TypedOr(text); }
		public static bool Toggle(Rect r, bool v, string text) { Show("toggle", text); return Clicked(text) ? !v : v; }
		/// <summary>
		/// Sliders hand back the value unchanged, since nothing can drag them here. In Unity the
		/// player drags them to new values.
		/// </summary>
		public static float HorizontalSlider(Rect r, float v, float min, float max) { return v; }
		public static float VerticalSlider(Rect r, float v, float min, float max) { return v; }
		public static void DrawTexture(Rect r, Texture t) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m) { }
		public static void DrawTexture(Rect r, Texture t, ScaleMode m, bool alpha) { }
		public static void BeginGroup(Rect r) { }
		public static void EndGroup() { }
		public static Rect Window(int id, Rect r, WindowFunction f, string title) { Show("window", title); f(id); return r; }
		public static void DragWindow() { }
		public static void DragWindow(Rect r) { }
		public delegate void WindowFunction(int id);
		internal static string TypedOr(string text)
		{
			Show("field", text);
			string v;
			if (typed.TryGetValue("field", out v)) { typed.Remove("field"); changed = true; return v; }
			return text;
		}
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public static class GUILayout
	{
		public static GUILayoutOption Width(float w) { return new GUILayoutOption { value = w, kind = 0 }; }
		public static GUILayoutOption Height(float h) { return new GUILayoutOption { value = h, kind = 1 }; }
		public static GUILayoutOption MinWidth(float w) { return Width(w); }
		public static GUILayoutOption MaxWidth(float w) { return Width(w); }
		public static GUILayoutOption MinHeight(float h) { return Height(h); }
		public static GUILayoutOption MaxHeight(float h) { return Height(h); }
		public static GUILayoutOption ExpandWidth(bool e) { return new GUILayoutOption { kind = 2 }; }
		public static GUILayoutOption ExpandHeight(bool e) { return new GUILayoutOption { kind = 3 }; }
		public static void Label(string text, params GUILayoutOption[] o) { GUI.Show("label", text); }
		public static void Label(string text, GUIStyle s, params GUILayoutOption[] o) { GUI.Show("label", text); }
		public static void Label(GUIContent c, params GUILayoutOption[] o) { GUI.Show("label", c.text); }
		public static void Label(Texture t, params GUILayoutOption[] o) { }
		public static void Box(string text, params GUILayoutOption[] o) { GUI.Show("box", text); }
		public static void Box(string text, GUIStyle s, params GUILayoutOption[] o) { GUI.Show("box", text); }
		public static bool Button(string text, params GUILayoutOption[] o) { GUI.Show("button", text); return GUI.Clicked(text); }
		public static bool Button(string text, GUIStyle s, params GUILayoutOption[] o) { GUI.Show("button", text); return GUI.Clicked(text); }
		public static bool Button(GUIContent c, params GUILayoutOption[] o) { GUI.Show("button", c.text); return GUI.Clicked(c.text); }
		public static bool Button(Texture t, params GUILayoutOption[] o) { return false; }
		public static bool RepeatButton(string text, params GUILayoutOption[] o) { return Button(text, o); }
		public static string TextField(string text, params GUILayoutOption[] o) { return GUI.TypedOr(text); }
		public static string TextField(string text, int max, params GUILayoutOption[] o) { return GUI.TypedOr(text); }
		public static string TextArea(string text, params GUILayoutOption[] o) { return GUI.TypedOr(text); }
		public static string TextArea(string text, int maxLength, params GUILayoutOption[] o) { return GUI.TypedOr(text); }
		public static bool Toggle(bool v, string text, params GUILayoutOption[] o) { GUI.Show("toggle", text); return GUI.Clicked(text) ? !v : v; }
		public static float HorizontalSlider(float v, float min, float max, params GUILayoutOption[] o) { return v; }
		public static float VerticalSlider(float v, float min, float max, params GUILayoutOption[] o) { return v; }
		public static void Space(float px) { }
		public static void FlexibleSpace() { }
		public static void BeginHorizontal(params GUILayoutOption[] o) { }
		public static void BeginHorizontal(GUIStyle s, params GUILayoutOption[] o) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] o) { }
		public static void BeginVertical(GUIStyle s, params GUILayoutOption[] o) { }
		public static void EndVertical() { }
		public static void BeginArea(Rect r) { }
		public static void BeginArea(Rect r, string text) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 pos, params GUILayoutOption[] o) { return pos; }
		public static Vector2 BeginScrollView(Vector2 pos, GUIStyle s, params GUILayoutOption[] o) { return pos; }
		public static void EndScrollView() { }
		public static Rect Window(int id, Rect r, GUI.WindowFunction f, string title, params GUILayoutOption[] o) { return GUI.Window(id, r, f, title); }
	}

	public static class GUIUtility
	{
		public static int hotControl, keyboardControl;
		/// <summary>
		/// Both conversions return the point unchanged. Unity applies GUI.matrix and the offsets of
		/// any groups that are open.
		/// </summary>
		public static Vector2 GUIToScreenPoint(Vector2 p) { return p; }
		public static Vector2 ScreenToGUIPoint(Vector2 p) { return p; }
	}

	public enum iPhoneKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }
	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard open;
		public string text = "";
		public bool done;
		public bool wasCanceled;
		public bool active = true;
		public static bool hideInput;
		public static bool visible { get { return open != null && open.active && !open.done; } }
		public static Rect area { get { return visible ? new Rect(0, 0, Screen.width, Screen.height * 0.4f) : new Rect(); } }
		public static TouchScreenKeyboard Open(string text) { return Open(text, TouchScreenKeyboardType.Default); }
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type) { return Open(text, type, true, false, false, false, ""); }
		/// <summary>
		/// The type, autocorrection, multiline, secure, alert and placeholder arguments are
		/// ignored, and the opening is logged. Unity passes them to the system keyboard and logs
		/// nothing.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard { text = text ?? "" };
			open = k;
			Debug.Log("[keyboard] open: \"" + k.text + "\"");
			return k;
		}
		// For the host: the player typed this and pressed Done.
		internal static bool Type(string text)
		{
			if (open == null || open.done) return false;
			open.text = text;
			open.done = true;
			open.active = false;
			return true;
		}
	}

	public class iPhoneKeyboard : TouchScreenKeyboard
	{
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type) { return Open(text, type, true, false, false, false, ""); }
		public static new iPhoneKeyboard Open(string text) { return Open(text, iPhoneKeyboardType.Default); }
		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType type, bool autocorrection, bool multiline, bool secure, bool alert, string placeholder)
		{
			iPhoneKeyboard k = new iPhoneKeyboard { text = text ?? "" };
			open = k;
			Debug.Log("[keyboard] open: \"" + k.text + "\"");
			return k;
		}
	}
}
