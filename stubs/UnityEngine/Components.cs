// Stand-in for Unity 4's UnityEngine: built-in components (Camera, renderers, audio, animation, colliders, lights, particles), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0 }
	public enum PlayMode { StopSameLayer = 0 }

	public class Camera : Behaviour
	{
		/// <summary>
		/// aspect stays 1.5 unless set, unlike Unity, which derives it from the camera's pixel
		/// size.
		/// </summary>
		public float fieldOfView = 60f, orthographicSize = 5f, farClipPlane = 1000f, aspect = 1.5f;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public float pixelWidth => Screen.width * rect.width;
		public float pixelHeight => Screen.height * rect.height;

		/// <summary>
		/// Falls back to the first enabled camera when none is tagged MainCamera, unlike Unity,
		/// which then returns null.
		/// </summary>
		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (var o in Engine.FindAll(typeof(Camera), false))
				{
					var c = (Camera)o;
					if (!c.enabled) continue;
					if (c.tag == "MainCamera") return c;
					first ??= c;
				}
				return first;
			}
		}

		// A pinhole (or orthographic) view along the camera's forward axis; screen origin bottom-left.
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 l;
			if (orthographic) l = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			else { float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z; l = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z); }
			return transform.position + transform.rotation * l;
		}
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) { Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)); return new Ray(o, transform.forward); }
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
	}

	public class Texture : Object { }
	public class Texture2D : Texture
	{
	}

	public class Renderer : Component
	{
		public bool enabled = true;
	}
	public class MeshRenderer : Renderer { }

	// ---------- audio ----------
	public class AudioClip : Object
	{
		public float length;
		public int samples;
		/// <summary>
		/// Takes a name and a length in seconds and counts 44100 samples per second, unlike Unity's
		/// Create, which takes a sample count, channels and frequency.
		/// </summary>
		public static AudioClip Create(string name, float length) => new AudioClip { m_name = name, length = length, samples = (int)(length * 44100) };
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f;
		public bool loop, playOnAwake = true;
		float m_startedAt = float.NaN, m_length, m_pausedAt = float.NaN;

		internal override void EngineAwake() { if (playOnAwake && clip != null && m_enabled) Play(); }
		public bool isPlaying
		{
			get
			{
				if (float.IsNaN(m_startedAt) || !float.IsNaN(m_pausedAt)) return false;
				float t = Time.realtimeSinceStartup - m_startedAt;
				return t >= 0f && (loop || t < m_length);
			}
		}
		public void Play() => PlayDelayed(0f);
		public void PlayDelayed(float delay)
		{
			if (!float.IsNaN(m_pausedAt) && !float.IsNaN(m_startedAt) && delay == 0f) { m_startedAt += Time.realtimeSinceStartup - m_pausedAt; m_pausedAt = float.NaN; return; }
			m_pausedAt = float.NaN;
			m_startedAt = Time.realtimeSinceStartup + delay;
			m_length = clip != null ? clip.length / Math.Max(Math.Abs(pitch), 0.01f) : 0f;
		}
		public void Stop() { m_startedAt = float.NaN; m_pausedAt = float.NaN; }
		public void Pause() { if (isPlaying) m_pausedAt = Time.realtimeSinceStartup; }
	}

	// ---------- animation ----------
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public AnimationClip() { }
	}

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float time, weight;
		public bool enabled;
		public WrapMode wrapMode;
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true;
		List<AnimationState> m_states = new List<AnimationState>();
		AnimationState m_playing;
		float m_startedAt;

		internal override void EngineAwake() { if (clip != null && GetState(clip.name) == null) AddClip(clip, clip.name); if (playAutomatically && clip != null && m_enabled) Play(); }
		AnimationState GetState(string name) => m_states.Find(s => s.name == name);
		public IEnumerator GetEnumerator() => m_states.GetEnumerator();
		public void AddClip(AnimationClip c, string newName)
		{
			var s = GetState(newName);
			if (s == null) m_states.Add(s = new AnimationState { name = newName });
			s.clip = c; s.wrapMode = c != null ? c.wrapMode : WrapMode.Default;
		}
		public bool Play() => clip != null ? Play(clip.name) : m_states.Count > 0 && Play(m_states[0].name);
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			var s = GetState(animation);
			if (s == null) { if (clip != null && clip.name == animation) { AddClip(clip, animation); s = GetState(animation); } else return false; }
			if (m_playing != null) m_playing.enabled = false;
			m_playing = s; s.enabled = true; s.time = 0f; s.weight = 1f; m_startedAt = Time.time;
			return true;
		}
		/// <summary>
		/// Switches to the clip at once and ignores fadeLength, unlike Unity, which blends over
		/// that time.
		/// </summary>
		public void CrossFade(string animation, float fadeLength) => Play(animation);
	}

	public class Animator : Behaviour
	{
		string m_state;
		float m_startedAt;

		/// <summary>
		/// Only records the state name and start time; no controller is evaluated, and layer and
		/// normalizedTime are ignored.
		/// </summary>
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_state = stateName; m_startedAt = Time.time; }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName);
	}

	// ---------- physics ----------
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual float LocalRadius => 0.5f;
		internal Vector3 WorldCenter => transform.TransformPoint(LocalCenter);
		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal float WorldRadius => LocalRadius * MaxScale;
		public virtual Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius));
		/// <summary>
		/// Every collider is hit as a sphere of WorldRadius about its center (a box as half its
		/// largest side), unlike Unity, which tests each shape exactly; Physics.Raycast and the
		/// trigger checks use these spheres too.
		/// </summary>
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			Vector3 c = WorldCenter, oc = ray.origin - c;
			float r = WorldRadius, b = Vector3.Dot(oc, ray.direction), disc = b * b - (oc.sqrMagnitude - r * r);
			if (disc < 0f) return false;
			float t = -b - Mathf.Sqrt(disc);
			if (t < 0f) t = -b + Mathf.Sqrt(disc);
			if (t < 0f || t > maxDistance) return false;
			hit = new RaycastHit { point = ray.GetPoint(t), distance = t, collider = this, normal = (ray.GetPoint(t) - c).normalized };
			return true;
		}
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => radius;
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one, center;
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => Math.Max(size.x, Math.Max(size.y, size.z)) * 0.5f;
		public override Bounds bounds => new Bounds(WorldCenter, Vector3.Scale(size, transform.lossyScale));
	}
	public class CapsuleCollider : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => radius;
		public override Bounds bounds => new Bounds(WorldCenter, new Vector3(2f * radius, height, 2f * radius) * MaxScale);
	}
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f;
		public Vector3 center;
		public bool isGrounded { get; private set; } = true;
		public Vector3 velocity { get; private set; }
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => radius;
		public override Bounds bounds => new Bounds(WorldCenter, new Vector3(2f * radius, height, 2f * radius) * MaxScale);
		/// <summary>
		/// Moves the transform horizontally with no gravity or collisions and always reports
		/// grounded, unlike Unity, which applies gravity.
		/// </summary>
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0f;
			float dt = Time.deltaTime;
			velocity = speed;
			transform.position += speed * dt;
			isGrounded = true;
			return true;
		}
	}
	public class ControllerColliderHit
	{
	}
	public class Collider2D : Behaviour { }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1;
		static List<Collider> Live(int mask) => Engine.FindAll(typeof(Collider), false).ConvertAll(o => (Collider)o).FindAll(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default; bool any = false;
			foreach (var c in Live(layerMask))
				if (c.Raycast(ray, out var h, distance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			return any;
		}
	}
}
