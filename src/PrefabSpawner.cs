/*
 * Instantiates prefabs under one or more anchor transforms and manages their lifetime, either
 * reusing them by reactivation or creating new ones. Spawn decides from killType and the held
 * array whether existing instances can be woken again. Otherwise it calls SpawnPrefabs, which
 * creates one instance of each chosen prefab under each parent and attaches a SelfDestroy timer
 * and a SetParticleSortingLayer. With autoSpawnStopWithEnable set, enabling and disabling this
 * component start and stop the effect. Stop destroys or deactivates the held instances to match
 * killType.
 */
using UnityEngine;

using Welrinor;

[RequireComponent(typeof(Transform))]
public class PrefabSpawner : MonoBehaviour {
	/// <summary>
	/// ALL spawns every prefab in prefabToSpawn; ANY spawns a single one picked at random.
	/// </summary>
	public enum SpawnType {
		ALL,
		ANY
	}
    
	public SpawnType spawnType;
	public GameObject[] prefabToSpawn;
    public SelfDestroy.KillType killType;
    public bool autoSpawnStopWithEnable;
    public Transform[] spawnPositions;
    public bool destroyFromSetting;

    /// <summary>
    /// Instances from the last spawn, in the order SpawnPrefabs fills them; null until the first
    /// Spawn.
    /// </summary>
    private GameObject[] myObjs;

    public float maxLife = 5.0f;

    void Awake() {
        // With destroyFromSetting set, the whole object is removed when the user has animations
        // turned off.
        if(destroyFromSetting && !WelrinorSetting.Instance.userSetting.animationOn) {
            Destroy(gameObject);
        }
    }

    void OnEnable() {
        if(autoSpawnStopWithEnable) {
            Spawn();
        }
    }
    void OnDisable() {
        if(autoSpawnStopWithEnable) {
            Stop();
        }
    }

    public void Spawn() {
        bool needsNewSpawn = false;

        if(myObjs != null && myObjs.Length > 0) {
            // In DESTROY mode the held instances are never reused, so this branch always spawns
            // fresh copies.
            if(killType == SelfDestroy.KillType.DESTROY) {
                needsNewSpawn = true;
            } else if(killType == SelfDestroy.KillType.DEACTIVATE) {
                // In DEACTIVATE mode the held instances are reused unless any of them has been
                // destroyed; then all are cleared and the whole set is spawned again.
                foreach(GameObject go in myObjs) {
                    if(go == null) {
                        Clear();
                        needsNewSpawn = true;
                        break;
                    }
                }
            }
        } else {
            needsNewSpawn = true;
        }
        if(needsNewSpawn) {
            if(spawnType == SpawnType.ALL) {
                if(spawnPositions == null || spawnPositions.Length == 0) {
                    // Without configured spawn positions the spawner's own transform is the only
                    // parent, so ALL yields one instance per prefab.
                    myObjs = SpawnPrefabs(prefabToSpawn, new Transform[]{ transform }, killType, maxLife);
                } else {
                     myObjs = SpawnPrefabs(prefabToSpawn, spawnPositions, killType, maxLife);
                }
            } else if(spawnType == SpawnType.ANY) {
                if(spawnPositions == null || spawnPositions.Length == 0) {
                    // ANY wraps one random prefab in a one-element array, giving one instance per
                    // spawn position.
                    myObjs = SpawnPrefabs(new GameObject[]{ WelrinorRandom.pickRandom(prefabToSpawn) }, new Transform[]{ transform }, killType, maxLife);
                } else {
                     myObjs = SpawnPrefabs(new GameObject[]{ WelrinorRandom.pickRandom(prefabToSpawn) }, spawnPositions, killType, maxLife);
                }
            }
        } else {
            foreach(GameObject go in myObjs) {
                if(go != null) {
                    // The SelfDestroy life is reset to maxLife before reactivating, so the
                    // deactivate timer restarted by its OnEnable uses the current value.
                    go.GetComponent<SelfDestroy>().life = maxLife;
                    go.SetActive(true);
                }
            }
        }
    }

    public void Stop() {
        if(myObjs == null) {
            return;
        }

        if(killType == SelfDestroy.KillType.DESTROY) {
            foreach(GameObject go in myObjs) {
                if(go != null) {
                    Destroy(go);
                }
            }
        } else if(killType == SelfDestroy.KillType.DEACTIVATE) {
            foreach(GameObject go in myObjs) {
                if(go != null) {
                    go.SetActive(false);
                }
            }
        }
    }

    public void Clear() {
        foreach(GameObject go in myObjs) {
                if(go != null) {
                    Destroy(go);
                }
        }
    }

    public static GameObject SpawnPrefab(GameObject prefabToSpawn, Transform parent, SelfDestroy.KillType killType = SelfDestroy.KillType.DESTROY, float maxLife = 5.0f) {
        // Created at the world origin with no rotation and then parented with worldPositionStays
        // false, so the instance sits at the parent's origin with the parent's orientation.
        GameObject go = (GameObject)Instantiate(prefabToSpawn, Vector3.zero, Quaternion.identity);
        go.transform.SetParent(parent, false);

        SelfDestroy mSD = go.AddComponent<SelfDestroy>();
        mSD.life = maxLife;
        go.AddComponent<SetParticleSortingLayer>();
        mSD.killType = killType;
        return go;

    }
    public static GameObject[] SpawnPrefabs(GameObject[] prefabsToSpawn, Transform[] parents, SelfDestroy.KillType killType = SelfDestroy.KillType.DESTROY, float maxLife = 5.0f) {
        // One slot per prefab and parent pair; 2 prefabs and 3 parents give 6 instances, filled as
        // prefab 0 under parents 0 to 2, then prefab 1 under parents 0 to 2.
        GameObject[] res = new GameObject[prefabsToSpawn.Length * parents.Length];
        int count = 0;
        foreach(GameObject go in prefabsToSpawn) {
                foreach(Transform parent in parents) {
                    res[count++] = SpawnPrefab(go, parent, killType, maxLife);
                }
        }
        return res;
    }
}
