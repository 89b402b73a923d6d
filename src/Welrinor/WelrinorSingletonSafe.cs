namespace Welrinor
{
	/// <summary>
	/// The singleton of an object placed in a scene with its inspector values (AudioManager,
	/// HeadingCanvas, WelrinorDialog...): the first one that wakes is kept across scenes, as their
	/// OnLevelWasLoaded handling expects, and a copy in a later scene destroys itself. It is created
	/// blank when no scene holds one.
	/// </summary>
	public class WelrinorSingletonSafe<T> : WelrinorSingleton<T> where T : UnityEngine.MonoBehaviour
	{
	}
}
