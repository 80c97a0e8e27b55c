// Stand-in for UnityEngine.Debug (Unity engine): log lines go to stderr (and to Application.logMessageReceived).
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild => true;

		static void Write(LogType type, object message)
		{
			var text = message?.ToString() ?? "Null";
			Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Application.Report(text, type);
		}
		public static void Log(object message) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
	}
}
