// Stand-in for Unity 4's UnityEngine: NavMesh/NavMeshAgent, immediate-mode GUI, lightmaps, render settings and frustum tests, written for this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum NavMeshPathStatus { PathComplete, PathInvalid = 2 }

	public struct NavMeshHit
	{
		public Vector3 position, normal;
		public int mask;
		public bool hit;
	}

	public class NavMeshPath
	{
		public Vector3[] corners = new Vector3[0];
		public NavMeshPathStatus status = NavMeshPathStatus.PathInvalid;
	}

	public static class NavMesh
	{
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			// This always succeeds and returns the input position unchanged, ignoring maxDistance
			// and areaMask. Unity moves the point onto the nearest NavMesh point and returns false
			// when none lies within maxDistance.
			hit = new NavMeshHit { position = sourcePosition, normal = Vector3.up, hit = true, mask = 1 };
			return true;
		}
		public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
		{
			// This always builds a straight two-corner path marked complete and returns true.
			// Unity routes the path across the NavMesh and reports a partial or invalid path when
			// it cannot reach the target.
			path.corners = new[] { sourcePosition, targetPosition };
			path.status = NavMeshPathStatus.PathComplete;
			return true;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f, stoppingDistance;
		public bool updatePosition = true, updateRotation = true;
		Vector3 m_destination;
		bool m_hasPath, m_stopped;
		public Vector3 velocity { get; set; }

		public bool SetDestination(Vector3 target)
		{
			if (!CanMove) { Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh."); return false; }
			m_destination = target; m_hasPath = true; m_stopped = false;
			return true;
		}
		bool CanMove => m_enabled && !m_destroyed && m_go.activeInHierarchy;
		public void ResetPath() { m_hasPath = false; velocity = Vector3.zero; }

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

	// ---------- immediate-mode GUI ----------
	public sealed class GUISettings { public Color cursorColor = Color.white; }
	public sealed class GUISkin : ScriptableObject
	{
		public GUISettings settings { get; } = new GUISettings();
	}
	public sealed class GUILayoutOption { }

	public static class GUIUtility
	{
		public static int hotControl { get; set; }
	}

	public static class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static GUISkin skin { get; set; } = new GUISkin();
		internal static void Label(string text) => Engine.GuiLines.Add("label: " + text);
		internal static bool Button(string text)
		{
			Engine.GuiLines.Add("button: " + text);
			return enabled && Engine.s_guiPressed.Remove(text);
		}
		public static void Label(Rect position, string text) => Label(text);
		public static bool Button(Rect position, string text) => Button(text);
	}

	public static class GUILayout
	{
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		public static void Label(string text, params GUILayoutOption[] options) => GUI.Label(default(Rect), text);
		public static bool Button(string text, params GUILayoutOption[] options) => GUI.Button(default(Rect), text);
	}

	// ---------- lightmaps, render settings, frustum ----------
	public sealed class LightmapData { public Texture2D lightmapFar, lightmapNear; }
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];
	}
	public static class RenderSettings
	{
		public static Color ambientLight { get; set; } = new Color(0.2f, 0.2f, 0.2f);
	}
	public static class GeometryUtility
	{
		/// <summary>
		/// This returns six default planes without reading the camera, and TestPlanesAABB below
		/// reports every bounds as visible. Unity builds the planes from the camera's view frustum
		/// and tests each box against them.
		/// </summary>
		public static Plane[] CalculateFrustumPlanes(Camera camera) => new Plane[6];
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds) => true;
	}
}
