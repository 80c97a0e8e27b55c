// Stand-in for UnityEngine.Application (Unity engine): paths (persistentDataPath settable), platform, log events.
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		static string persistent;
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;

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
		public static string temporaryCachePath => Directory.CreateDirectory(Path.Combine(persistentDataPath, "cache")).FullName;
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool isShowingSplashScreen => false;

		public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
		// no browser page hosts the player
		public static void ExternalCall(string functionName, params object[] args) { }

		internal static void Report(string condition, LogType type) => logMessageReceived?.Invoke(condition, type == LogType.Exception ? condition : "", type);
	}
}
