using UnityEngine;

namespace Welrinor
{
	/// <summary>
	/// A CanvasUI of which a scene holds one: the latest that woke is the instance; a blank one is
	/// created when the scene has none. Subclasses set themselves up in Initialize, run from Awake.
	/// </summary>
	public class CanvasUISingletonSafe<T> : CanvasUI where T : CanvasUI
	{
		static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return instance;
			}
		}

		public static bool HasInstance
		{
			get { return instance != null; }
		}

		protected new void Awake()
		{
			base.Awake();
			instance = this as T;
			Initialize();
		}

		protected virtual void Initialize()
		{
		}
	}
}
