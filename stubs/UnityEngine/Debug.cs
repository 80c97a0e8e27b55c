// Stand-in for UnityEngine.Debug (Unity engine): log lines go to stderr.
using System;

namespace UnityEngine
{
	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild => true;
		public static bool developerConsoleVisible { get; set; }

		internal static void Write(LogType type, string text)
		{
			Console.Error.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
			Application.Report(text, type == LogType.Exception ? text : "", type);
		}
		public static void Log(object message) => Write(LogType.Log, message?.ToString() ?? "Null");
		public static void Log(object message, Object context) => Log(message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogFormat(Object context, string format, params object[] args) => Log(string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message?.ToString() ?? "Null");
		public static void LogWarning(object message, Object context) => LogWarning(message);
		public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogWarningFormat(Object context, string format, params object[] args) => LogWarning(string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message?.ToString() ?? "Null");
		public static void LogError(object message, Object context) => LogError(message);
		public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogErrorFormat(Object context, string format, params object[] args) => LogError(string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception.ToString());
		public static void LogException(Exception exception, Object context) => LogException(exception);
		public static void LogAssertion(object message) => Write(LogType.Assert, message?.ToString() ?? "Null");
		public static void Assert(bool condition) { if (!condition) LogAssertion("Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) LogAssertion(message); }
		public static void Assert(bool condition, string message) { if (!condition) LogAssertion(message); }
		public static void Assert(bool condition, object message, Object context) { if (!condition) LogAssertion(message); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void Break() { }
		public static void ClearDeveloperConsole() { }
	}
}
