/*
 * Keeps the AspectRatioFitter's ratio equal to the width-to-height ratio of the Image's current
 * sprite. Enabling the component or any app data change only marks a refresh. The next Update
 * recomputes the ratio, so several changes in one frame cost one recalculation.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

[RequireComponent (typeof (Image), typeof (AspectRatioFitter))]
[ExecuteInEditMode]
public class SetAspectRatio : MonoBehaviour {
    private Image          myImage;
    private AspectRatioFitter myFitter;

    private float existingRatio;
    private bool triggerRefresh;

    void Awake() {
        myImage  = GetComponent <Image>();
        myFitter = GetComponent <AspectRatioFitter>();

        // Subscribed in Awake and removed in OnDestroy, so refreshes are still queued while the
        // object is disabled.
        AppData.OnAppDataChanged += QueueRefresh;
    }

    void OnDestroy() {
        AppData.OnAppDataChanged -= QueueRefresh;
    }

    void OnEnable() {
        QueueRefresh();
    }

    public void QueueRefresh() {
        triggerRefresh = true;
    }

    void Update() {
        if(triggerRefresh) {
            Refresh();
            triggerRefresh = false;
        }
    }

    protected void Refresh() {
        var sprite = WelrinorUILib.GetImageSprite(myImage);
        if(sprite != null) {
            // A 200 by 100 sprite rect gives a ratio of 2; the fitter is written only when this
            // differs from the last value applied.
            float newRatio = sprite.rect.width / sprite.rect.height;
            if(newRatio != existingRatio) {
                myFitter.aspectRatio = newRatio;
                existingRatio = newRatio;
            }
        }

    }
}
