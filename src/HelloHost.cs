/*
 * Every five seconds, starting one second after Start, sets a randomly picked greeting trigger on
 * each child HostPrefab's animator, including inactive ones.
 */
using Welrinor;
using UnityEngine;

public class HelloHost : MonoBehaviour
{
    void Start() {
        InvokeRepeating("Trigger", 1, 5);
    }

	void Trigger() {

        var hosts = GetComponentsInChildren<HostPrefab>(true);
        foreach (var hostPrefab in hosts) {
            hostPrefab.hostAnimator.SetTrigger(WelrinorRandom.pickRandom(
               HostTriggerNames.None,
               HostTriggerNames.Hello, HostTriggerNames.Hello,
               HostTriggerNames.Talk, HostTriggerNames.Talk,
               HostTriggerNames.Hello
                ).ToString());
        }
    }
} 
