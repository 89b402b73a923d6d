using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// The singleton of one scene: set when its object wakes, gone when the scene unloads; never
	/// created.
	/// </summary>
	public class WelrinorSingletonScene<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				return instance;
			}
		}

		protected virtual void Awake()
		{
			instance = this as T;
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
				instance = null;
		}
	}
}
