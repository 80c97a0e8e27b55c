// Stand-in for UniRx.Diagnostics (Logger, ObservableLogger, LogEntry): a named logger whose entries go
// to the one ObservableLogger.Listener stream.
using System;
using UnityEngine;

namespace UniRx.Diagnostics
{
	public class LogEntry
	{
		public string LoggerName { get; private set; }
		public LogType LogType { get; private set; }
		public string Message { get; private set; }
		public UnityEngine.Object Context { get; private set; }
		public Exception Exception { get; private set; }

		public LogEntry(string loggerName, LogType logType, string message, UnityEngine.Object context = null, Exception exception = null)
		{
			LoggerName = loggerName;
			LogType = logType;
			Message = message;
			Context = context;
			Exception = exception;
		}
	}

	public static class ObservableLogger
	{
		static readonly Subject<LogEntry> listener = new Subject<LogEntry>();

		/// <summary>Every entry of every Logger.</summary>
		public static IObservable<LogEntry> Listener { get { return listener.AsObservable(); } }

		internal static void Publish(LogEntry entry) { listener.OnNext(entry); }
	}

	public class Logger
	{
		readonly string name;

		public Logger(string loggerName)
		{
			name = loggerName;
		}

		void Publish(LogType logType, object message, UnityEngine.Object context, Exception exception = null)
		{
			ObservableLogger.Publish(new LogEntry(name, logType, message == null ? "Null" : message.ToString(), context, exception));
		}

		public void Log(object message, UnityEngine.Object context = null) { Publish(LogType.Log, message, context); }
		public void LogFormat(string format, params object[] args) { Publish(LogType.Log, string.Format(format, args), null); }
		public void Warning(object message, UnityEngine.Object context = null) { Publish(LogType.Warning, message, context); }
		public void WarningFormat(string format, params object[] args) { Publish(LogType.Warning, string.Format(format, args), null); }
		public void Error(object message, UnityEngine.Object context = null) { Publish(LogType.Error, message, context); }
		public void ErrorFormat(string format, params object[] args) { Publish(LogType.Error, string.Format(format, args), null); }
		public void Exception(Exception exception, UnityEngine.Object context = null) { Publish(LogType.Exception, exception, context, exception); }
	}
}
