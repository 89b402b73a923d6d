/*
 * On enable, activates either every entry of objList or one random entry, depending on spawnType;
 * on disable, deactivates every entry, skipping null slots.
 */
using UnityEngine;
using Welrinor;

public class AnyChild : MonoBehaviour 
{
	public GameObject[] objList;
	public SpawnType spawnType = SpawnType.ALL;

	public enum SpawnType
	{
		ALL,
		ANY
	}

	void OnEnable()
	{
		Debug.Log("--enabling--");
		// Deactivating everything first means ANY mode leaves only the picked object active.
		OnDisable();
		if(spawnType == SpawnType.ANY)
		{		
			Show(WelrinorRandom.pickRandom(objList), true);
		}
		else if(spawnType == SpawnType.ALL)
		{
			Show(objList, true);
		}
	}
	
	void OnDisable()
	{
		foreach(GameObject obj in objList)
		{
			Show(obj, false);
		}
	}

	void Show(GameObject obj, bool val)
	{
		if(obj != null)
		{
			obj.SetActive(val);
		}
	}

	void Show(GameObject[] objList,  bool val)
	{
		foreach(GameObject item in objList)
		{
			Show(item, val);
		}
	}
}
