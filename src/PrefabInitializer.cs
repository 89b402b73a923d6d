/*
 * Instantiates each prefab listed in prefabsToInit as a child of this object during Awake and
 * moves the spawned hierarchy onto the parent's layer; failures are logged, not thrown.
 */
using UnityEngine;

public class PrefabInitializer : MonoBehaviour
{
	public GameObject[] prefabsToInit;

	void Awake ()
	{
		if (prefabsToInit == null)
		{
			Debug.LogError (name + " : " + transform.parent.name + "  null Reference...");
			return;
		}
		foreach (var prefab in prefabsToInit)
		{
			GameObject g = SpawnPrefab (prefab, this.transform);
			if (g == null)
			{
				Debug.LogError (name + " : " + transform.parent.name + " Spawning null");
			}
		}
	}

	public static GameObject SpawnPrefab (GameObject prefabToSpawn, Transform parent)
	{
		if (prefabToSpawn == null)
		{
			Debug.LogError (" Spawning null");
			return null;
		}
		// The prefab is spawned at the origin, then SetParent with worldPositionStays false keeps
		// its own local position, rotation and scale under the parent.
		GameObject g = (GameObject)GameObject.Instantiate (prefabToSpawn, Vector3.zero, Quaternion.identity);
		if (g == null)
		{
			return null;
		}
		g.transform.SetParent (parent, false);
		// GetComponentsInChildren includes the root but skips inactive children, so those keep the
		// prefab's layer.
		var transforms = g.GetComponentsInChildren<Transform> ();
		foreach (var trans in transforms)
		{
			// set all child to parent's layer
			trans.gameObject.layer = parent.gameObject.layer;
		}
		return g;
	}
}
