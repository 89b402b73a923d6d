/*
 * Sets its AspectRatioFitter so this rect matches the target Image's shape grown by a border on
 * each side. The border comes from a linked SetBorder, or is zero when none is linked. Refreshes
 * are queued on enable or on resize and run in Update.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

[RequireComponent (typeof (AspectRatioFitter))]
[ExecuteInEditMode]
public class SetTargetAspectRatio : MonoBehaviour {
    public SetBorder borderValueObj;
    public Image targetImage;
    private bool triggerRefresh;

    private AspectRatioFitter myFitter;

    private float existingRatio;

	public void QueueRefresh() {
		triggerRefresh = true;
	}
	
    void Awake() {
        myFitter = GetComponent <AspectRatioFitter>();
    }
    void OnEnable() {
        QueueRefresh();
    }
    void OnRectTransformDimensionsChange() {
        QueueRefresh ();
    }
	// Update is called once per frame
	void Update () {
		if(triggerRefresh) {
			Refresh();
			triggerRefresh = false;
		}
	}
	protected void Refresh() {
        if(targetImage != null ) {
            Rect targetRect = targetImage.GetPixelAdjustedRect();
            float border = 0.0f;
            if(borderValueObj != null) {
                border = borderValueObj.border;
            }
            // The border is added on both sides of each dimension: a 300 by 100 target with border
            // 50 gives 400 / 200 = 2, against 3 with no border.
            float newRatio = (targetRect.width + 2 * border)/ (targetRect.height + 2 * border);
            if(newRatio != existingRatio) {
                myFitter.aspectRatio = newRatio;
                existingRatio = newRatio;
            }
        }
	}
}
