// Stand-in for the Unity engine's runtime services: Time, Input, Screen, Application, Debug,
// Resources, JsonUtility, SceneManager, RenderSettings, Physics, Gizmos and the Android Java bridge.
// The player (stubs/Player.cs) sets the input and the screen; nothing is rendered.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FRAME = 1 / 60f;
		internal static float s_DeltaTime = FRAME, s_FixedTime;
		internal static bool s_InFixed;

		public static float time { get; internal set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		// Inside FixedUpdate, deltaTime is the fixed step, as in Unity.
		public static float deltaTime { get { return s_InFixed ? fixedDeltaTime : s_DeltaTime; } }
		public static float smoothDeltaTime { get { return deltaTime; } }
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Moved }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
		public Quaternion attitude = Quaternion.identity;
	}

	public static class Input
	{
		internal static readonly List<Touch> s_Touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();

		public static Gyroscope gyro { get; } = new Gyroscope();
		public static Vector3 acceleration { get; }
		public static int touchCount { get { return s_Touches.Count; } }

		public static Touch GetTouch(int index) { return s_Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }

		// A key is down for one frame only.
		internal static void EndFrame()
		{
			s_KeysDown.Clear();
		}
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 640;
		public static int height { get; private set; } = 1136;
		public static int sleepTimeout { get; set; }
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			orientation = height >= width ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		static string s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Game");

		public static int targetFrameRate { get; set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }

		// A test sets its own folder here.
		public static string persistentDataPath {
			get { Directory.CreateDirectory(s_PersistentDataPath); return s_PersistentDataPath; }
			set { s_PersistentDataPath = value; }
		}
	}

	public class Logger
	{
		public bool logEnabled = true;
	}

	public static class Debug
	{
		public static Logger unityLogger { get; } = new Logger();

		public static void Log(object message)
		{
			if (unityLogger.logEnabled) {
				Console.WriteLine(message);
			}
		}

		public static void LogError(object message)
		{
			if (unityLogger.logEnabled) {
				Console.Error.WriteLine(message);
			}
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		// A placeholder asset of stubs/Scenes.cs, else a .txt or .png file under the data path's
		// Resources folder, else null.
		public static Object Load(string path)
		{
			if (s_Loaded.TryGetValue(path, out Object asset)) {
				return asset;
			}
			asset = Scenes.Asset(path);
			if (asset != null) {
				return s_Loaded[path] = asset;
			}
			string file = Path.Combine(Application.dataPath, "Resources", path);
			string name = Path.GetFileName(path);
			if (File.Exists(file + ".txt")) {
				return new TextAsset { name = name, text = File.ReadAllText(file + ".txt") };
			}
			if (File.Exists(file + ".png")) {
				return new Sprite { name = name };
			}
			return null;
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path) as T;
		}
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_Options = new JsonSerializerOptions { IncludeFields = true };

		public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), s_Options); }
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_Options); }
	}

	public static class RenderSettings
	{
		public static Material skybox { get; set; }
	}

	// Nothing is simulated, so there is nothing for a ray to hit.
	public static class Physics
	{
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) { return false; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawSphere(Vector3 center, float radius) { }
	}

	public static class AndroidJNIHelper
	{
		public static bool debug { get; set; }
	}

	// Calls go to the static methods of the stand-in class named by the Java class name's last
	// segment (stubs/AdBusiness.cs).
	public class AndroidJavaObject : IDisposable
	{
		readonly Type m_Class;

		public AndroidJavaObject(string className)
		{
			m_Class = Type.GetType(className.Substring(className.LastIndexOf('.') + 1), true);
		}

		public void CallStatic(string methodName, params object[] args)
		{
			m_Class.GetMethod(methodName).Invoke(null, args);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			return (T)m_Class.GetMethod(methodName).Invoke(null, args);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The scene is built from stubs/Scenes.cs at the end of the frame.
		public static void LoadScene(string sceneName)
		{
			Engine.s_PendingScene = sceneName;
		}
	}
}
