// Stands in for Unity's rendering, animation and physics components: they hold their values and draw nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
		}

		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary>
		/// Returns an empty array here, while Unity encodes the texture's pixels as PNG data;
		/// ReadPixels and Apply above do nothing, so there are no pixels to encode.
		/// </summary>
		public byte[] EncodeToPNG() => new byte[0];
	}

	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}

	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		Default = 7,
	}

	public class RenderTexture : Texture
	{
		public static RenderTexture active { get; set; }

		public RenderTexture()
		{
		}

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) : this(width, height, depth)
		{
		}

		/// <summary>
		/// Makes a new texture on every call, while Unity may hand back a pooled one;
		/// ReleaseTemporary does nothing.
		/// </summary>
		public static RenderTexture GetTemporary(int width, int height, int depthBuffer = 0)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static RenderTexture GetTemporary(int width, int height, int depthBuffer, RenderTextureFormat format)
		{
			return new RenderTexture(width, height, depthBuffer);
		}

		public static void ReleaseTemporary(RenderTexture temp)
		{
		}

		public bool Create() => true;

		public void Release()
		{
		}
	}

	public sealed class Sprite : Object
	{
		public Texture2D texture { get; set; } = new Texture2D();
		public Rect rect { get; set; }
	}

	public sealed class AudioClip : Object
	{
		public float length { get; set; }
	}

	public sealed class Shader : Object
	{
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_values = new Dictionary<string, object>();

		public Material()
		{
		}

		public Material(Material source)
		{
			m_values = new Dictionary<string, object>(source.m_values);
			name = source.name;
		}

		/// <summary>
		/// The shader is ignored here; Unity builds the material's properties from it.
		/// </summary>
		public Material(Shader shader)
		{
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
		}

		public void SetColor(string name, Color value) => m_values[name] = value;
		public Color GetColor(string name) => m_values.TryGetValue(name, out object v) ? (Color)v : Color.white;
		public void SetTexture(string name, Texture value) => m_values[name] = value;
		public Texture GetTexture(string name) => m_values.TryGetValue(name, out object v) ? (Texture)v : null;
		public void SetTextureOffset(string name, Vector2 value) => m_values[name + "_ST"] = value;
		public Vector2 GetTextureOffset(string name) => m_values.TryGetValue(name + "_ST", out object v) ? (Vector2)v : Vector2.zero;
		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		public void SetTextureScale(string name, Vector2 value) => m_values[name + "_Scale"] = value;
		public Vector2 GetTextureScale(string name) => m_values.TryGetValue(name + "_Scale", out object v) ? (Vector2)v : Vector2.one;
		public void SetFloat(string name, float value) => m_values[name] = value;
		public float GetFloat(string name) => m_values.TryGetValue(name, out object v) ? (float)v : 0f;
		/// <summary>
		/// Always true in this stub; Unity answers whether the material's shader has that property.
		/// </summary>
		public bool HasProperty(string name) => true;
	}

	public sealed class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];
	}

	public class Renderer : Component
	{
		Material m_material;

		public bool enabled { get; set; } = true;
		public Material sharedMaterial { get; set; }

		// As in Unity, reading material makes this renderer its own copy.
		public Material material
		{
			get
			{
				if (m_material == null)
					m_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material();
				return m_material;
			}
			set { m_material = value; }
		}

		/// <summary>
		/// Holds only one material, and the setter keeps only the first entry; Unity keeps every
		/// material slot of the renderer.
		/// </summary>
		public Material[] materials
		{
			get { return new[] { material }; }
			set { m_material = value.FirstOrDefault(); }
		}

		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class MeshRenderer : Renderer
	{
	}

	public sealed class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
	}

	public sealed class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
		public Mesh sharedMesh { get; set; }
	}

	public enum CameraClearFlags
	{
		Skybox = 1,
		Color = 2,
		SolidColor = 2,
		Depth = 3,
		Nothing = 4,
	}

	public enum RenderingPath
	{
		UsePlayerSettings = -1,
		VertexLit = 0,
		Forward = 1,
		DeferredLighting = 2,
		DeferredShading = 3,
	}

	public sealed class Camera : Behaviour
	{
		/// <summary>
		/// Gives any camera found; Unity gives the first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main => Object.FindObjectOfType<Camera>();

		public RenderTexture targetTexture { get; set; }
		public CameraClearFlags clearFlags { get; set; } = CameraClearFlags.Skybox;
		public Color backgroundColor { get; set; }
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float depth { get; set; }
		public int cullingMask { get; set; } = -1;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		public RenderingPath renderingPath { get; set; } = RenderingPath.UsePlayerSettings;

		public void Render()
		{
		}

		/// <summary>
		/// Both conversions return the point unchanged; Unity projects through the camera.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 position) => position;
		public Vector3 ScreenToWorldPoint(Vector3 position) => position;
	}

	public sealed class FlareLayer : Behaviour
	{
	}

	public sealed class GUILayer : Behaviour
	{
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay = 0,
		ScreenSpaceCamera = 1,
		WorldSpace = 2,
	}

	public sealed class Canvas : Behaviour
	{
		public RenderMode renderMode { get; set; }
		public Camera worldCamera { get; set; }
		public float planeDistance { get; set; } = 100f;
		public bool overrideSorting { get; set; }
		public int sortingOrder { get; set; }
		public int sortingLayerID { get; set; }
		public string sortingLayerName { get; set; } = "Default";
		public float scaleFactor { get; set; } = 1f;
	}

	public sealed class CanvasGroup : Component
	{
		public float alpha { get; set; } = 1f;
		public bool interactable { get; set; } = true;
		public bool blocksRaycasts { get; set; } = true;
		public bool ignoreParentGroups { get; set; }
	}

	public sealed class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int horizontal => left + right;
		public int vertical => top + bottom;
	}

	public static class RectTransformUtility
	{
		// Screen points are taken as world points: the stand-in has no projection.
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
		{
			return rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
		}

		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint, Camera cam)
		{
			return RectangleContainsScreenPoint(rect, screenPoint);
		}

		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = rect.InverseTransformPoint(screenPoint);
			return true;
		}
	}

	public enum WrapMode
	{
		Default = 0,
		Once = 1,
		Clamp = 1,
		Loop = 2,
		PingPong = 4,
		ClampForever = 8,
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}

	public struct Keyframe
	{
		public float time { get; set; }
		public float value { get; set; }
		public float inTangent { get; set; }
		public float outTangent { get; set; }

		public Keyframe(float time, float value) : this(time, value, 0f, 0f)
		{
		}

		public Keyframe(float time, float value, float inTangent, float outTangent)
		{
			this.time = time;
			this.value = value;
			this.inTangent = inTangent;
			this.outTangent = outTangent;
		}
	}

	// Hermite curve through its keys, clamped at both ends.
	public sealed class AnimationCurve
	{
		List<Keyframe> m_keys = new List<Keyframe>();

		public AnimationCurve(params Keyframe[] keys)
		{
			foreach (Keyframe k in keys)
				AddKey(k);
		}

		public Keyframe[] keys
		{
			get { return m_keys.ToArray(); }
			set { m_keys = value.OrderBy(k => k.time).ToList(); }
		}

		public int length => m_keys.Count;
		public WrapMode preWrapMode { get; set; }
		public WrapMode postWrapMode { get; set; }

		public Keyframe this[int index] => m_keys[index];

		public int AddKey(float time, float value)
		{
			return AddKey(new Keyframe(time, value));
		}

		public int AddKey(Keyframe key)
		{
			int i = m_keys.FindIndex(k => k.time >= key.time);
			if (i >= 0 && m_keys[i].time == key.time)
				return -1;
			if (i < 0)
				i = m_keys.Count;
			m_keys.Insert(i, key);
			return i;
		}

		public float Evaluate(float time)
		{
			if (m_keys.Count == 0)
				return 0f;
			if (time <= m_keys[0].time)
				return m_keys[0].value;
			if (time >= m_keys[m_keys.Count - 1].time)
				return m_keys[m_keys.Count - 1].value;
			int i = m_keys.FindIndex(k => k.time > time);
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			float dt = b.time - a.time, t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			return (2 * t3 - 3 * t2 + 1) * a.value + (t3 - 2 * t2 + t) * dt * a.outTangent + (-2 * t3 + 3 * t2) * b.value + (t3 - t2) * dt * b.inTangent;
		}
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public bool legacy { get; set; }
		public WrapMode wrapMode { get; set; }
		public float frameRate { get; set; } = 60f;

		/// <summary>
		/// Only stretches length to the curve's last key time; the curve itself is not stored, so
		/// nothing is animated.
		/// </summary>
		public void SetCurve(string relativePath, Type type, string propertyName, AnimationCurve curve)
		{
			if (curve.length > 0)
				length = Math.Max(length, curve[curve.length - 1].time);
		}
	}

	public sealed class AnimationState
	{
		public string name { get; internal set; }
		public AnimationClip clip { get; internal set; }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get; set; } = 1f;
		public float time { get; set; }
		public float normalizedTime { get; set; }
		public float weight { get; set; }
		public bool enabled { get; set; }
		public WrapMode wrapMode { get; set; }
		public float length => clip.length;
	}

	// Legacy animation: clips are named; a clip plays for its length in game time (missing art has length 0).
	public sealed class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();
		AnimationState m_playing;
		float m_endTime;

		public AnimationClip clip { get; set; }
		public WrapMode wrapMode { get; set; }
		public bool playAutomatically { get; set; } = true;

		public AnimationState this[string name] => State(name);

		AnimationState State(string name)
		{
			AnimationState s = m_states.FirstOrDefault(x => x.name == name);
			if (s == null)
			{
				s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				m_states.Add(s);
			}
			return s;
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			State(newName).clip = clip;
		}

		public AnimationClip GetClip(string name) => State(name).clip;
		public int GetClipCount() => m_states.Count;

		public bool isPlaying => m_playing != null && (m_playing.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || Time.time < m_endTime);

		public bool IsPlaying(string name) => isPlaying && m_playing.name == name;

		public bool Play()
		{
			return clip != null && Play(clip.name);
		}

		/// <summary>
		/// Succeeds even for a name never added, by making an empty state whose clip length is 0;
		/// Unity returns false when there is no such animation.
		/// </summary>
		public bool Play(string animation)
		{
			m_playing = State(animation);
			m_endTime = Time.time + m_playing.length;
			return true;
		}

		public bool Play(string animation, PlayMode mode)
		{
			return Play(animation);
		}

		public void Stop()
		{
			m_playing = null;
		}

		public void Stop(string name)
		{
			if (m_playing?.name == name)
				m_playing = null;
		}

		public void Sample()
		{
		}

		public IEnumerator GetEnumerator() => m_states.ToArray().GetEnumerator();
	}

	public struct AnimatorStateInfo
	{
		internal string m_name;

		public bool IsName(string name) => m_name == name;
		/// <summary>
		/// Always 1 here, as if the state had finished; Unity reports the state's progress.
		/// </summary>
		public float normalizedTime => 1f;
	}

	public sealed class Animator : Behaviour
	{
		string m_state = "";

		public float speed { get; set; } = 1f;

		public void Play(string stateName)
		{
			m_state = stateName;
		}

		public void Play(string stateName, int layer)
		{
			m_state = stateName;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_name = m_state };
		/// <summary>
		/// Sets the current state name to the trigger's name; Unity sets a parameter that the state
		/// machine's transitions read.
		/// </summary>
		public void SetTrigger(string name) => m_state = name;
		public void SetBool(string name, bool value)
		{
		}
	}

	public sealed class ParticleSystem : Component
	{
		public struct Particle
		{
			public Vector3 position { get; set; }
			public Vector3 velocity { get; set; }
			public float lifetime { get; set; }
			public float startLifetime { get; set; }
			public uint randomSeed { get; set; }
		}

		bool m_playing;

		public int maxParticles { get; set; } = 1000;
		public bool loop { get; set; } = true;
		public bool isPlaying => m_playing;

		public void Play() => m_playing = true;
		public void Play(bool withChildren) => m_playing = true;
		public void Stop() => m_playing = false;
		public void Stop(bool withChildren) => m_playing = false;
		public bool IsAlive() => m_playing && loop;
		public bool IsAlive(bool withChildren) => IsAlive();
		/// <summary>
		/// Always reports no particles; Unity copies the live particles into the array.
		/// </summary>
		public int GetParticles(Particle[] particles) => 0;

		public void SetParticles(Particle[] particles, int size)
		{
		}
	}

	public enum ForceMode
	{
		Force = 0,
		Impulse = 1,
		VelocityChange = 2,
		Acceleration = 5,
	}

	public sealed class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public bool isKinematic { get; set; }
		public bool useGravity { get; set; } = true;
		public float mass { get; set; } = 1f;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		/// <summary>
		/// Velocity changes at once here rather than at the next physics step. Every mode other
		/// than Force divides by mass, while Unity ignores mass for Acceleration and VelocityChange
		/// and also scales Acceleration by the time step.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode) => velocity += mode == ForceMode.Force ? force * Time.deltaTime / mass : force / mass;
		public void AddTorque(Vector3 torque) => AddTorque(torque, ForceMode.Force);
		public void AddTorque(Vector3 torque, ForceMode mode) => angularVelocity += mode == ForceMode.Force ? torque * Time.deltaTime / mass : torque / mass;
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop, since no clip time passes here; Unity clears it when a
		/// non-looping clip ends. PlayOneShot plays nothing.
		/// </summary>
		public void Play() => isPlaying = clip != null;
		public void Stop() => isPlaying = false;

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
