using UnityEngine;

using Welrinor;

public class BlockAllCanvas : MonoBehaviour
{
	// on enable -> block all input
    void OnEnable()
    {
        CanvasUISingletonSafe<DialogCanvasUI>.Instance.Show();
    }

	// on disable -> unblock all input
    void OnDisable()
    {
        CanvasUISingletonSafe<DialogCanvasUI>.Instance.Hide();
    }
}
