using UnityEngine;

namespace Welrinor
{
	public class NonAndroidOnly : MonoBehaviour
	{
		/// <summary>
		/// Destroys its object as soon as it wakes on Android, after logging the object's name.
		/// </summary>
		void Awake()
		{
			if (gameObject != null && Application.platform == RuntimePlatform.Android) {
				WelrinorLog.Error(gameObject.name + " is destroying");
				Destroy(gameObject);
			}
		}
	}
}
