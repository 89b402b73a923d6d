// Stand-in for Anti-Cheat Toolkit's detectors: nothing to detect here, so they never call back.
using System;

namespace CodeStage.AntiCheat.Detectors
{
	public static class SpeedHackDetector
	{
		public static void StartDetection(Action callback, float interval, int maxFalsePositives, int coolDown) { }
	}

	public static class ObscuredCheatingDetector
	{
		public static void StartDetection(Action callback) { }
	}
}
