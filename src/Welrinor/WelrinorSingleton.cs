using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// One instance of T for the whole application (the pattern GoldManager writes out by hand):
	/// Instance finds the scene's object or creates one, kept across scenes; a second copy destroys
	/// itself. Once the application quits, Instance gives null instead of creating a new object.
	/// </summary>
	public class WelrinorSingleton<T> : MonoBehaviour where T : MonoBehaviour
	{
		static T instance;
		static bool applicationIsQuitting;

		public static T Instance
		{
			get
			{
				if (applicationIsQuitting)
					return null;
				if (instance == null)
					instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return !applicationIsQuitting && instance != null; }
		}

		protected virtual void Awake()
		{
			if (instance != null && instance != this)
			{
				Destroy(gameObject);
				return;
			}
			instance = this as T;
			DontDestroyOnLoad(gameObject);
		}

		protected virtual void OnDestroy()
		{
			if (instance == this)
				instance = null;
		}

		protected virtual void OnApplicationPause(bool paused)
		{
			if (paused)
				Save();
		}

		protected virtual void OnApplicationQuit()
		{
			Save();
			applicationIsQuitting = true;
		}

		/// <summary>
		/// Called when the application pauses or quits; subclasses store their state here.
		/// </summary>
		protected virtual void Save()
		{
		}
	}
}
