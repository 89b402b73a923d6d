/*
 * Reloads the currently loaded scene by its build index.
 */
using UnityEngine;
using Welrinor;

public class LevelManager : WelrinorSingleton<LevelManager>
{
    public void Reload()
    {
        Application.LoadLevel(Application.loadedLevel);
    }
}
