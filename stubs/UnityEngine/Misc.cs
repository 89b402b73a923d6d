// Stand-in for Unity's small helpers (SystemInfo, Caching, GUI, RectTransformUtility, StackTraceUtility, TextAnchor, TextGenerator): fixed values, no drawing.
using System;

namespace UnityEngine
{
	public enum DeviceType { Handheld }

	public static class SystemInfo
	{
		public static string deviceModel => "StandIn Phone";
		public static string deviceName => "standin";
		public static DeviceType deviceType => DeviceType.Handheld;
		public static string operatingSystem => "Android OS 6.0.1 / API-23 (stand-in)";
		public static int processorCount => Environment.ProcessorCount;
		public static int graphicsMemorySize => 512;
		public static int systemMemorySize => 2048;
	}

	public static class Caching
	{
		public static bool ready => true;
	}

	// Only called from OnGUI, which the stand-in never calls.
	public static class GUI
	{
		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
	}

	public static class RectTransformUtility
	{
		// No projection: the world point is the screen point.
		public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
		{
			worldPoint = screenPoint;
			return rect != null;
		}
	}

	public static class StackTraceUtility
	{
		public static string ExtractStackTrace() => Environment.StackTrace;
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class TextGenerator
	{
		public int fontSizeUsedForBestFit { get; set; }
	}
}
