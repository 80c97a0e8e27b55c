/*
 * Republishes each message Unity reports through Application.logMessageReceived as a
 * UnityGlobalLog on one shared UniRx subject. The static constructor hooks the handler the first
 * time the class is used, so Listener subscribers only see messages logged after that point.
 */
using System;
using UnityEngine;
using UniRx;

namespace Modules.Devkit
{
	public class UnityGlobalLog
	{
		public UnityGlobalLog(string condition, string stackTrace, LogType logType)
		{
			Condition = condition;
			StackTrace = stackTrace;
			LogType = logType;
		}

		public string Condition { get; private set; }
		public string StackTrace { get; private set; }
		public LogType LogType { get; private set; }
	}

	public static class ApplicationLogCallback
	{
		static readonly Subject<UnityGlobalLog> publisher;
		static Application.LogCallback callback;


		static ApplicationLogCallback()
		{
			publisher = new Subject<UnityGlobalLog> ();

			if (callback == null) {
				callback = (condition, stackTrace, type) => {
					publisher.OnNext (new UnityGlobalLog (condition, stackTrace, type));
				};
			}

			Application.logMessageReceived += callback;
		}


		public static IObservable<UnityGlobalLog> Listener {
			// AsObservable hides the subject, so callers can subscribe but cannot push values.
			get { return publisher.AsObservable (); }
		}
	}
}
