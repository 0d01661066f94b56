// Stands in for Unity's Application, Time, Debug, Screen, Input and device queries.
using System;
using System.Collections.Generic;
using StandIn;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Assert = 1,
		Warning = 2,
		Log = 3,
		Exception = 4,
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	public enum SystemLanguage
	{
		Chinese = 6,
		English = 10,
		Japanese = 22,
		Korean = 23,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		static bool s_reporting;

		/// <summary>
		/// Fixed values whatever the host, unlike Unity, which reports the device and settings it
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage => SystemLanguage.Korean;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => false;
		public static string productName => "Game";
		public static string version => "1.0";
		public static string dataPath => AppContext.BaseDirectory.TrimEnd('/', '\\');
		public static string persistentDataPath => System.IO.Path.GetFullPath(".prefs");
		public static string temporaryCachePath => System.IO.Path.GetTempPath();
		public static int targetFrameRate { get; set; }
		public static bool runInBackground { get; set; }
		public static int loadedLevel => Engine.LoadedScene;
		public static string loadedLevelName => Engine.LoadedSceneName;
		public static int levelCount => Engine.SceneCount;

		public static void LoadLevel(int index)
		{
			Engine.RequestLoad(index, false);
		}

		public static void LoadLevel(string name)
		{
			Engine.RequestLoad(Engine.SceneIndex(name), false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Engine.RequestLoad(index, false);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			return Engine.RequestLoad(Engine.SceneIndex(name), false);
		}

		public static void Quit()
		{
			Engine.ApplicationQuit();
		}

		/// <summary>
		/// Only logs the request; Unity opens the address in the system browser.
		/// </summary>
		public static void OpenURL(string url)
		{
			Debug.Log("[engine] OpenURL " + url);
		}

		/// <summary>
		/// Only logs; Unity writes the image to the file.
		/// </summary>
		public static void CaptureScreenshot(string filename)
		{
			Debug.Log("[engine] CaptureScreenshot " + filename);
		}

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			// What a log handler logs itself is printed but not handed back to the handlers.
			if (s_reporting)
				return;
			s_reporting = true;
			try
			{
				logMessageReceived?.Invoke(condition, stackTrace, type);
			}
			catch (Exception e)
			{
				Console.WriteLine("[Exception] in a log handler: " + e);
			}
			finally
			{
				s_reporting = false;
			}
		}

		internal static void ResetEvents()
		{
			logMessageReceived = null;
		}
	}

	public static class Time
	{
		public static float deltaTime => Engine.FrameTime;
		public static float unscaledDeltaTime => Engine.FrameTime;
		public static float fixedDeltaTime => Engine.FrameTime;
		public static float smoothDeltaTime => Engine.FrameTime;
		public static float time => Engine.s_time;
		public static float unscaledTime => Engine.s_time;
		public static float timeSinceLevelLoad => Engine.s_time;
		public static float realtimeSinceStartup => Engine.s_time;
		public static int frameCount => Engine.FrameCount;
		/// <summary>
		/// Stored but never applied: deltaTime, time and the other readings equal their unscaled
		/// forms here, while Unity scales them by timeScale.
		/// </summary>
		public static float timeScale { get; set; } = 1f;
	}

	public static class Debug
	{
		public static bool isDebugBuild => true;

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.WriteLine(type == LogType.Log ? text : "[" + type + "] " + text);
			Application.Report(text, "", type);
		}

		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));

		public static void LogException(Exception exception)
		{
			string text = exception.GetType().Name + ": " + exception.Message;
			Console.WriteLine("[Exception] " + text + "\n" + exception.StackTrace);
			Application.Report(text, exception.StackTrace ?? "", LogType.Exception);
		}

		public static void Assert(bool condition)
		{
			if (!condition)
				Write(LogType.Assert, "Assertion failed");
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public static class SystemInfo
	{
		public static string deviceName => Environment.MachineName;
		public static string deviceUniqueIdentifier => Environment.MachineName;
		public static string deviceModel => "stand-in";
		public static string operatingSystem => Environment.OSVersion.ToString();
	}

	public struct LayerMask
	{
		static readonly List<string> s_layers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };

		public int value;

		// Layers the project names are numbered from 8 in order of first use, as in a project's tag manager.
		public static int NameToLayer(string layerName)
		{
			// An unknown name is added as a new layer, unlike Unity, which returns -1 for it.
			int i = s_layers.IndexOf(layerName);
			if (i < 0 && s_layers.Count < 32)
			{
				s_layers.Add(layerName);
				i = s_layers.Count - 1;
			}
			return i;
		}

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < s_layers.Count ? s_layers[layer] : "";
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0)
					mask |= 1 << l;
			}
			return mask;
		}

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new LayerMask { value = value };
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		F8 = 289,
	}

	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	// No touch screen; a key the host presses (Engine.PressKey) is down, held and up within the next frame.
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_pressed = new HashSet<KeyCode>();

		public static int touchCount => 0;
		public static Vector3 mousePosition => Vector3.zero;
		public static bool GetKey(KeyCode key) => s_pressed.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_pressed.Contains(key);
		public static bool GetKeyUp(KeyCode key) => s_pressed.Contains(key);
		public static bool GetMouseButton(int button) => false;
		public static bool GetMouseButtonDown(int button) => false;
		public static bool GetMouseButtonUp(int button) => false;
		public static Touch GetTouch(int index) => new Touch();
	}

	public static class Caching
	{
		public static bool ready => true;
		public static long maximumAvailableDiskSpace { get; set; } = long.MaxValue;
		public static bool CleanCache() => true;
	}

	// The stand-in never crashes natively, so there is no report to send.
	public sealed class CrashReport
	{
		public string text { get; private set; }
		public DateTime time { get; private set; }

		public static CrashReport lastReport => null;
		public static CrashReport[] reports => new CrashReport[0];

		public static void RemoveAll()
		{
		}
	}
}
