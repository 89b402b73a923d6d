// Stand-in for Unity's UnityEngine.Debug (engine stand-in): one line per message on standard error, passed on to the
// log callback registered with Application.
using System;

namespace UnityEngine
{
	public enum LogType { Error, Warning, Log, Exception }

	public static class Debug
	{
		[ThreadStatic] static bool inCallback;

		static void Write(LogType type, string message, string stackTrace = "")
		{
			// Unlike Unity, newlines become spaces, including in the text the log callback gets.
			message = (message ?? "Null").Replace('\n', ' ');
			Console.Error.WriteLine(type == LogType.Log ? message : type + ": " + message);
			Application.LogCallback cb = Application.logCallback;
			if (cb == null || inCallback)
				return;
			inCallback = true;
			try
			{
				cb(message, stackTrace, type);
			}
			finally
			{
				inCallback = false;
			}
		}

		public static void Log(object message) { Write(LogType.Log, message?.ToString()); }
		public static void LogWarning(object message) { Write(LogType.Warning, message?.ToString()); }
		public static void LogError(object message) { Write(LogType.Error, message?.ToString()); }
		public static void LogException(Exception exception)
		{
			string at = exception.StackTrace?.Split('\n')[0].Trim();
			Write(LogType.Exception, exception.GetType().Name + ": " + exception.Message + (at != null ? " " + at : ""), exception.StackTrace ?? "");
		}
	}
}
