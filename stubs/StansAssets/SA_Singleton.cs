// Stand-in for Stan's Assets' SA_Singleton<T> and SAC_Singleton<T>: instance creates a kept GameObject with T on first use.
using UnityEngine;

public abstract class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}

	public static bool HasInstance { get { return _instance != null; } }
}

public abstract class SAC_Singleton<T> : SA_Singleton<T> where T : MonoBehaviour {}
