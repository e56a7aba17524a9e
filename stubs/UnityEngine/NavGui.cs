// Stand-in for Unity 4's UnityEngine: NavMesh/NavMeshAgent, immediate-mode GUI, lightmaps, render settings and frustum tests, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
	public enum NavMeshPathStatus { PathComplete, PathPartial, PathInvalid }

	public struct NavMeshHit
	{
		public Vector3 position, normal;
		public float distance;
		public int mask;
		public bool hit;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
		public void ClearCorners() { corners = new Vector3[0]; status = NavMeshPathStatus.PathInvalid; }
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true, mask = 1 };
			return true;
		}
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
		public static bool Raycast(Vector3 sourcePosition, Vector3 targetPosition, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = targetPosition, distance = Vector3.Distance(sourcePosition, targetPosition) };
			return false;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, angularSpeed = 120f, acceleration = 8f, stoppingDistance, radius = 0.5f, height = 2f, baseOffset;
		public bool updatePosition = true, updateRotation = true, autoBraking = true, autoRepath = true;
		public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
		public int avoidancePriority = 50, walkableMask = -1;
		Vector3 m_destination;
		bool m_hasPath, m_stopped;
		public Vector3 velocity { get; set; }
		public Vector3 nextPosition => transform.position;
		public Vector3 steeringTarget => m_hasPath ? m_destination : transform.position;

		public Vector3 destination { get => m_destination; set => SetDestination(value); }
		public bool SetDestination(Vector3 target)
		{
			if (!CanMove) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			m_destination = target; m_hasPath = true; m_stopped = false;
			return true;
		}
		bool CanMove => m_enabled && !m_destroyed && m_go.activeInHierarchy;
		public bool hasPath => m_hasPath;
		public bool pathPending => false;
		public bool isOnNavMesh => CanMove;
		public bool isStopped => m_stopped;
		public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;
		public float remainingDistance => m_hasPath ? Vector3.Distance(transform.position, m_destination) : 0f;
		public NavMeshPath path
		{
			get => new NavMeshPath { corners = m_hasPath ? new[] { transform.position, m_destination } : new Vector3[0], status = NavMeshPathStatus.PathComplete };
			set { if (value != null && value.corners.Length > 0) SetDestination(value.corners[value.corners.Length - 1]); }
		}
		public bool SetPath(NavMeshPath p) { path = p; return m_hasPath; }
		public void Stop() => Stop(false);
		public void Stop(bool stopUpdates) { m_stopped = true; velocity = Vector3.zero; }
		public void Resume() { m_stopped = false; }
		public void ResetPath() { m_hasPath = false; velocity = Vector3.zero; }
		public bool Warp(Vector3 newPosition) { transform.position = newPosition; m_hasPath = false; velocity = Vector3.zero; return true; }
		public void Move(Vector3 offset) { transform.position += offset; }
		public bool CalculatePath(Vector3 target, NavMeshPath p) => NavMesh.CalculatePath(transform.position, target, -1, p);

		internal static void MoveAll()
		{
			foreach (var o in Engine.FindAll(typeof(NavMeshAgent), false)) ((NavMeshAgent)o).Tick();
		}
		void Tick()
		{
			if (!m_enabled || !m_hasPath || m_stopped) { velocity = Vector3.zero; return; }
			Vector3 pos = transform.position, to = m_destination - pos;
			float dist = to.magnitude;
			if (dist <= Math.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
			float step = Math.Min(speed * Time.deltaTime, dist - Math.Min(stoppingDistance, dist));
			if (Time.deltaTime <= 0f) return;
			Vector3 move = to / dist * step;
			velocity = to / dist * speed;
			if (updatePosition) transform.position = pos + move;
			Vector3 flat = new Vector3(to.x, 0f, to.z);
			if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
		}
	}

	public class NavMeshObstacle : Behaviour { public float radius = 0.5f, height = 2f; public bool carving; }

	// ---------- immediate-mode GUI ----------
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { public Material material; }
	public class GUIStyleState { public Color textColor = Color.black; public Texture2D background; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Font font;
		public bool wordWrap, richText = true;
		public string name = "";
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { if (other != null) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; font = other.font; wordWrap = other.wordWrap; name = other.name; } }
		public static GUIStyle none => new GUIStyle();
		public Vector2 CalcSize(GUIContent content) => new Vector2((content?.text?.Length ?? 0) * 8f, 20f);
	}
	public class GUIContent
	{
		public string text = "", tooltip = "";
		public Texture image;
		public GUIContent() { }
		public GUIContent(string text) { this.text = text; }
		public GUIContent(string text, string tooltip) { this.text = text; this.tooltip = tooltip; }
		public GUIContent(Texture image) { this.image = image; }
		public static GUIContent none => new GUIContent("");
	}
	public sealed class GUISettings { public Color cursorColor = Color.white, selectionColor = Color.cyan; public bool doubleClickSelectsWord = true; }
	public sealed class GUISkin : ScriptableObject
	{
		public Font font;
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle(), textField = new GUIStyle(), toggle = new GUIStyle(), window = new GUIStyle();
		public GUISettings settings { get; } = new GUISettings();
	}
	public sealed class GUILayoutOption { }

	public static class GUIUtility
	{
		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }
		public static Vector2 ScreenToGUIPoint(Vector2 p) => p;
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }
		public static bool changed { get; set; }
		public static GUISkin skin { get; set; } = new GUISkin();
		internal static void Label(string text) => Engine.GuiLines.Add("label: " + text);
		internal static bool Button(string text)
		{
			Engine.GuiLines.Add("button: " + text);
			return enabled && Engine.s_guiPressed.Remove(text);
		}
		public static void Label(Rect position, string text) => Label(text);
		public static void Label(Rect position, string text, GUIStyle style) => Label(text);
		public static void Label(Rect position, GUIContent content) => Label(content?.text);
		public static void Label(Rect position, GUIContent content, GUIStyle style) => Label(content?.text);
		public static bool Button(Rect position, string text) => Button(text);
		public static bool Button(Rect position, string text, GUIStyle style) => Button(text);
		public static bool Button(Rect position, GUIContent content) => Button(content?.text);
		public static void Box(Rect position, string text) => Label(text);
		public static void Box(Rect position, string text, GUIStyle style) => Label(text);
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Toggle(Rect position, bool value, string text) => Button(text) ? !value : value;
		public static string TextField(Rect position, string text) => text;
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginArea(Rect screenRect) { }
		public static void BeginArea(Rect screenRect, string text) { }
		public static void EndArea() { }
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static void Space(float pixels) { }
		public static void FlexibleSpace() { }
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(default(Rect), text);
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Label(default(Rect), text);
		public static void Label(GUIContent content, params GUILayoutOption[] options) => GUI.Label(default(Rect), content);
		public static void Box(string text, params GUILayoutOption[] options) => GUI.Label(default(Rect), text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(default(Rect), text);
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) => GUI.Button(default(Rect), text);
		public static bool Button(GUIContent content, params GUILayoutOption[] options) => GUI.Button(default(Rect), content);
		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) => GUI.Toggle(default(Rect), value, text);
		public static string TextField(string text, params GUILayoutOption[] options) => text;
		public static GUILayoutOption Width(float w) => new GUILayoutOption();
		public static GUILayoutOption Height(float h) => new GUILayoutOption();
		public static GUILayoutOption MinWidth(float w) => new GUILayoutOption();
		public static GUILayoutOption MinHeight(float h) => new GUILayoutOption();
		public static GUILayoutOption MaxWidth(float w) => new GUILayoutOption();
		public static GUILayoutOption MaxHeight(float h) => new GUILayoutOption();
		public static GUILayoutOption ExpandWidth(bool e) => new GUILayoutOption();
		public static GUILayoutOption ExpandHeight(bool e) => new GUILayoutOption();
	}

	// ---------- lightmaps, render settings, frustum ----------
	public sealed class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public enum LightmapsMode { Single, Dual, Directional }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
		public static LightmapsMode lightmapsMode { get; set; }
	}
	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
		public static bool fog { get; set; }
		public static Color fogColor { get; set; } = Color.gray;
		public static float fogDensity { get; set; } = 0.01f;
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
		public static FogMode fogMode { get; set; } = FogMode.ExponentialSquared;
		public static Material skybox { get; set; }
	}
	public static class GeometryUtility
	{
		public static Plane[] CalculateFrustumPlanes(Camera camera) => new Plane[6];
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => true;
	}
	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}
	public static class SystemInfo
	{
		public static string deviceUniqueIdentifier => "stand-in-device";
		public static string deviceModel => "stand-in";
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static int systemMemorySize => 2048;
	}
}
