/*
 * Loads the loader scene when no AdvManager instance exists yet.
 */
using UnityEngine;
using Welrinor;

public class DummyLoader : MonoBehaviour 
{
    void Awake()
    {
        if(!AdvManager.HasInstance)
            Application.LoadLevel(Constants.Levels.LOADER);
    }
}
