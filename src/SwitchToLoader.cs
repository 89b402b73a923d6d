/*
 * In Awake, loads the loader scene when no FacebookManager instance exists yet.
 */
using UnityEngine;

public class SwitchToLoader : MonoBehaviour
{
    void Awake()
    {
        if (!FacebookManager.HasInstance)
        {
            Application.LoadLevel(Constants.Levels.LOADER);
        }
    }
}
