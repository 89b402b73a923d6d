/*
 * Destroys its own object on enable when the ManaManager level exceeds maxLevel: level 6 is
 * removed, level 5 stays.
 */
using UnityEngine;
using Welrinor;

public class LevelDestroyer : MonoBehaviour
{
    public int maxLevel = 5;

    void OnEnable()
    {
        if (ManaManager.Instance.Level > maxLevel)
        {
            Destroy(gameObject);
        }
    }
}
