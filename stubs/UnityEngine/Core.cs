// Stand-in for Unity's static services: Time, Debug, Application (scene loading through the
// scenes the host registers), Screen, SystemInfo, the old iPhone classes, PlayerPrefs (kept for
// the run; the host keeps them in a file), Resources (what the host registers), QualitySettings,
// RenderSettings, Profiler, Handheld, and the attributes scripts carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public static class Time
	{
		internal static float frameDelta = 0.02f, realtime, fixedAccumulator, timeSinceLevelLoadValue;
		internal static bool inFixedStep;
		public static float time;
		public static float fixedTime;
		public static int frameCount;
		public static float unscaledDeltaTime = 0.02f;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static float maximumDeltaTime = 0.333f;
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : frameDelta; } }
		/// <summary>
		/// Unity smooths this over recent frames, but here it is just deltaTime, unchanged.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		public static float timeSinceLevelLoad { get { return timeSinceLevelLoadValue; } }
		public static float unscaledTime { get { return realtime; } }
	}

	public class UnityException : Exception
	{
		public UnityException() { }
		public UnityException(string message) : base(message) { }
		public UnityException(string message, Exception inner) : base(message, inner) { }
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild;
		// The host's sink for everything logged (message, type).
		public static Action<string, LogType> output = (m, t) => Console.WriteLine(m);
		public static int errorCount;
		static string Text(object m) { return m == null ? "Null" : Convert.ToString(m, CultureInfo.InvariantCulture); }
		public static void Log(object message) { output(Text(message), LogType.Log); }
		/// <summary>
		/// The context object is dropped, whereas Unity uses it to point at that object in the
		/// editor.
		/// </summary>
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { output(Text(message), LogType.Warning); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { errorCount++; output(Text(message), LogType.Error); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception e) { errorCount++; output(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception); }
		/// <summary>
		/// The DrawLine and DrawRay calls draw nothing here, unlike Unity, which draws them in the
		/// Scene view.
		/// </summary>
		public static void DrawLine(Vector3 a, Vector3 b) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c) { }
		public static void DrawLine(Vector3 a, Vector3 b, Color c, float d) { }
		public static void DrawRay(Vector3 a, Vector3 d) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c) { }
		public static void DrawRay(Vector3 a, Vector3 d, Color c, float t) { }
		/// <summary>
		/// Unity pauses the editor here, but this only logs a warning and the frame loop goes on.
		/// </summary>
		public static void Break() { LogWarning("Debug.Break"); }
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
		WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { English = 10, Unknown = 42 }
	public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

	public static class Application
	{
		internal class Scene { public int index; public string name; public Action build; }
		internal static readonly List<Scene> scenes = new List<Scene>();
		internal static int level = -1;
		internal static string levelName = "";
		internal static bool loading;
		public static RuntimePlatform platform = RuntimePlatform.IPhonePlayer;
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isWebPlayer { get { return false; } }
		public static bool runInBackground;
		public static int targetFrameRate = -1;
		public static ThreadPriority backgroundLoadingPriority;
		public static string unityVersion { get { return "4.6.0f1"; } }
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "rcflight-data");
		public static string dataPath { get { return persistentDataPath; } }
		public static string temporaryCachePath { get { return System.IO.Path.GetTempPath(); } }
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool quitRequested;
		public static string lastOpenedUrl;
		public static int loadedLevel { get { return level; } }
		public static string loadedLevelName { get { return levelName; } }
		public static int levelCount { get { return scenes.Count; } }
		public static bool isLoadingLevel { get { return loading; } }

		internal static Scene Find(int index) { return scenes.Find(s => s.index == index); }
		internal static Scene Find(string name) { return scenes.Find(s => s.name == name); }

		public static void LoadLevel(int index) { Queue(Find(index), false, null, "index " + index); }
		public static void LoadLevel(string name) { Queue(Find(name), false, null, name); }
		public static void LoadLevelAdditive(int index) { Queue(Find(index), true, null, "index " + index); }
		public static void LoadLevelAdditive(string name) { Queue(Find(name), true, null, name); }
		public static AsyncOperation LoadLevelAsync(int index) { AsyncOperation op = new AsyncOperation(); Queue(Find(index), false, op, "index " + index); return op; }
		public static AsyncOperation LoadLevelAsync(string name) { AsyncOperation op = new AsyncOperation(); Queue(Find(name), false, op, name); return op; }
		public static AsyncOperation LoadLevelAdditiveAsync(int index) { AsyncOperation op = new AsyncOperation(); Queue(Find(index), true, op, "index " + index); return op; }
		public static AsyncOperation LoadLevelAdditiveAsync(string name) { AsyncOperation op = new AsyncOperation(); Queue(Find(name), true, op, name); return op; }

		static void Queue(Scene s, bool additive, AsyncOperation op, string what)
		{
			if (s == null)
			{
				Debug.LogError("Level '" + what + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			loading = true;
			Engine.pendingLoad = () => { Load(s, additive); if (op != null) op.done = true; };
		}

		// Loads a scene now: the old scene's objects go (not the DontDestroyOnLoad ones), the
		// new one is built, woken, and told OnLevelWasLoaded.
		internal static void Load(Scene s, bool additive)
		{
			loading = true;
			if (!additive) Engine.UnloadScene();
			level = s.index;
			levelName = s.name;
			Time.timeSinceLevelLoadValue = 0;
			Engine.BeginDefer();
			try { s.build(); }
			finally { Engine.EndDefer(); }
			loading = false;
			foreach (Component c in Engine.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed && c.gameObject.activeInHierarchy)
					Messages.CallEngine(c, "OnLevelWasLoaded", level);
		}

		/// <summary>
		/// Unity closes the player, but here the call only sets quitRequested and logs, and the run
		/// continues.
		/// </summary>
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
		/// <summary>
		/// Nothing opens here; the URL is only kept in lastOpenedUrl and logged.
		/// </summary>
		public static void OpenURL(string url) { lastOpenedUrl = url; Debug.Log("Application.OpenURL " + url); }
		/// <summary>
		/// Writes no file, unlike Unity, which saves a screenshot under the given name.
		/// </summary>
		public static void CaptureScreenshot(string file) { }
		public static void ExternalCall(string f, params object[] args) { }
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		/// <summary>
		/// The handler is dropped, so it never hears of any message, unlike Unity, which passes it
		/// each log; here logs reach the host only through Debug.output.
		/// </summary>
		public static void RegisterLogCallback(LogCallback handler) { }
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}
	public enum ScreenOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, AutoRotation = 5, Landscape = 3 }
	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
		public static float dpi = 132;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout;
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft = true, autorotateToLandscapeRight = true;
		public static bool fullScreen = true;
		public static bool showCursor = true;
		public static bool lockCursor;
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
		/// <summary>
		/// The refresh rate is ignored, and currentResolution always reports 60 whatever is asked.
		/// </summary>
		public static void SetResolution(int w, int h, bool full, int rate) { SetResolution(w, h, full); }
	}

	public static class SleepTimeout { public const int NeverSleep = -1; public const int SystemSetting = -2; }

	public static class SystemInfo
	{
		public static string deviceModel = "iPad2,1";
		public static string deviceName = "Player";
		public static string deviceUniqueIdentifier = "0000-player-0000";
		public static string operatingSystem = "iPhone OS 6.1";
		public static string processorType = "ARMv7";
		public static int processorCount = 2;
		public static int systemMemorySize = 512;
		public static int graphicsMemorySize = 128;
		public static string graphicsDeviceName = "PowerVR SGX 543";
		public static bool supportsAccelerometer = true;
		public static bool supportsVibration = true;
	}

	public enum iPhoneGeneration
	{
		Unknown = 0, iPhone = 1, iPhone3G = 2, iPhone3GS = 3, iPodTouch1Gen = 4, iPodTouch2Gen = 5, iPodTouch3Gen = 6, iPad1Gen = 7,
		iPhone4 = 8, iPodTouch4Gen = 9, iPad2Gen = 10, iPhone4S = 11, iPad3Gen = 12, iPhone5 = 13, iPodTouch5Gen = 14, iPadMini1Gen = 15,
		iPad4Gen = 16, iPhoneUnknown = 10001, iPadUnknown = 10002, iPodTouchUnknown = 10003
	}

	public static class iPhoneSettings
	{
		public static iPhoneGeneration generation = iPhoneGeneration.iPad2Gen;
		public static string model { get { return SystemInfo.deviceModel; } }
		public static string name { get { return SystemInfo.deviceName; } }
		public static string systemName { get { return "iPhone OS"; } }
		public static string systemVersion { get { return "6.1"; } }
		public static string uniqueIdentifier { get { return SystemInfo.deviceUniqueIdentifier; } }
	}

	public static class Handheld
	{
		public static int vibrations;
		/// <summary>
		/// Nothing vibrates here; each call only adds one to vibrations.
		/// </summary>
		public static void Vibrate() { vibrations++; }
		/// <summary>
		/// No movie plays; the path is logged and true comes back at once.
		/// </summary>
		public static bool PlayFullScreenMovie(string path) { Debug.Log("PlayFullScreenMovie " + path); return true; }
	}

	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		// The host's hook to keep them in a file.
		public static Action saved;
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value ?? ""; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int def) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : def; }
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float def) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : def; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string def) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : def; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static void Save() { if (saved != null) saved(); }
		// For the host: every key and value.
		public static IDictionary<string, object> All { get { return values; } }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static Object Load(string path, Type type)
		{
			Object o;
			if (registered.TryGetValue(path, out o) && o && type.IsInstanceOfType(o)) return o;
			// Unity gives null for a path with no asset. Here, once the host has registered
			// anything, a missing clip, texture or material comes back as a placeholder stored
			// under that path, so later Load and LoadAll calls find the same object. A path
			// registered with an object of another type still gives null.
			if (o == null && registered.Count > 0)
			{
				// a clip or a texture the host did not register is a blank placeholder asset
				if (type == typeof(AudioClip)) return Placeholder(path, new AudioClip());
				if (type == typeof(Texture2D) || type == typeof(Texture)) return Placeholder(path, new Texture2D(4, 4));
				if (type == typeof(Material)) return Placeholder(path, new Material((Shader)null));
			}
			return null;
		}
		static Object Placeholder(string path, Object o)
		{
			o.name = System.IO.Path.GetFileName(path);
			registered[path] = o;
			return o;
		}
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type)
		{
			List<Object> l = new List<Object>();
			string prefix = path.TrimEnd('/') + "/";
			foreach (KeyValuePair<string, Object> p in registered)
				if ((path == "" || p.Key.StartsWith(prefix)) && p.Value && type.IsInstanceOfType(p.Value)) l.Add(p.Value);
			System.Array a = System.Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			List<Object> l = new List<Object>(Engine.LiveObjects(type, true));
			foreach (Object o in registered.Values)
			{
				if (!o || l.Contains(o)) continue;
				GameObject g = o as GameObject;
				if (g != null && typeof(Component).IsAssignableFrom(type))
				{
					foreach (Component c in g.transform.ComponentsInChildren(type, true)) if (!l.Contains(c)) l.Add(c);
				}
				else if (g != null && type.IsInstanceOfType(g)) foreach (Transform t in g.transform.SelfAndDescendants()) l.Add(t.gameObject);
				else if (type.IsInstanceOfType(o)) l.Add(o);
			}
			System.Array a = System.Array.CreateInstance(type, l.Count);
			for (int i = 0; i < l.Count; i++) a.SetValue(l[i], i);
			return (Object[])a;
		}
		/// <summary>
		/// Does nothing here, whereas Unity frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object o) { }
		/// <summary>
		/// Runs a garbage collection and returns an operation that is already done, where Unity
		/// unloads the assets in the background.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { GC.Collect(); return new AsyncOperation { done = true }; }
	}

	public sealed class QualityLevel
	{
		public const int Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5;
		readonly int value;
		QualityLevel(int v) { value = v; }
		public static implicit operator int(QualityLevel q) { return q.value; }
		public static implicit operator QualityLevel(int v) { return new QualityLevel(v); }
		public override string ToString() { return value.ToString(); }
	}

	public static class QualitySettings
	{
		static int level = 3;
		public static string[] names = { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" };
		public static int antiAliasing;
		public static int vSyncCount;
		public static int pixelLightCount = 1;
		public static int masterTextureLimit;
		public static float shadowDistance = 40;
		public static float lodBias = 1;
		public static QualityLevel currentLevel { get { return level; } set { level = Mathf.Clamp((int)value, 0, names.Length - 1); } }
		public static int GetQualityLevel() { return level; }
		public static void SetQualityLevel(int index) { level = Mathf.Clamp(index, 0, names.Length - 1); }
		/// <summary>
		/// applyExpensiveChanges is ignored, and no level change touches antiAliasing,
		/// shadowDistance or the other fields. In Unity each quality level carries its own values
		/// for these.
		/// </summary>
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { SetQualityLevel(index); }
		public static void IncreaseLevel() { SetQualityLevel(level + 1); }
		public static void DecreaseLevel() { SetQualityLevel(level - 1); }
	}

	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor;
		public static float fogDensity;
		public static float fogStartDistance, fogEndDistance = 300;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color ambientLight;
		public static Material skybox;
	}

	public static class Profiler
	{
		public static bool enabled;
		// an estimate of an object's size in memory, from what it holds
		public static int GetRuntimeMemorySize(Object o)
		{
			if (!o) return 0;
			// Unity reports the object's real native size; these are rough figures instead, so a
			// 4x4 placeholder texture counts as 4*4*4 = 64 bytes.
			if (o is Texture2D) { Texture2D t = (Texture2D)o; return t.width * t.height * 4; }
			if (o is Mesh) { Mesh m = (Mesh)o; return m.vertexCount * 32 + m.triangles.Length * 2; }
			if (o is AudioClip) { AudioClip a = (AudioClip)o; return (int)(a.length * a.frequency * a.channels * 2); }
			return 64;
		}
		public static uint GetMonoUsedSize() { return (uint)GC.GetTotalMemory(false); }
		/// <summary>
		/// Same figure as GetMonoUsedSize. In Unity the heap size is the reserved heap, which can
		/// be larger than what is used.
		/// </summary>
		public static uint GetMonoHeapSize() { return (uint)GC.GetTotalMemory(false); }
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type t) { m_Type0 = t; }
		public RequireComponent(Type t, Type t1) { m_Type0 = t; m_Type1 = t1; }
		public RequireComponent(Type t, Type t1, Type t2) { m_Type0 = t; m_Type1 = t1; m_Type2 = t2; }
	}
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } public AddComponentMenu(string menu, int order) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class DisallowMultipleComponent : Attribute { }
	/// <summary>
	/// These attributes throw their arguments away, so unlike Unity's they hold no min, max or text
	/// to read back.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string t) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } public SpaceAttribute(float h) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class MultilineAttribute : Attribute { public MultilineAttribute() { } public MultilineAttribute(int l) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string n) { } }
}
