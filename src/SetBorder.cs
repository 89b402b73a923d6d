/*
 * Insets a RectTransform from its anchors by border units, on all four sides or only at the top
 * when setHeaderOnly is set. Changes are batched through a flag that Update applies.
 */
using UnityEngine;
using UnityEngine.UI;

using Welrinor;

[RequireComponent (typeof (RectTransform))]
[ExecuteInEditMode]
public class SetBorder : MonoBehaviour {
    public float border = 100.0f;
    private RectTransform rt;
    public bool setHeaderOnly;

    private bool triggerRefresh;

    void Awake() {
        rt = GetComponent <RectTransform>();
    }

    void OnRectTransformDimensionsChange() {
        QueueRefresh ();
    }

    void OnEnable() {
        QueueRefresh ();
    }

    public void SetNewBorder(float val) {
        border = val;
        QueueRefresh ();
    }


    public void QueueRefresh() {
        triggerRefresh = true;
    }

    void Update() {
        if (triggerRefresh) {
            if (setHeaderOnly) {
                // offsetMax is the top-right corner offset, so a negative y lowers the top edge;
                // with border 100 the top moves down 100 while the other edges stay flush.
                rt.offsetMax = new Vector2 (0, -border);
                rt.offsetMin = new Vector2 (0, 0);
            } else {
                // Both corners move inward by border, so the rect shrinks by twice the border in
                // width and height.
                rt.offsetMax = new Vector2 (-border, -border);
                rt.offsetMin = new Vector2 (border, border);
            }
            triggerRefresh = false;
        }
    }
}
