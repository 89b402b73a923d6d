using UnityEngine;

using Welrinor;

/// <summary>
/// Blocks input through the dialog canvas for as long as this object stays enabled.
/// </summary>
public class BlockAllCanvas : MonoBehaviour
{
	// on enable -> block all input
    void OnEnable()
    {
        // Show and Hide are paired with the enable and disable lifetime, so each Show gets one
        // Hide.
        DialogCanvasUI.Instance.Show();
    }

	// on disable -> unblock all input
    void OnDisable()
    {
        DialogCanvasUI.Instance.Hide();
    }
}
