// Unity engine stand-in: Time, Input (a device whose state the host sets), Screen, Application,
// PlayerPrefs (in memory for the process), RenderSettings, Debug, and immediate-mode GUI (draws
// nothing; a button is true for a click the host made on it in this frame).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine {
	public static class Time {
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static int frameCount { get; private set; }
		internal static void Advance(float step) {
			frameCount++;
			unscaledDeltaTime = step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}
		/// <summary>Inside FixedUpdate, deltaTime is the fixed step, as in Unity.</summary>
		internal static void InFixedStep(bool on) { deltaTime = on ? fixedDeltaTime : unscaledDeltaTime * timeScale; }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = 0; frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f; }
	}

	public static class Input {
		static readonly HashSet<string> held = new HashSet<string>();
		static readonly Dictionary<string, int> downFrame = new Dictionary<string, int>(), upFrame = new Dictionary<string, int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static void Reset() { held.Clear(); downFrame.Clear(); upFrame.Clear(); axes.Clear(); }
		static void Set(string id, bool down) {
			if (down == held.Contains(id)) return;
			if (down) { held.Add(id); downFrame[id] = Time.frameCount + 1; }
			else { held.Remove(id); upFrame[id] = Time.frameCount + 1; }
		}
		static bool Down(string id) { return downFrame.TryGetValue(id, out int f) && f == Time.frameCount; }
		static bool Up(string id) { return upFrame.TryGetValue(id, out int f) && f == Time.frameCount; }
		internal static void SetButton(string name, bool down) { Set("b:" + name, down); }
		internal static void SetKey(KeyCode key, bool down) { Set("k:" + key, down); }
		internal static void SetAxis(string name, float value) { axes[name] = value; }

		public static bool GetButton(string name) { return held.Contains("b:" + name); }
		public static bool GetButtonDown(string name) { return Down("b:" + name); }
		public static bool GetButtonUp(string name) { return Up("b:" + name); }
		public static bool GetKey(KeyCode key) { return held.Contains("k:" + key); }
		public static bool GetKeyDown(KeyCode key) { return Down("k:" + key); }
		public static bool GetKeyUp(KeyCode key) { return Up("k:" + key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }
		static KeyCode KeyFromName(string name) {
			if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
			return (KeyCode)Enum.Parse(typeof(KeyCode), name.Replace(" ", ""), true);
		}
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
		/// <summary>
		/// GetAxis returns the host's value with no smoothing, and GetAxisRaw turns any stored
		/// value into -1, 0 or 1 by its sign; Unity smooths GetAxis and leaves raw joystick axes
		/// analog.
		/// </summary>
		public static float GetAxisRaw(string name) { float v = GetAxis(name); return v > 0 ? 1 : v < 0 ? -1 : 0; }
	}

	public enum KeyCode {
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton7 = 337
	}

	public static class Screen {
		/// <summary>
		/// The screen size is a fixed 1280 by 800 that code may overwrite, not the real window size
		/// that Unity reports.
		/// </summary>
		public static int width = 1280;
		public static int height = 800;
		public static bool showCursor = true;
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; } = "";
		public static void LoadLevel(int index) { Host.RequestLevel(index); }
		public static void LoadLevel(string name) { Host.RequestLevel(name); }
		/// <summary>
		/// Quit only sets a host flag and logs a line, so play goes on, where a Unity player would
		/// close.
		/// </summary>
		public static void Quit() { Host.QuitRequested = true; Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Host.OpenedURL = url; }
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetFloat(string key, float value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue) { return prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { prefs.Clear(); }
		public static void Save() { }
	}

	public static class RenderSettings {
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public static class Debug {
		public static void Log(object message) {
			string line = message is IFormattable f ? f.ToString(null, CultureInfo.InvariantCulture) : message?.ToString() ?? "Null";
			Host.Log.Add(line);
			Console.WriteLine(line);
		}
		/// <summary>
		/// The context object is dropped and LogError goes to the same plain log as Log, whereas
		/// Unity keeps the context link and marks errors as errors.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogError(object message) { Log(message); }
	}

	public class GUIContent {
		public string text = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(Texture image) { this.image = image; }
		public GUIContent(string text, Texture image) { this.text = text; this.image = image; }
	}

	public static class GUI {
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		public static int depth;
		public static Color color = Color.white, backgroundColor = Color.white, contentColor = Color.white;
		public static bool enabled = true;
		static readonly HashSet<string> clicks = new HashSet<string>(), clicksNow = new HashSet<string>();
		static float? slide, slideNow;
		static string nextControlName;
		/// <summary>What was drawn this frame: each label, button and texture, in order.</summary>
		public static List<string> Drawn = new List<string>();
		/// <summary>Where each texture was drawn this frame, in screen pixels (GUI.matrix applied), by its Drawn entry.</summary>
		public static Dictionary<string, Rect> DrawnAt = new Dictionary<string, Rect>();
		internal static void Reset() { clicks.Clear(); clicksNow.Clear(); slide = slideNow = null; matrix = Matrix4x4.identity; skin = null; depth = 0; color = Color.white; enabled = true; Drawn.Clear(); DrawnAt.Clear(); }
		internal static void Click(string label) { clicks.Add(label); }
		internal static void Slide(float value) { slide = value; }
		internal static void NextFrame() {
			clicksNow.Clear(); clicksNow.UnionWith(clicks); clicks.Clear();
			slideNow = slide; slide = null;
		}
		internal static void BeginFrame() { Drawn.Clear(); DrawnAt.Clear(); }
		internal static void EndScript() { matrix = Matrix4x4.identity; }

		static bool Pressed(string label) { Drawn.Add("button:" + label); return enabled && clicksNow.Contains(label); }
		public static void Label(Rect position, string text) { Drawn.Add("label:" + text); }
		public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add("label:" + text); }
		public static void Label(Rect position, Texture image) { Drawn.Add("texture:" + image?.name); }
		public static void Label(Rect position, GUIContent content) { Drawn.Add("label:" + content.text); }
		public static void Box(Rect position, string text) { Drawn.Add("box:" + text); }
		public static bool Button(Rect position, string text) { return Pressed(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Pressed(text); }
		public static bool Button(Rect position, Texture image) { return Pressed(image?.name ?? ""); }
		public static bool Button(Rect position, GUIContent content) { return Pressed(content.text); }
		public static void DrawTexture(Rect position, Texture image) { Drawing(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Drawing(position, image); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { Drawing(position, image); }
		static void Drawing(Rect r, Texture image) {
			Drawn.Add("texture:" + image?.name);
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(r.x, r.y, 0)), b = matrix.MultiplyPoint3x4(new Vector3(r.x + r.width, r.y + r.height, 0));
			DrawnAt["texture:" + image?.name] = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) {
			Drawn.Add("slider");
			return slideNow.HasValue && enabled ? Mathf.Clamp(slideNow.Value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue)) : value;
		}
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb) { return HorizontalSlider(position, value, leftValue, rightValue); }
		public static float HorizontalScrollbar(Rect position, float value, float size, float leftValue, float rightValue) {
			Drawn.Add("scrollbar");
			return slideNow.HasValue && enabled ? Mathf.Clamp(slideNow.Value, Mathf.Min(leftValue, rightValue), Mathf.Max(leftValue, rightValue)) : value;
		}
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) {
			for (int i = 0; i < texts.Length; i++) if (Pressed(texts[i])) selected = i;
			return selected;
		}
		/// <summary>
		/// BeginGroup and EndGroup do nothing, so controls inside a group are not offset by its
		/// position as in Unity, and DrawnAt holds their rects as given.
		/// </summary>
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static void SetNextControlName(string name) { nextControlName = name; }
	}

	public sealed class GUILayoutOption { }
	public static class GUILayout {
		/// <summary>
		/// GUILayout does no layout: horizontal groups are ignored and each Label or Button goes to
		/// GUI with an empty rect, where Unity would compute one.
		/// </summary>
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void Label(string text, params GUILayoutOption[] options) { GUI.Label(new Rect(), text); }
		public static bool Button(string text, params GUILayoutOption[] options) { return GUI.Button(new Rect(), text); }
	}
}
