// Stand-in for Unity's UnityEngine.Input (engine stand-in): no touches or tilt; a key pressed by Engine.PressKey is down for one frame.
namespace UnityEngine
{
	public enum KeyCode { Escape = 27 }

	public static class Input
	{
		public static bool simulateMouseWithTouches { get; set; } = true;
		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static bool GetKey(KeyCode key) { return Engine.keysDown.Contains(key); }
	}
}
