using UnityEngine;

/// <summary>
/// The studio's log: writes through Debug.Log, LogWarning and LogError, skipping messages below the
/// level set (everything is written until a level is set). The context is accepted as Debug.Log's
/// is, and not printed.
/// </summary>
public static class WelrinorLog
{
	public enum LoggingLevel
	{
		Dbg, INFO, Warn, Error
	}

	static LoggingLevel level = LoggingLevel.Dbg;

	public static void SetLoggingLevel(LoggingLevel value)
	{
		level = value;
	}

	public static void Dbg(object message)
	{
		if (level <= LoggingLevel.Dbg)
			Debug.Log(message);
	}

	public static void Info(object message, Object context = null)
	{
		if (level <= LoggingLevel.INFO)
			Debug.Log(message);
	}

	public static void Warn(object message, Object context = null)
	{
		if (level <= LoggingLevel.Warn)
			Debug.LogWarning(message);
	}

	public static void Error(object message, Object context = null)
	{
		Debug.LogError(message);
	}

	public static void Exception(System.Exception exception, Object context = null)
	{
		Debug.LogError(exception);
	}
}
