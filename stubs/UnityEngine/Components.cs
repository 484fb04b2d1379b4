// Stand-in for the Unity 4 engine's built-in components and assets: plain holders of what is set,
// with AudioSource and Animation keeping time so isPlaying can be read back. Nothing renders or mixes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum CameraClearFlags { Skybox = 1, Depth = 3 }
	public class Camera : Behaviour
	{
		/// <summary>
		/// aspect stays at 16:9 whatever Screen.width and Screen.height are, while Unity's camera
		/// follows the screen's ratio unless a script sets it.
		/// </summary>
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, aspect = 16f / 9f;
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { return Engine.Scene.Where(g => g.tag == "MainCamera" && g.activeInHierarchy).Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); } }
		public Ray ScreenPointToRay(Vector3 p)
		{
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = new Vector3((p.x / Screen.width * 2 - 1) * t * aspect, (p.y / Screen.height * 2 - 1) * t, 1);
			// The ray starts at the camera's position, where Unity starts it on the near clip
			// plane.
			return new Ray(transform.position, transform.rotation * d);
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Mathf.Abs(l.z) < 1e-5f) l.z = 1e-5f;
			return new Vector3((l.x / (l.z * t * aspect) + 1) * 0.5f * Screen.width, (l.y / (l.z * t) + 1) * 0.5f * Screen.height, l.z);
		}
		public Vector3 WorldToViewportPoint(Vector3 w) { Vector3 s = WorldToScreenPoint(w); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
	}

	public enum LightType { Spot, Directional, Point }
	public enum LightShadows { None, Soft }
	public class Light : Behaviour
	{
		public float intensity = 1f, range = 10f, spotAngle = 30f;
		public Color color = Color.white;
		public int cullingMask = -1;
		public LightType type = LightType.Point;
		public LightShadows shadows;
	}

	public class Shader : Object
	{
		static System.Collections.Generic.Dictionary<string, Shader> found = new System.Collections.Generic.Dictionary<string, Shader>();
		/// <summary>
		/// Any name gives a shader here, cached per name, while Unity's Shader.Find returns null
		/// for a shader it cannot find.
		/// </summary>
		public static Shader Find(string name) { Shader s; if (!found.TryGetValue(name, out s)) found[name] = s = new Shader { name = name }; return s; }
	}
	public class Texture : Object { public int width = 1, height = 1; }
	public enum TextureFormat { ARGB32 = 5 }
	public class Texture2D : Texture
	{
		public Texture2D(int w, int h) { width = w; height = h; name = ""; }
		public Texture2D(int w, int h, TextureFormat f, bool mip) : this(w, h) { }
		/// <summary>
		/// SetPixel keeps nothing and Apply does nothing, so a texture holds no pixels, unlike
		/// Unity, which stores them.
		/// </summary>
		public void SetPixel(int x, int y, Color c) { }
		public void Apply() { }
	}
	/// <summary>A movie with no frames: ready at once, it plays for its length (set by the host) and then stops.</summary>
	public class MovieTexture : Texture
	{
		public float duration = 1f;
		float startedAt = -1;
		public bool isReadyToPlay { get { return true; } }
		public bool isPlaying { get { return startedAt >= 0 && Time.realtimeSinceStartup < startedAt + duration; } }
		public void Play() { startedAt = Time.realtimeSinceStartup; }
		public void Stop() { startedAt = -1; }
	}

	public class Material : Object
	{
		public Shader shader;
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureScale = Vector2.one, mainTextureOffset;
		public Material(Shader s) { shader = s; name = s == null ? "" : s.name; }
		public Material(Material m) { shader = m.shader; color = m.color; mainTexture = m.mainTexture; mainTextureScale = m.mainTextureScale; mainTextureOffset = m.mainTextureOffset; name = m.name; values = new Dictionary<string, object>(m.values); }
		Dictionary<string, object> values = new Dictionary<string, object>();
		public void SetColor(string p, Color c) { if (p == "_Color") color = c; values[p] = c; }
		public void SetFloat(string p, float f) { values[p] = f; }
		public void SetTexture(string p, Texture t) { if (p == "_MainTex") mainTexture = t; values[p] = t; }
		public Texture GetTexture(string p) { object v; return p == "_MainTex" ? mainTexture : values.TryGetValue(p, out v) ? v as Texture : null; }
		public void SetTextureOffset(string p, Vector2 o) { if (p == "_MainTex") mainTextureOffset = o; values[p + "_ST_offset"] = o; }
		public void SetTextureScale(string p, Vector2 s) { if (p == "_MainTex") mainTextureScale = s; values[p + "_ST_scale"] = s; }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material[] materials = { new Material((Shader)null) };
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
		/// <summary>True when an enabled camera has the renderer's centre in front of it and inside its view.</summary>
		public bool isVisible
		{
			get
			{
				if (!enabled || !gameObject.activeInHierarchy) return false;
				foreach (Camera c in Object.FindObjectsOfType(typeof(Camera)))
				{
					if (!c.enabled) continue;
					Vector3 v = c.WorldToViewportPoint(transform.position);
					if (v.z > c.nearClipPlane && v.z < c.farClipPlane && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1) return true;
				}
				return false;
			}
		}
		internal override void Cloned() { materials = materials.Select(m => m == null ? null : new Material(m)).ToArray(); }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }

	public class Mesh : Object
	{
		public Bounds bounds = new Bounds(Vector3.zero, Vector3.one);
	}
	public class MeshFilter : Component { public Mesh mesh = new Mesh(); }

	public class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1f;
	}

	public class ParticleSystem : Component
	{
		public Color startColor = Color.white;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Play sets isPlaying for good: it never turns false when the system's duration ends, as
		/// it does in Unity for a system that does not loop.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	public class TerrainData : Object { public void RefreshPrototypes() { } }
	public class Terrain : Component
	{
		public TerrainData terrainData = new TerrainData();
		public float treeDistance = 5000f, treeBillboardDistance = 50f, detailObjectDensity = 1f, detailObjectDistance = 80f, heightmapPixelError = 5f;
		public int treeMaximumFullLODCount = 50;
		public bool castShadows = true;
		public void Flush() { }
	}

	public class AudioClip : Object
	{
		public float length;
		public int samples, frequency = 44100, channels = 1;
		/// <summary>Reads a WAV file's header for the clip's length.</summary>
		internal static AudioClip FromWav(string name, byte[] b)
		{
			AudioClip c = new AudioClip { name = name };
			if (b.Length < 44 || b[0] != 'R') { c.length = 1f; return c; }
			c.channels = BitConverter.ToInt16(b, 22);
			c.frequency = BitConverter.ToInt32(b, 24);
			int byteRate = BitConverter.ToInt32(b, 28);
			for (int i = 12; i + 8 <= b.Length; i += 8 + BitConverter.ToInt32(b, i + 4))
				if (b[i] == 'd' && b[i + 1] == 'a' && b[i + 2] == 't' && b[i + 3] == 'a') { c.length = (float)BitConverter.ToInt32(b, i + 4) / byteRate; break; }
			c.samples = (int)(c.length * c.frequency);
			return c;
		}
	}

	public enum FFTWindow { Triangle }
	/// <summary>Keeps what is set; isPlaying is true from Play until the clip's length has passed (or Stop), unless it loops.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, dopplerLevel = 1f;
		public bool loop, playOnAwake = true;
		float startedAt = -1;
		public static Action<AudioSource, AudioClip> started;
		public float time
		{
			get { return isPlaying ? Mathf.Repeat((Time.realtimeSinceStartup - startedAt) * pitch, clip != null && clip.length > 0 ? clip.length : 1f) : 0f; }
			set { if (startedAt >= 0) startedAt = Time.realtimeSinceStartup - value / (pitch == 0 ? 1 : pitch); }
		}
		public bool isPlaying
		{
			get
			{
				if (startedAt < 0 || clip == null) return false;
				if (loop) return true;
				return (Time.realtimeSinceStartup - startedAt) * Mathf.Abs(pitch == 0 ? 1 : pitch) < clip.length;
			}
		}
		void Awake() { if (playOnAwake && clip != null && enabled) Play(); }
		public void Play()
		{
			startedAt = Time.realtimeSinceStartup;
			if (clip != null) Tell(clip);
		}
		public void PlayOneShot(AudioClip c) { PlayOneShot(c, 1f); }
		public void PlayOneShot(AudioClip c, float volumeScale) { if (c != null) Tell(c); }
		public void Stop() { startedAt = -1; }
		/// <summary>
		/// The buffer is only cleared to zeros, where Unity fills it with the spectrum of the audio
		/// that is playing.
		/// </summary>
		public void GetSpectrumData(float[] samples, int channel, FFTWindow window) { Array.Clear(samples, 0, samples.Length); }
		void Tell(AudioClip c) { Engine.output("sound: " + c.name + " (" + gameObject.name + ")"); if (started != null) started(this, c); }
	}
	public class AudioLowPassFilter : Behaviour { public float cutoffFrequency = 5000f; }

	public enum WrapMode { Default = 0, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public class AnimationEvent { public float time; public string functionName; public string stringParameter; }
	public class AnimationClip : Object
	{
		public float length = 1f;
		public WrapMode wrapMode;
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public void AddEvent(AnimationEvent e) { events.Add(e); }
	}
	public class AnimationState
	{
		public AnimationClip clip;
		public string name;
		public float speed = 1f, time;
		public bool enabled;
		public int layer;
		public WrapMode wrapMode;
		public float length { get { return clip.length; } }
	}
	/// <summary>Plays clips by name for their length (scaled time); sends each clip's events as messages when passed.</summary>
	public class Animation : Behaviour, IEnumerable
	{
		public AnimationClip clip;
		public WrapMode wrapMode;
		internal Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		public AnimationState this[string name] { get { AnimationState s; return states.TryGetValue(name, out s) ? s : null; } }
		public void AddClip(AnimationClip c, string name) { c.name = name; states[name] = new AnimationState { clip = c, name = name, wrapMode = c.wrapMode }; if (clip == null) clip = c; }
		public IEnumerator GetEnumerator() { return states.Values.ToList().GetEnumerator(); }
		public bool IsPlaying(string name) { AnimationState s = this[name]; return s != null && s.enabled; }
		public bool Play(string name) { return Play(name, PlayMode.StopSameLayer); }
		public bool Play(string name, PlayMode mode)
		{
			AnimationState s = this[name];
			if (s == null) { Debug.LogWarning("The animation state " + name + " could not be played because it couldn't be found!"); return false; }
			foreach (AnimationState o in states.Values) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true; s.time = 0;
			return true;
		}
		/// <summary>
		/// Neither overload fades: the state starts at once and stops the others on its layer,
		/// where Unity blends them over the fade time (0.3 seconds when none is given).
		/// </summary>
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fade) { Play(name); }
		public void Stop() { foreach (AnimationState s in states.Values) s.enabled = false; }
		void Update()
		{
			foreach (AnimationState s in states.Values.Where(s => s.enabled).ToList())
			{
				float before = s.time;
				s.time += Time.deltaTime * s.speed;
				foreach (AnimationEvent e in s.clip.events.Where(e => e.time > before && e.time <= s.time || before == 0 && e.time == 0).ToList())
					gameObject.SendMessage(e.functionName, e.stringParameter ?? (object)null, SendMessageOptions.DontRequireReceiver);
				WrapMode w = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
				if (s.time >= s.length && s.speed > 0)
				{
					// PingPong is handled as Loop here: the clip starts over going forward, where
					// Unity plays it back and forth.
					if (w == WrapMode.Loop || w == WrapMode.PingPong) s.time -= s.length;
					else if (w != WrapMode.ClampForever) s.enabled = false;
				}
			}
		}
		internal override void Cloned() { states = states.ToDictionary(kv => kv.Key, kv => new AnimationState { clip = kv.Value.clip, name = kv.Key, wrapMode = kv.Value.wrapMode, speed = kv.Value.speed }); }
	}
}
