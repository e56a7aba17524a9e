// Stand-in for Unity 4's UnityEngine: Application, Time, Input, Screen, Resources, PlayerPrefs, Debug, LayerMask, enums and attributes, written for this project.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { OSXEditor = 0, WindowsEditor = 7, Android = 11 }
	public enum SystemLanguage
	{
		Chinese = 6, English = 10, Japanese = 22, Korean
	}
	public enum KeyCode
	{
		Escape = 27
	}
	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Application
	{
		internal static string s_loadedLevelName = "";
		internal static int s_loadedLevel = -1;
		/// <summary>
		/// Settable, Android by default; Unity's Application.platform is read-only and reports the
		/// platform actually running.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		/// <summary>
		/// Settable, and a folder under the working directory; Unity's is read-only and
		/// platform-specific.
		/// </summary>
		public static string persistentDataPath { get; set; } = Path.Combine(Directory.GetCurrentDirectory(), "save");
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName => s_loadedLevelName;
		public static void LoadLevel(string name) => Engine.LoadLevel(name);
		/// <summary>
		/// Only logs the URL and records it in Engine.OpenedUrls, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); Engine.OpenedUrls.Add(url); }
		/// <summary>
		/// Only logs and sets Engine.QuitRequested, unlike Unity, where the player quits.
		/// </summary>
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
		public static int frameCount { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		/// <summary>
		/// realtimeSinceStartup advances by the frame's dt, not by wall-clock time as in Unity.
		/// </summary>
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
		public static bool GetMouseButtonDown(int button) => button == 0 && s_mouseDown;
		/// <summary>
		/// True only on the click frame, unlike Unity, where it stays true while the button is
		/// held.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && s_mouseDown;
		public static Vector3 mousePosition => s_mousePos;
		public static float GetAxis(string axisName) => 0f;
	}

	public static class Screen
	{
		public static int width { get; set; } = 960;
		public static int height { get; set; } = 640;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			if (Engine.s_resources.TryGetValue(path, out var o) && !Object.IsNull(o)) return o;
			return Engine.ResourceFallback?.Invoke(path);
		}
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public class AsyncOperation : YieldInstruction
	{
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
		/// <summary>
		/// Each set rewrites the whole file at once, unlike Unity, which writes on Save or on quit.
		/// </summary>
		public static void SetInt(string key, int value) { Prefs[key] = value; Write(); }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Write(); }
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
	}

	public static class Debug
	{
		static void Write(string prefix, object message)
		{
			string s = (message is Object o && Object.IsNull(o) ? "null" : message?.ToString() ?? "Null").Replace("\r", "").Replace("\n", " | ");
			Console.Error.WriteLine(prefix + " " + s);
		}
		public static void Log(object message) => Write("[log]", message);
		public static void LogWarning(object message) => Write("[warn]", message);
		public static void LogError(object message) { Write("[error]", message); Engine.Errors.Add(message?.ToString()); }
	}

	public struct LayerMask
	{
		static readonly List<string> s_names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
		/// <summary>
		/// An unknown name is added as a new layer (up to 32 in all) and its index returned, unlike
		/// Unity, which returns -1 for a layer that is not defined.
		/// </summary>
		public static int NameToLayer(string layerName)
		{
			if (string.IsNullOrEmpty(layerName)) return -1;
			int i = s_names.IndexOf(layerName);
			if (i >= 0) return i;
			if (s_names.Count >= 32) return -1;
			s_names.Add(layerName);
			return s_names.Count - 1;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
	}
}
