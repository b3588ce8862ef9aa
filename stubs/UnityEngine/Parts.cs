// Stand-in for the game engine's services and data-only parts (UnityEngine): time, input, screen,
// camera, resources, prefs, application, debug output, renderers, text, audio, particles and
// animators. Nothing is drawn or heard: what plays is written to the log.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		/// <summary>A clock that runs on within a frame too: each reading is 10 microseconds later.</summary>
		public static float realtimeSinceStartup => (float)(s_Real += 1e-5);
		static double s_Real;
		public static float fixedTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount => Engine.FrameCount;
		static float s_FrameDelta;

		internal static void Reset()
		{
			timeScale = 1f; deltaTime = unscaledDeltaTime = time = unscaledTime = fixedTime = 0f; s_Real = 0;
		}
		internal static void BeginFrame(float step)
		{
			unscaledDeltaTime = step;
			unscaledTime += step;
			s_Real += step;
			s_FrameDelta = deltaTime = step * timeScale;
			time += deltaTime;
		}
		/// <summary>Inside FixedUpdate deltaTime answers the fixed step, as in the engine.</summary>
		internal static void BeginFixed() { fixedTime += fixedDeltaTime; deltaTime = fixedDeltaTime; }
		internal static void EndFixed() { deltaTime = s_FrameDelta; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		/// <summary>Where this touch first came down.</summary>
		public Vector2 rawPosition;
		public Vector2 deltaPosition;
		public float deltaTime;
		public int tapCount;
		public TouchPhase phase;
	}

	/// <summary>Touches are fed by the host before each frame; the mouse mirrors the first one.</summary>
	public static class Input
	{
		static Touch[] s_Touches = new Touch[0];
		static Touch[] s_Previous = new Touch[0];
		static Touch[] s_Frame = new Touch[0];
		public static bool simulateMouseWithTouches = true;
		public static bool multiTouchEnabled = true;

		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }
		internal static void BeginFrame() { s_Previous = s_Frame; s_Frame = s_Touches; }

		public static Touch[] touches => (Touch[])s_Frame.Clone();
		public static int touchCount => s_Frame.Length;
		public static Touch GetTouch(int index) => s_Frame[index];

		public static Vector3 mousePosition => s_Frame.Length > 0 ? (Vector3)s_Frame[0].position : s_Previous.Length > 0 ? (Vector3)s_Previous[0].position : Vector3.zero;
		static bool Mouse => simulateMouseWithTouches && s_Frame.Length > 0;
		public static bool GetMouseButtonDown(int button) => button == 0 && Mouse && s_Frame[0].phase == TouchPhase.Began;
		public static bool GetMouseButton(int button) => button == 0 && Mouse && s_Frame[0].phase != TouchPhase.Ended && s_Frame[0].phase != TouchPhase.Canceled;
		public static bool GetMouseButtonUp(int button) => button == 0 && Mouse && (s_Frame[0].phase == TouchPhase.Ended || s_Frame[0].phase == TouchPhase.Canceled);
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// Plain fields with fixed starting values that the host may overwrite, unlike Unity, where
		/// width and height are read-only and come from the real display.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout = -2;
		public static float dpi = 160f;
	}

	/// <summary>An orthographic camera looking along its forward axis.</summary>
	public class Camera : Behaviour
	{
		/// <summary>
		/// The default is orthographic here, unlike a camera newly added in Unity, which starts in
		/// perspective.
		/// </summary>
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		float m_Aspect = -1f;
		public float aspect { get { return m_Aspect > 0 ? m_Aspect : (float)Screen.width / Screen.height; } set { m_Aspect = value; } }
		public int pixelWidth => Screen.width;
		public int pixelHeight => Screen.height;

		public static Camera main
		{
			get
			{
				foreach (Camera c in Engine.FindAll<Camera>(false)) if (c.enabled && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}

		/// <summary>
		/// The mapping is always orthographic here, whatever orthographic holds, unlike Unity,
		/// where a perspective camera reads z as the distance from the camera.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			float h = orthographicSize, w = h * aspect;
			Vector3 local = new Vector3((p.x / Screen.width * 2f - 1f) * w, (p.y / Screen.height * 2f - 1f) * h, p.z);
			return transform.position + transform.rotation * local;
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			float h = orthographicSize, w = h * aspect;
			return new Vector3((local.x / w + 1f) * 0.5f * Screen.width, (local.y / h + 1f) * 0.5f * Screen.height, local.z);
		}
		public Vector3 ScreenToViewportPoint(Vector3 p) => new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		public Vector3 WorldToViewportPoint(Vector3 p) => ScreenToViewportPoint(WorldToScreenPoint(p));
		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, nearClipPlane)), transform.forward);
	}

	/// <summary>Assets the host registers by path; a loaded prefab is copied by Instantiate.</summary>
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();
		internal static void Reset() => s_Assets.Clear();
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject g) Engine.MakeAsset(g);
			s_Assets[path] = asset;
		}
		public static Object Load(string path) => s_Assets.TryGetValue(path, out Object o) ? o : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
		/// <summary>Every live object of the type, inactive ones included.</summary>
		public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.FindAll<T>(true).ToArray();
		/// <summary>
		/// Nothing is freed here and the returned operation is already done, unlike Unity, which
		/// unloads unreferenced assets.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation();
	}

	public class AsyncOperation : YieldInstruction { public bool isDone => true; }

	public static class Debug
	{
		public static void Log(object message) => Engine.Out.WriteLine(message);
		public static void LogWarning(object message) => Engine.Out.WriteLine("[warning] " + message);
		public static void LogError(object message) => Engine.Out.WriteLine("[error] " + message);
		public static void LogException(Exception e) => Engine.LogException(e);
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer, LinuxEditor }

	public static class Application
	{
		public static bool isPlaying = true;
		/// <summary>
		/// Fixed answers here: never the editor and always a Linux player, unlike Unity, which
		/// reports the real platform.
		/// </summary>
		public static bool isEditor => false;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		/// <summary>Set once the game asked to quit; the host ends then.</summary>
		public static bool quitRequested;
		/// <summary>
		/// The URL is only written to the log here, unlike Unity, which opens it.
		/// </summary>
		public static void OpenURL(string url) => Engine.Out.WriteLine("[url] open " + url);
		public static void Quit() { quitRequested = true; Engine.Out.WriteLine("[app] quit"); }
	}

	/// <summary>Preferences kept in a plain text file, written on every change, so they survive a restart.</summary>
	public static class PlayerPrefs
	{
		static string s_Path;
		static Dictionary<string, string> s_Values = new Dictionary<string, string>();

		/// <summary>The file that keeps the prefs; setting it loads what the file holds.</summary>
		public static string FilePath
		{
			get { return s_Path; }
			set
			{
				s_Path = value;
				s_Values = new Dictionary<string, string>();
				if (value != null && File.Exists(value))
					foreach (string line in File.ReadAllLines(value))
					{
						int i = line.IndexOf('=');
						if (i > 0) s_Values[Uri.UnescapeDataString(line.Substring(0, i))] = Uri.UnescapeDataString(line.Substring(i + 1));
					}
			}
		}

		static void Set(string key, string value)
		{
			s_Values[key] = value;
			Engine.Out.WriteLine("[prefs] " + key + " = " + value.Substring(1));
			Save();
		}
		public static void Save()
		{
			if (s_Path == null) return;
			string dir = Path.GetDirectoryName(Path.GetFullPath(s_Path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(s_Path, s_Values.Select(kv => Uri.EscapeDataString(kv.Key) + "=" + Uri.EscapeDataString(kv.Value)));
		}
		public static bool HasKey(string key) => s_Values.ContainsKey(key);
		public static void DeleteKey(string key) { s_Values.Remove(key); Save(); }
		public static void DeleteAll() { s_Values.Clear(); Save(); }

		// Values are kept with their kind as the first letter: i, f or s.
		static bool Get(string key, char kind, out string v)
		{
			v = null;
			if (!s_Values.TryGetValue(key, out string s) || s.Length == 0 || s[0] != kind) return false;
			v = s.Substring(1);
			return true;
		}
		public static void SetInt(string key, int value) => Set(key, "i" + value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, "s" + value);
		public static int GetInt(string key, int defaultValue = 0) => Get(key, 'i', out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0f) => Get(key, 'f', out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
		public static string GetString(string key, string defaultValue = "") => Get(key, 's', out string v) ? v : defaultValue;
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}

	// ---------------------------------------------------------------- art: sizes and names only

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	/// <summary>A blank placeholder: a name and a size in world units.</summary>
	public class Sprite : Object
	{
		public Vector2 size;
		public float pixelsPerUnit = 100f;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
		public Bounds bounds => new Bounds(Vector3.zero, new Vector3(size.x, size.y, 0.2f));
		public Rect rect => new Rect(0, 0, size.x * pixelsPerUnit, size.y * pixelsPerUnit);
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset;
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		/// <summary>
		/// The getter hands back the shared mesh itself, unlike Unity, which copies the shared mesh
		/// on first access so that changes stay on this filter.
		/// </summary>
		public Mesh mesh { get { return sharedMesh; } set { sharedMesh = value; } }
	}

	public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Material sharedMaterial;
		/// <summary>The renderer's own material: copied from the shared one on first use, as in the engine.</summary>
		public Material material
		{
			// The copy keeps the source name here, unlike Unity, which appends " (Instance)" to
			// the name of a renderer's own material.
			get { if (!m_OwnMaterial) { sharedMaterial = sharedMaterial == null ? new Material("Default") : new Material(sharedMaterial); m_OwnMaterial = true; } return sharedMaterial; }
			set { sharedMaterial = value; m_OwnMaterial = true; }
		}
		[NonSerialized] bool m_OwnMaterial;
		public bool isVisible => enabled && gameObject.activeInHierarchy;
		protected virtual Vector2 LocalSize => Vector2.zero;
		/// <summary>World box around the local size, centred on the object.</summary>
		public Bounds bounds
		{
			get
			{
				Vector2 s = LocalSize * 0.5f;
				Bounds b = new Bounds(transform.TransformPoint(new Vector3(-s.x, -s.y, 0)), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(s.x, -s.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(-s.x, s.y, 0)));
				b.Encapsulate(transform.TransformPoint(new Vector3(s.x, s.y, 0)));
				return b;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
		public SpriteMaskInteraction maskInteraction;
		protected override Vector2 LocalSize => sprite == null ? Vector2.zero : sprite.size;
	}

	public class MeshRenderer : Renderer
	{
		protected override Vector2 LocalSize { get { MeshFilter f = GetComponent<MeshFilter>(); return f == null || f.sharedMesh == null ? Vector2.zero : (Vector2)f.sharedMesh.bounds.size; } }
	}

	public class ParticleSystemRenderer : Renderer { }

	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
		public int fontSize;
		public float characterSize = 1f;
		public TextAnchor anchor;
	}

	// ---------------------------------------------------------------- sound

	/// <summary>A named clip of a given length in seconds.</summary>
	public class AudioClip : Object
	{
		public float length;
		public AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		[NonSerialized] float m_Until = -1f;

		/// <summary>A looping source plays until stopped; any other until its clip has run out.</summary>
		public bool isPlaying => m_Until >= 0f && (loop || Time.unscaledTime < m_Until);
		public void Play()
		{
			if (clip == null) return;
			m_Until = Time.unscaledTime + clip.length / Math.Max(0.01f, Math.Abs(pitch));
			Engine.Out.WriteLine("[audio] " + name + " plays " + clip.name + (loop ? " (loop)" : "") + " at volume " + volume.ToString("0.00", CultureInfo.InvariantCulture));
		}
		public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1f);
		public void PlayOneShot(AudioClip c, float volumeScale)
		{
			if (c == null) return;
			Engine.Out.WriteLine("[sound] " + c.name + " at volume " + (volume * volumeScale).ToString("0.00", CultureInfo.InvariantCulture));
		}
		public void Stop()
		{
			if (m_Until >= 0f && clip != null) Engine.Out.WriteLine("[audio] " + name + " stops " + clip.name);
			m_Until = -1f;
		}
		/// <summary>
		/// Pausing stops the source here, so it cannot resume where it left off, unlike Unity,
		/// where UnPause continues from the paused point.
		/// </summary>
		public void Pause() => Stop();
		void OnEnable() { if (playOnAwake) Play(); }
		void OnDisable() { m_Until = -1f; }
	}

	// ---------------------------------------------------------------- particles and animation: state only

	public class ParticleSystem : Component
	{
		public bool playOnAwake = true;
		[NonSerialized] bool m_Playing, m_Paused;
		internal bool m_VelocityEnabled;
		internal int m_MaxParticles = 1000;
		internal float m_SimulationSpeed = 1f;
		internal float m_StartLifetime = 5f;
		[NonSerialized] Particle[] m_Particles = new Particle[0];

		public bool isPlaying => m_Playing && !m_Paused;
		public bool isPaused => m_Paused;
		public bool isStopped => !m_Playing;
		public int particleCount => m_Particles.Length;
		/// <summary>
		/// The plain Play and Stop leave child systems alone here, unlike Unity, where withChildren
		/// defaults to true.
		/// </summary>
		public void Play() { m_Playing = true; m_Paused = false; }
		public void Play(bool withChildren) { Play(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Play(); }
		public void Stop() { m_Playing = false; m_Paused = false; }
		public void Stop(bool withChildren) { Stop(); if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>()) if (p != this) p.Stop(); }
		public void Pause() { m_Paused = true; }
		public void Clear() { m_Particles = new Particle[0]; }
		/// <summary>
		/// Emitted particles hold default values and never move, age or die here, unlike Unity,
		/// which simulates them until their lifetime runs out.
		/// </summary>
		public void Emit(int count) { Array.Resize(ref m_Particles, Math.Min(m_MaxParticles, m_Particles.Length + count)); }
		public int GetParticles(Particle[] particles)
		{
			int n = Math.Min(particles.Length, m_Particles.Length);
			Array.Copy(m_Particles, particles, n);
			return n;
		}
		public void SetParticles(Particle[] particles, int size)
		{
			m_Particles = new Particle[size];
			Array.Copy(particles, m_Particles, size);
		}
		internal override void ActiveChanged(bool active)
		{
			if (active && playOnAwake) Play();
			if (!active) { Stop(); Clear(); }
		}

		public MainModule main => new MainModule(this);
		public VelocityOverLifetimeModule velocityOverLifetime => new VelocityOverLifetimeModule(this);

		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem s) { m_System = s; }
			public int maxParticles { get { return m_System.m_MaxParticles; } set { m_System.m_MaxParticles = value; } }
			public float simulationSpeed { get { return m_System.m_SimulationSpeed; } set { m_System.m_SimulationSpeed = value; } }
			public float startLifetime { get { return m_System.m_StartLifetime; } set { m_System.m_StartLifetime = value; } }
		}

		public struct VelocityOverLifetimeModule
		{
			readonly ParticleSystem m_System;
			internal VelocityOverLifetimeModule(ParticleSystem s) { m_System = s; }
			public bool enabled { get { return m_System.m_VelocityEnabled; } set { m_System.m_VelocityEnabled = value; } }
		}

		public struct Particle
		{
			public Vector3 position;
			public float startLifetime;
			public float remainingLifetime;
		}
	}

	/// <summary>Keeps the triggers it is given; the last one names the state it went to.</summary>
	public class Animator : Behaviour
	{
		[NonSerialized] public string lastTrigger;
		public void SetTrigger(string name) { lastTrigger = name; }
		public void ResetTrigger(string name) { if (lastTrigger == name) lastTrigger = null; }
	}

	public class Animation : Behaviour
	{
		[NonSerialized] bool m_Playing;
		public bool playAutomatically = true;
		public bool isPlaying => m_Playing && enabled && gameObject.activeInHierarchy;
		/// <summary>
		/// True is always returned here, unlike Unity, which returns false when there is no default
		/// clip to play.
		/// </summary>
		public bool Play() { m_Playing = true; return true; }
		public void Stop() { m_Playing = false; }
		void OnEnable() { if (playAutomatically) m_Playing = true; }
	}
}

namespace UnityEngine.UI { internal static class Namespace { } }
namespace UnityEngine.Events { internal static class Namespace { } }
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.SceneManagement { internal static class Namespace { } }
