/*
 * Keeps this object's CanvasGroup registered with AdvManager while enabled, so ads lock its input.
 */
using UnityEngine;
using Welrinor;

[RequireComponent (typeof(CanvasGroup))]
public class RegisterAdvManager : MonoBehaviour
{
    private CanvasGroup cg;

    private void Awake ()
    {
		cg = GetComponent<CanvasGroup> ();
	}

    void OnEnable ()
    {
		AdvManager.Instance.AddCanvasGroup (cg);
	}

    void OnDisable ()
    {
		// The HasInstance check lets a disable during teardown skip a missing manager.
		if (AdvManager.HasInstance)
		{
			AdvManager.Instance.RemoveCanvasGroup (cg);
		}
	}
}
