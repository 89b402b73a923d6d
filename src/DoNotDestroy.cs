using UnityEngine;
// DoNotDestroy.cs
// Sets a gameObject to not be destroyed when reloading scenes
// this is useful for game managers and other objects that
//  need to presist between levels.
public class DoNotDestroy : MonoBehaviour 
{	
	void Awake () {

		// This applies to the whole object and its children, so attach it to the root of whatever
		// must persist.
		DontDestroyOnLoad (this.gameObject);
	}
}
