/*
 * Every frame, shows the skip button only while the host canvas allows skipping and the trainer is
 * active and speaking; without a host canvas the last state stays.
 */
using UnityEngine;

public class SkipVisibility : MonoBehaviour
{
    public GameObject skipButton;
    public MenuTrainer menuTrainer;

    void Update()
    {
        if (HostCanvas.HasInstance)
        {
            skipButton.gameObject.SetActive(HostCanvas.Instance.CanSkip() &&
                menuTrainer.isActiveAndEnabled &&
                menuTrainer.isSpeaking);
        }
    }
}
