using System;
using Welrinor;
using UnityEngine;

/// <summary>
/// Hides the HEading Canvas when the scene is left or otherwise destroyed.
/// The HeadingCanvas is a global destructive singleton except with this
/// logic, it will disable itself rather than destroy itself.
/// </summary>
[Obsolete("do not use")]
public class HeadingCanvasHide : MonoBehaviour
{
    /// <summary>
    /// Set on quit so that OnDisable during shutdown does not reach for a singleton that is being
    /// torn down.
    /// </summary>
    private bool quitting = false;

    void OnEnable() {
        HeadingCanvas.Instance.Hide();
    }

    void OnApplicationQuit() {
        quitting = true;
    }

    /// <summary>
    /// Restores the heading when this object goes away, so leaving the scene does not leave the bar
    /// hidden.
    /// </summary>
    void OnDisable() {
        Debug.LogWarning(gameObject.name + " HeadingCanvasHide.OnDisable");
        //If we are actually a singleton destructively being destroyed...
        if (HeadingCanvas.HasInstance && !this.quitting) { //Not on the application quitting.
            //Then instead of losing the original heading.  Just show it.
            HeadingCanvas.Instance.Show();
        }
    }
}
