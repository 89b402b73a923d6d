/*
 * Each time this object is enabled, it hides every host object and then activates one picked at
 * random.
 */
using UnityEngine;
using Welrinor;

public class ShowRandomHost : MonoBehaviour
{
    public GameObject[] hosts;

    void OnEnable()
    {
        // Reuses the hiding loop so a host from the last enable does not stay visible beside the
        // new pick.
        OnDisable();
        WelrinorRandom.pickRandom(hosts).SetActive(true);
    }

    void OnDisable()
    {
        if (this == null || hosts == null)
        {
            return;
        }

        foreach (var host in hosts)
        {
            if (host != null)
            {
                host.SetActive(false);
            }
        }
    }
}
