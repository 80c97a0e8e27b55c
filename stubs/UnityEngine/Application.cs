// Stand-in for UnityEngine.Application (Unity engine): paths (persistentDataPath settable), platform, log events.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
	public enum SystemLanguage { Chinese = 6, English = 10, French = 14, German = 15, Japanese = 22, Korean = 23, Spanish = 34, Unknown = 42 }

	public static class Application
	{
		static string persistent;
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		public static event LogCallback logMessageReceivedThreaded;
		public static event Action quitting;

		// the stand-in's data folder: set by the player or a test; a temp folder until then
		public static string persistentDataPath
		{
			get
			{
				if (persistent == null) persistent = Path.Combine(Path.GetTempPath(), "unity-persistent");
				Directory.CreateDirectory(persistent);
				return persistent;
			}
			set { persistent = value; PlayerPrefs.Reload(); }
		}
		public static string temporaryCachePath => Path.Combine(persistentDataPath, "cache");
		public static string dataPath => AppContext.BaseDirectory;
		public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isMobilePlatform => false;
		public static bool isFocused => true;
		public static bool isShowingSplashScreen => false;
		public static string version { get; set; } = "1.0.0";
		public static string unityVersion => "2018.4.0f1";
		public static string identifier => "com.example.game";
		public static string bundleIdentifier => identifier;
		public static string productName => "Game";
		public static string companyName => "Company";
		public static int targetFrameRate { get; set; } = 30;
		public static bool runInBackground { get; set; }
		public static SystemLanguage systemLanguage => SystemLanguage.Japanese;
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static bool isQuitting { get; private set; }

		public static void Quit() { isQuitting = true; quitting?.Invoke(); }
		public static void Quit(int exitCode) => Quit();
		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		// no browser page hosts the player
		public static void ExternalCall(string functionName, params object[] args) { }

		internal static void Report(string condition, string stackTrace, LogType type)
		{
			logMessageReceived?.Invoke(condition, stackTrace, type);
			logMessageReceivedThreaded?.Invoke(condition, stackTrace, type);
		}
	}
}
