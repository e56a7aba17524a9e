// Stand-in for Unity 4's UnityEngine: built-in components (Camera, renderers, audio, animation, colliders, lights, particles), written for this project.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Color = 2, Depth = 3, Nothing = 4 }
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum LightType { Spot, Directional, Point, Area }
	public enum LightShadows { None, Hard, Soft }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, orthographicSize = 5f, depth, nearClipPlane = 0.3f, farClipPlane = 1000f, aspect = 1.5f;
		public bool orthographic;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public Rect rect = new Rect(0, 0, 1, 1);
		public RenderTexture targetTexture;
		public float pixelWidth => Screen.width * rect.width;
		public float pixelHeight => Screen.height * rect.height;
		public Rect pixelRect => new Rect(rect.x * Screen.width, rect.y * Screen.height, pixelWidth, pixelHeight);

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
		public static Camera current => main;
		public static Camera[] allCameras => Engine.FindAll(typeof(Camera), false).ConvertAll(o => (Camera)o).FindAll(c => c.enabled).ToArray();
		public static int allCamerasCount => allCameras.Length;

		// A pinhole (or orthographic) view along the camera's forward axis; screen origin bottom-left.
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			if (orthographic) return new Vector3(0.5f + l.x / (2f * orthographicSize * aspect), 0.5f + l.y / (2f * orthographicSize), l.z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Math.Max(Math.Abs(l.z), 1e-4f);
			return new Vector3(0.5f + l.x / (2f * h * aspect), 0.5f + l.y / (2f * h), l.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 l;
			if (orthographic) l = new Vector3((v.x - 0.5f) * 2f * orthographicSize * aspect, (v.y - 0.5f) * 2f * orthographicSize, v.z);
			else { float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z; l = new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z); }
			return transform.position + transform.rotation * l;
		}
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 v = WorldToViewportPoint(p); return new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z); }
		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(ScreenToViewportPoint(s));
		public Vector3 ScreenToViewportPoint(Vector3 s) => new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z);
		public Vector3 ViewportToScreenPoint(Vector3 v) => new Vector3(v.x * pixelWidth, v.y * pixelHeight, v.z);
		public Ray ViewportPointToRay(Vector3 v)
		{
			if (orthographic) { Vector3 o = ViewportToWorldPoint(new Vector3(v.x, v.y, 0f)); return new Ray(o, transform.forward); }
			return new Ray(transform.position, ViewportToWorldPoint(new Vector3(v.x, v.y, 1f)) - transform.position);
		}
		public Ray ScreenPointToRay(Vector3 s) => ViewportPointToRay(ScreenToViewportPoint(s));
		public void Render() { }
	}

	public class Texture : Object { public int width = 64, height = 64; public FilterMode filterMode; public TextureWrapMode wrapMode; }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }
	public enum TextureFormat { Alpha8 = 1, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		public void SetPixel(int x, int y, Color c) { }
		public Color GetPixel(int x, int y) => Color.white;
		public void Apply() { }
		public static Texture2D whiteTexture => new Texture2D(4, 4);
	}
	public class RenderTexture : Texture { public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; } }
	public class Shader : Object { public static Shader Find(string name) => new Shader { m_name = name }; }
	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Shader shader;
		public int renderQueue = 2000;
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source) { color = source.color; mainTexture = source.mainTexture; shader = source.shader; m_name = source.m_name; }
		public void SetColor(string prop, Color c) { if (prop == "_Color") color = c; }
		public Color GetColor(string prop) => color;
		public void SetFloat(string prop, float v) { }
		public void SetTexture(string prop, Texture t) { if (prop == "_MainTex") mainTexture = t; }
		public bool HasProperty(string prop) => true;
	}
	public class Mesh : Object { public Vector3[] vertices = new Vector3[0]; public Bounds bounds; }
	public class MeshFilter : Component { public Mesh mesh, sharedMesh; }

	public class Renderer : Component
	{
		public bool enabled = true;
		public bool castShadows, receiveShadows;
		public int sortingOrder, lightmapIndex = -1;
		public string sortingLayerName = "Default";
		Material m_material;
		public Material material { get => m_material ??= new Material((Shader)null); set => m_material = value; }
		public Material sharedMaterial { get => material; set => material = value; }
		public Material[] materials { get => new[] { material }; set => material = value != null && value.Length > 0 ? value[0] : null; }
		public Material[] sharedMaterials { get => materials; set => materials = value; }
		public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
		public bool isVisible => enabled && m_go.activeInHierarchy;
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform rootBone; }
	public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public void SetVertexCount(int n) { } public void SetWidth(float a, float b) { } }
	public class TrailRenderer : Renderer { public float time = 5f; }

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public LightShadows shadows;
		public int cullingMask = -1;
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f, playbackSpeed = 1f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f;
		public bool loop = true, playOnAwake = true, enableEmission = true;
		public Color startColor = Color.white;
		float m_startedAt = float.NaN;
		bool m_paused;
		public bool isPlaying => !float.IsNaN(m_startedAt) && !m_paused && (loop || Time.time - m_startedAt < duration);
		public bool isStopped => float.IsNaN(m_startedAt);
		public bool isPaused => m_paused;
		public float time => isStopped ? 0f : Time.time - m_startedAt;
		public int particleCount => isPlaying ? 1 : 0;
		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			m_startedAt = Time.time; m_paused = false;
			if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Play(false);
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			m_startedAt = float.NaN;
			if (withChildren) foreach (var ps in GetComponentsInChildren<ParticleSystem>()) if (ps != this) ps.Stop(false);
		}
		public void Pause() { m_paused = true; }
		public void Clear() { }
		public void Simulate(float t) { }
		public void Emit(int count) { if (isStopped) Play(false); }
		public bool IsAlive() => isPlaying;
		public bool IsAlive(bool withChildren) => isPlaying;
	}

	// ---------- audio ----------
	public class AudioClip : Object
	{
		public float length;
		public int samples, channels = 1, frequency = 44100;
		public static AudioClip Create(string name, float length) => new AudioClip { m_name = name, length = length, samples = (int)(length * 44100) };
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public enum AudioRolloffMode { Logarithmic, Linear, Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, panLevel = 1f, pan, dopplerLevel = 1f, spread;
		public bool loop, mute, playOnAwake = true, bypassEffects, ignoreListenerVolume, ignoreListenerPause;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		float m_startedAt = float.NaN, m_length, m_pausedAt = float.NaN;
		public List<AudioClip> oneShots = new List<AudioClip>();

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
		public float time
		{
			get => float.IsNaN(m_startedAt) ? 0f : Math.Max(0f, (float.IsNaN(m_pausedAt) ? Time.realtimeSinceStartup : m_pausedAt) - m_startedAt);
			set { if (!float.IsNaN(m_startedAt)) m_startedAt = Time.realtimeSinceStartup - value; }
		}
		public void Play() => PlayDelayed(0f);
		public void Play(ulong delay) => PlayDelayed(delay / 44100f);
		public void PlayDelayed(float delay)
		{
			if (!float.IsNaN(m_pausedAt) && !float.IsNaN(m_startedAt) && delay == 0f) { m_startedAt += Time.realtimeSinceStartup - m_pausedAt; m_pausedAt = float.NaN; return; }
			m_pausedAt = float.NaN;
			m_startedAt = Time.realtimeSinceStartup + delay;
			m_length = clip != null ? clip.length / Math.Max(Math.Abs(pitch), 0.01f) : 0f;
		}
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) oneShots.Add(c); }
		public void Stop() { m_startedAt = float.NaN; m_pausedAt = float.NaN; }
		public void Pause() { if (isPlaying) m_pausedAt = Time.realtimeSinceStartup; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume = 1f) { }
	}

	// ---------- animation ----------
	public class AnimationClip : Object
	{
		public float length = 1f, frameRate = 30f;
		public WrapMode wrapMode;
		public bool legacy = true;
		public AnimationClip() { }
		public void AddEvent(AnimationEvent e) { }
	}
	public class AnimationEvent { public string functionName; public float time; public string stringParameter; public float floatParameter; public int intParameter; }

	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f, time, weight, normalizedSpeed = 1f;
		public int layer;
		public bool enabled;
		public WrapMode wrapMode;
		public float length => clip != null ? clip.length : 0f;
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public bool playAutomatically = true, animatePhysics;
		public WrapMode wrapMode;
		List<AnimationState> m_states = new List<AnimationState>();
		AnimationState m_playing;
		float m_startedAt;

		internal override void EngineAwake() { if (clip != null && GetState(clip.name) == null) AddClip(clip, clip.name); if (playAutomatically && clip != null && m_enabled) Play(); }
		AnimationState GetState(string name) => m_states.Find(s => s.name == name);
		public AnimationState this[string name] => GetState(name);
		public IEnumerator GetEnumerator() => m_states.GetEnumerator();
		public int GetClipCount() => m_states.Count;
		public void AddClip(AnimationClip c, string newName)
		{
			var s = GetState(newName);
			if (s == null) m_states.Add(s = new AnimationState { name = newName });
			s.clip = c; s.wrapMode = c != null ? c.wrapMode : WrapMode.Default;
		}
		public void RemoveClip(string name) => m_states.RemoveAll(s => s.name == name);
		public AnimationClip GetClip(string name) => GetState(name)?.clip;
		bool IsLooping(AnimationState s)
		{
			var w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			return w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever;
		}
		public bool isPlaying => m_playing != null && IsPlaying(m_playing.name);
		public bool IsPlaying(string name)
		{
			if (m_playing == null || m_playing.name != name) return false;
			float t = (Time.time - m_startedAt) * Math.Max(Math.Abs(m_playing.speed), 0.0001f);
			return IsLooping(m_playing) || t < m_playing.length;
		}
		public bool Play() => clip != null ? Play(clip.name) : m_states.Count > 0 && Play(m_states[0].name);
		public bool Play(PlayMode mode) => Play();
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			var s = GetState(animation);
			if (s == null) { if (clip != null && clip.name == animation) { AddClip(clip, animation); s = GetState(animation); } else return false; }
			if (m_playing != null) m_playing.enabled = false;
			m_playing = s; s.enabled = true; s.time = 0f; s.weight = 1f; m_startedAt = Time.time;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void CrossFade(string animation, float fadeLength, PlayMode mode) => Play(animation);
		public AnimationState CrossFadeQueued(string animation, float fadeLength = 0.3f, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { Play(animation); return m_playing; }
		public AnimationState PlayQueued(string animation, QueueMode queue = QueueMode.CompleteOthers, PlayMode mode = PlayMode.StopSameLayer) { Play(animation); return m_playing; }
		public void Blend(string animation, float targetWeight = 1f, float fadeLength = 0.3f) { }
		public void Stop() { if (m_playing != null) m_playing.enabled = false; m_playing = null; }
		public void Stop(string name) { if (m_playing != null && m_playing.name == name) Stop(); }
		public void Sample() { }
		public void Rewind() { m_startedAt = Time.time; }
		public void Rewind(string name) { if (m_playing?.name == name) m_startedAt = Time.time; }
	}

	public struct AnimatorStateInfo
	{
		internal string m_name; internal float m_length, m_normalizedTime; internal bool m_loop;
		public float length => m_length;
		public float normalizedTime => m_normalizedTime;
		public bool loop => m_loop;
		public int nameHash => Animator.StringToHash(m_name ?? "");
		public bool IsName(string name) => m_name == name || (m_name != null && name.EndsWith("." + m_name));
		public bool IsTag(string tag) => false;
	}

	public class RuntimeAnimatorController : Object { }

	public class Animator : Behaviour
	{
		public float speed = 1f;
		public bool applyRootMotion;
		public RuntimeAnimatorController runtimeAnimatorController;
		/// <summary>Stand-in: clip lengths by state name (default 1 second).</summary>
		public Dictionary<string, float> stateLengths = new Dictionary<string, float>();
		string m_state;
		float m_startedAt;
		readonly Dictionary<string, object> m_params = new Dictionary<string, object>();

		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
		public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { m_state = stateName; m_startedAt = Time.time; }
		public void CrossFade(string stateName, float transitionDuration, int layer = -1, float normalizedTime = 0f) => Play(stateName);
		public string currentStateName => m_state;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			float len = m_state != null && stateLengths.TryGetValue(m_state, out var l) ? l : 1f;
			return new AnimatorStateInfo { m_name = m_state, m_length = len, m_normalizedTime = len > 0f ? (Time.time - m_startedAt) * speed / len : 0f };
		}
		public void SetTrigger(string name) => m_params[name] = true;
		public void ResetTrigger(string name) => m_params.Remove(name);
		public void SetBool(string name, bool value) => m_params[name] = value;
		public void SetFloat(string name, float value) => m_params[name] = value;
		public void SetInteger(string name, int value) => m_params[name] = value;
		public bool GetBool(string name) => m_params.TryGetValue(name, out var v) && v is bool b && b;
		public float GetFloat(string name) => m_params.TryGetValue(name, out var v) && v is float f ? f : 0f;
		public int GetInteger(string name) => m_params.TryGetValue(name, out var v) && v is int i ? i : 0;
	}

	// ---------- physics ----------
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public Rigidbody attachedRigidbody => GetComponentInParent<Rigidbody>();
		internal virtual Vector3 LocalCenter => Vector3.zero;
		internal virtual float LocalRadius => 0.5f;
		internal Vector3 WorldCenter => transform.TransformPoint(LocalCenter);
		internal float MaxScale { get { Vector3 s = transform.lossyScale; return Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); } }
		internal float WorldRadius => LocalRadius * MaxScale;
		public virtual Bounds bounds => new Bounds(WorldCenter, Vector3.one * (2f * WorldRadius));
		public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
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
	public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }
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
		public int direction = 1;
		public Vector3 center;
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => radius;
		public override Bounds bounds => new Bounds(WorldCenter, new Vector3(2f * radius, height, 2f * radius) * MaxScale);
	}
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public class CharacterController : Collider
	{
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public Vector3 center;
		public bool detectCollisions = true;
		public bool isGrounded { get; private set; } = true;
		public Vector3 velocity { get; private set; }
		public CollisionFlags collisionFlags { get; private set; }
		internal override Vector3 LocalCenter => center;
		internal override float LocalRadius => radius;
		public override Bounds bounds => new Bounds(WorldCenter, new Vector3(2f * radius, height, 2f * radius) * MaxScale);
		public bool SimpleMove(Vector3 speed)
		{
			speed.y = 0f;
			float dt = Time.deltaTime;
			velocity = speed;
			transform.position += speed * dt;
			isGrounded = true;
			return true;
		}
		public CollisionFlags Move(Vector3 motion)
		{
			velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero;
			transform.position += motion;
			collisionFlags = CollisionFlags.None;
			return collisionFlags;
		}
	}
	public class ControllerColliderHit
	{
		public CharacterController controller;
		public Collider collider;
		public Vector3 point, normal, moveDirection;
		public float moveLength;
		public GameObject gameObject => collider != null ? collider.gameObject : null;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public Vector3 velocity, angularVelocity;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwardsModifier = 0f, ForceMode mode = ForceMode.Force) { }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { }
		public void WakeUp() { }
	}
	public class Collider2D : Behaviour { public bool isTrigger; }
	public class Rigidbody2D : Component { public bool isKinematic; }

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform => collider != null ? collider.transform : null;
		public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);
		static List<Collider> Live(int mask) => Engine.FindAll(typeof(Collider), false).ConvertAll(o => (Collider)o).FindAll(c => c.enabled && (mask & (1 << c.gameObject.layer)) != 0);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hit = default; bool any = false;
			foreach (var c in Live(layerMask))
				if (c.Raycast(ray, out var h, distance) && (!any || h.distance < hit.distance)) { hit = h; any = true; }
			return any;
		}
		public static bool Raycast(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(ray, out _, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out hit, distance, layerMask);
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Raycast(new Ray(origin, direction), out _, distance, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (var c in Live(layerMask)) if (c.Raycast(ray, out var h, distance)) hits.Add(h);
			return hits.ToArray();
		}
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers) =>
			Live(layerMask).FindAll(c => Vector3.Distance(c.WorldCenter, position) <= radius + c.WorldRadius).ToArray();
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }
	}
}
