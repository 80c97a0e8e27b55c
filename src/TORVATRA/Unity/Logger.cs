/*
 * Wraps one UniRx diagnostics logger under a fixed name so SDK code can log at debug, warning,
 * error and exception levels. Outside code can observe only this SDK's entries. Every method
 * forwards straight to the shared instance, and logStream filters the global listener by that same
 * name.
 */
using System;
using UniRx;
using UniRx.Diagnostics;
using UnityEngine;

namespace TORVATRA.Unity {
  /// DMMSDK用Logger
  /// ※UniRxのDiagnosticsを使用しています
  ///
  /// ■ログレベル
  /// Logからの呼び出しではログレベル：Debug
  /// LogWarningからの呼び出しではログレベル：Warning
  /// LogErrorからの呼び出しではログレベル：Error
  /// LogExceptionからの呼び出しではログレベル：Exception
  ///
  public static class Logger {
    private static readonly string NAME = "TORVATRA SDK Plugin";
    /// <summary>
    /// Created with NAME, so every entry it writes carries the logger name that logStream matches
    /// on.
    /// </summary>
    private static readonly UniRx.Diagnostics.Logger _logger = new UniRx.Diagnostics.Logger(NAME);

    public static IObservable<LogEntry> logStream {
      get {
        // Listener carries entries from every UniRx logger, and each get builds a new filtered
        // observable over it.
        var loggerStream = UniRx.Diagnostics.ObservableLogger.Listener;
        return loggerStream.Where(x => x.LoggerName == NAME);
      }
    }

    internal static void Log(object message, UnityEngine.Object context = default(UnityEngine.Object)) {
      _logger.Log(message, context);
    }

    internal static void LogFormat(string format, params object[] args) {
      _logger.LogFormat(format, args);
    }

    internal static void LogWarning(object message, UnityEngine.Object context = default(UnityEngine.Object)) {
      _logger.Warning(message, context);
    }

    internal static void LogWarningFormat(string format, params object[] args) {
      _logger.WarningFormat(format, args);
    }

    internal static void LogError(object message, UnityEngine.Object context = default(UnityEngine.Object)) {
      _logger.Error(message, context);
    }

    internal static void LogErrorFormat(string format, params object[] args) {
      _logger.ErrorFormat(format, args);
    }

    internal static void LogException(Exception exception, UnityEngine.Object context = default(UnityEngine.Object)) {
      _logger.Exception(exception, context);
    }
  }
}
