// Stand-in for the Unity 4 engine's static services: Time, Application, Debug, PlayerPrefs, Resources,
// Screen and the settings holders (QualitySettings, RenderSettings, AudioListener, AudioSettings, SystemInfo).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime = 0.02f;
		public static float timeScale = 1f;
		/// <summary>
		/// Grows by each Advance step's dt here, unlike Unity, where it follows real wall-clock
		/// time.
		/// </summary>
		public static float realtimeSinceStartup { get; private set; }
		public static float timeSinceLevelLoad { get; internal set; }
		public static int frameCount { get; private set; }
		internal static void Reset() { time = deltaTime = unscaledDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0; frameCount = 0; timeScale = 1f; }
		internal static void Advance(float dt)
		{
			frameCount++;
			unscaledDeltaTime = dt;
			deltaTime = dt * timeScale;
			time += deltaTime;
			timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += dt;
		}
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static bool isLoadingLevel { get; internal set; }
		public static bool isEditor { get { return false; } }
		public static void LoadLevel(int index) { Engine.pendingLevel = index; isLoadingLevel = true; }
		public static AsyncOperation LoadLevelAsync(int index)
		{
			LoadLevel(index);
			AsyncOperation op = new AsyncOperation();
			Engine.pendingOps.Add(op);
			return op;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.output(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.output("Warning: " + message); }
		public static void LogError(object message) { Engine.output("Error: " + message); }
	}

	/// <summary>Real int/float/string storage, written by Save (and by the host at quit) to a file in the folder the host names.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;
		/// <summary>Writes what the run before set, as the engine does when it quits, then reads the folder's file.</summary>
		internal static void Open(string folder)
		{
			Save();
			values.Clear();
			Directory.CreateDirectory(folder);
			file = Path.Combine(folder, "player.prefs");
			if (!File.Exists(file)) return;
			foreach (string line in File.ReadAllLines(file))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string v = Uri.UnescapeDataString(p[2]), k = Uri.UnescapeDataString(p[1]);
				values[k] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(v, CultureInfo.InvariantCulture) : (object)v;
			}
		}
		public static void Save()
		{
			if (file == null) return;
			File.WriteAllLines(file, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" +
				Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
		}
		static void Set(string key, object v) { values[key] = v; }
		public static void SetInt(string key, int v) { Set(key, v); }
		public static void SetFloat(string key, float v) { Set(key, v); }
		public static void SetString(string key, string v) { Set(key, v); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int d) { object v; return values.TryGetValue(key, out v) && v is int i ? i : d; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float d) { object v; return values.TryGetValue(key, out v) && v is float f ? f : d; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string d) { object v; return values.TryGetValue(key, out v) && v is string s ? s : d; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		/// <summary>Every key and value, for the host's "prefs" command.</summary>
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal); } }
	}

	/// <summary>Loads from the Resources/ folder (blank art, silent sounds) and the host's prefab setups.</summary>
	public static class Resources
	{
		public static string folder = FindFolder();
		internal static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		static string FindFolder()
		{
			for (DirectoryInfo d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
				if (Directory.Exists(Path.Combine(d.FullName, "Resources")) && Directory.Exists(Path.Combine(d.FullName, "src"))) return Path.Combine(d.FullName, "Resources");
			return Path.Combine(Directory.GetCurrentDirectory(), "Resources");
		}

		static Object LoadFile(string file)
		{
			Object o;
			if (cache.TryGetValue(file, out o)) return o;
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file).ToLowerInvariant())
			{
				case ".png": case ".jpg": case ".psd": case ".tga": o = new Texture2D(1, 1) { name = name }; break;
				case ".wav": case ".ogg": case ".mp3": o = AudioClip.FromWav(name, File.ReadAllBytes(file)); break;
				default: o = new TextAsset { name = name, text = File.ReadAllText(file) }; break;
			}
			cache[file] = o;
			return o;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object prefab = Engine.LoadPrefab(path);
			if (prefab != null) return type.IsInstanceOfType(prefab) ? prefab : null;
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir, Path.GetFileName(path) + ".*").OrderBy(f => f).Select(LoadFile).FirstOrDefault(type.IsInstanceOfType);
		}
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			var list = Engine.prefabs.Keys.Where(k => k.StartsWith(path + "/") || k == path).OrderBy(k => k).Select(Engine.LoadPrefab).ToList();
			string dir = Path.Combine(folder, path);
			if (Directory.Exists(dir)) list.AddRange(Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal).Select(LoadFile));
			// An Object[] whatever the type asked for, as the engine returns it.
			return list.Where(type.IsInstanceOfType).ToArray();
		}
		/// <summary>
		/// Unloads nothing and is done at once, unlike Unity, which frees assets that nothing
		/// references.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation { isDone = true }; }
	}

	public class TextAsset : Object { public string text; }

	public struct Resolution { public int width, height, refreshRate; }

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		public static bool fullScreen;
		public static bool lockCursor;
		public static Resolution currentResolution = new Resolution { width = 1920, height = 1080, refreshRate = 60 };
		public static Resolution[] resolutions = {
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1600, height = 900, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 } };
		/// <summary>
		/// Changes width and height at once, unlike Unity, where a resolution switch takes effect
		/// only after the current frame ends.
		/// </summary>
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
	public static class QualitySettings
	{
		public static int masterTextureLimit, vSyncCount, shadowCascades = 4;
		public static float shadowDistance = 150f;
		public static AnisotropicFiltering anisotropicFiltering;
	}

	public static class RenderSettings
	{
		public static Color fogColor, ambientLight;
		public static float fogDensity, fogStartDistance, fogEndDistance = 300f;
		public static Material skybox = new Material((Shader)null);
	}

	public static class AudioListener { public static float volume = 1f; }

	public enum AudioSpeakerMode { Stereo, Surround }
	public static class AudioSettings { public static AudioSpeakerMode speakerMode = AudioSpeakerMode.Stereo; }

	public enum RenderTextureFormat { Depth }
	public static class SystemInfo
	{
		/// <summary>
		/// Always true here, unlike Unity, where it depends on the graphics hardware.
		/// </summary>
		public static bool supportsImageEffects { get { return true; } }
		/// <summary>
		/// Returns true for any format, unlike Unity, which checks whether the hardware supports
		/// it.
		/// </summary>
		public static bool SupportsRenderTextureFormat(RenderTextureFormat f) { return true; }
	}
}
