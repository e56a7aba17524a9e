// Stand-in for Unity 4's UnityEngine: Application, Time, Input, Screen, Resources, PlayerPrefs, Debug, LayerMask, enums and attributes, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }
	public enum SystemLanguage
	{
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish,
		French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian,
		Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese,
		ChineseSimplified, ChineseTraditional, Unknown
	}
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Delete = 127,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = 3 }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel = -1;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static string dataPath { get; set; } = Directory.GetCurrentDirectory();
		public static string temporaryCachePath => Path.GetTempPath();
		public static string version { get; set; } = "1.0";
		public static string bundleIdentifier { get; set; } = "com.example.game";
		public static int targetFrameRate { get; set; } = -1;
		public static bool runInBackground { get; set; }
		public static bool isEditor => platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer;
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string loadedLevelName => s_loadedLevelName;
		public static int loadedLevel => s_loadedLevel;
		public static int levelCount => Engine.s_sceneOrder.Count;
		public static bool isLoadingLevel => Engine.s_pendingLevel != null;
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		public static void LoadLevel(int index)
		{
			if (index >= 0 && index < Engine.s_sceneOrder.Count) Engine.LoadLevel(Engine.s_sceneOrder[index]);
			else Debug.LogError("Level " + index + " couldn't be loaded.");
		}
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); Engine.OpenedUrls.Add(url); }
		public static void Quit() { Debug.Log("Application.Quit"); Engine.QuitRequested = true; }
	}

	public static class Time
	{
		internal static float s_levelLoadTime;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad => time - s_levelLoadTime;
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float fixedTime => time;
		public static float maximumDeltaTime { get; set; } = 0.3333333f;
		public static float smoothDeltaTime => deltaTime;
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt; unscaledTime += dt; realtimeSinceStartup += dt;
			deltaTime = dt * timeScale; time += deltaTime;
		}
		internal static void Reset()
		{
			deltaTime = unscaledDeltaTime = time = unscaledTime = realtimeSinceStartup = s_levelLoadTime = 0f;
			frameCount = 0; timeScale = 1f; fixedDeltaTime = 0.02f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId; public Vector2 position, deltaPosition; public TouchPhase phase; public int tapCount;
	}

	public static class Input
	{
		internal static HashSet<KeyCode> s_pendingKeys = new HashSet<KeyCode>(), s_keys = new HashSet<KeyCode>();
		internal static bool s_pendingMouse, s_mouseDown, s_mouseUp, s_mouseUpNext;
		internal static Vector3 s_pendingMousePos, s_mousePos;
		internal static void BeginFrame()
		{
			s_keys = s_pendingKeys; s_pendingKeys = new HashSet<KeyCode>();
			s_mouseUp = s_mouseUpNext; s_mouseUpNext = false;
			s_mouseDown = s_pendingMouse; s_pendingMouse = false;
			if (s_mouseDown) { s_mousePos = s_pendingMousePos; s_mouseUpNext = true; }
		}
		internal static void EndFrame() { s_keys.Clear(); s_mouseDown = false; s_mouseUp = false; }
		internal static void Reset()
		{
			s_pendingKeys.Clear(); s_keys.Clear(); s_pendingMouse = s_mouseDown = s_mouseUp = s_mouseUpNext = false; s_mousePos = Vector3.zero;
		}
		public static bool GetKeyDown(KeyCode key) => s_keys.Contains(key);
		public static bool GetKey(KeyCode key) => s_keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => false;
		public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKeyDown(k);
		public static bool GetKey(string name) => Enum.TryParse(name, true, out KeyCode k) && GetKey(k);
		public static bool GetButtonDown(string name) => false;
		public static bool GetButton(string name) => false;
		public static bool GetMouseButtonDown(int button) => button == 0 && s_mouseDown;
		public static bool GetMouseButton(int button) => button == 0 && s_mouseDown;
		public static bool GetMouseButtonUp(int button) => button == 0 && s_mouseUp;
		public static Vector3 mousePosition => s_mousePos;
		public static float GetAxis(string axisName) => 0f;
		public static float GetAxisRaw(string axisName) => 0f;
		public static bool anyKeyDown => s_keys.Count > 0 || s_mouseDown;
		public static bool anyKey => anyKeyDown;
		public static int touchCount => 0;
		public static Touch[] touches => new Touch[0];
		public static Touch GetTouch(int index) => throw new ArgumentOutOfRangeException(nameof(index));
		public static bool multiTouchEnabled { get; set; } = true;
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static float dpi => 160f;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.s_resources.TryGetValue(path, out var o) && !Object.IsNull(o)) return o;
			return Engine.ResourceFallback?.Invoke(path);
		}
		public static Object Load(string path, Type systemTypeInstance)
		{
			var o = Load(path);
			return o != null && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		}
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindAll(typeof(T), true).ConvertAll(o => (T)o).ToArray();
		public static Object[] FindObjectsOfTypeAll(Type type) => Engine.FindAll(type, true).ToArray();
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone => true;
		public float progress => 1f;
	}

	public static class PlayerPrefs
	{
		internal static Dictionary<string, object> s_prefs;
		static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (s_prefs != null) return s_prefs;
				s_prefs = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (var line in File.ReadAllLines(FilePath))
					{
						var p = line.Split('\t');
						if (p.Length < 3) continue;
						string key = Unescape(p[1]), val = Unescape(p[2]);
						if (p[0] == "i" && int.TryParse(val, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) s_prefs[key] = i;
						else if (p[0] == "f" && float.TryParse(val, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) s_prefs[key] = f;
						else if (p[0] == "s") s_prefs[key] = val;
					}
				return s_prefs;
			}
		}
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] != '\\' || i + 1 >= s.Length) { sb.Append(s[i]); continue; }
				char c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
		static void Write()
		{
			var sb = new StringBuilder();
			foreach (var kv in Prefs)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string val = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(val)).Append('\n');
			}
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, sb.ToString());
		}
		public static void SetInt(string key, int value) { Prefs[key] = value; Write(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; Write(); }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Write(); }
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Prefs.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static void DeleteKey(string key) { if (Prefs.Remove(key)) Write(); }
		public static void DeleteAll() { Prefs.Clear(); Write(); }
		public static void Save() { }
	}

	public static class Debug
	{
		public static bool isDebugBuild => true;
		static void Write(string prefix, object message)
		{
			string s = (message is Object o && Object.IsNull(o) ? "null" : message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | ");
			Console.Error.WriteLine(prefix + " " + s);
		}
		public static void Log(object message) => Write("[log]", message);
		public static void Log(object message, Object context) => Log(message);
		public static void LogWarning(object message) => Write("[warn]", message);
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogError(object message) { Write("[error]", message); Engine.Errors.Add(message?.ToString()); }
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogException(Exception exception) => LogError(exception?.GetType().Name + ": " + exception?.Message);
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void DrawLine(Vector3 start, Vector3 end, Color color = default, float duration = 0f, bool depthTest = true) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
		public static void Break() { }
	}

	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		int m_Mask;
		public int value { get => m_Mask; set => m_Mask = value; }
		public static implicit operator int(LayerMask m) => m.m_Mask;
		public static implicit operator LayerMask(int i) => new LayerMask { m_Mask = i };
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_names.Count >= 32) return -1;
			s_names.Add(layerName);
			return s_names.Count - 1;
		}
		public static string LayerToName(int layer) => layer >= 0 && layer < s_names.Count ? s_names[layer] : "";
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (var n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type a, Type b) { m_Type0 = a; m_Type1 = b; }
		public RequireComponent(Type a, Type b, Type c) { m_Type0 = a; m_Type1 = b; m_Type2 = c; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } public AddComponentMenu(string menuName, int order) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string name) { } }
	public abstract class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : PropertyAttribute { public readonly float min, max; public RangeAttribute(float min, float max) { this.min = min; this.max = max; } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : PropertyAttribute { public readonly string tooltip; public TooltipAttribute(string tooltip) { this.tooltip = tooltip; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : PropertyAttribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : PropertyAttribute { public MultilineAttribute() { } public MultilineAttribute(int lines) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
}
