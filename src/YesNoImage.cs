/*
 * Shows a yes, no or progress sprite on its Image, or hides the Image for NONE, and keeps the last
 * value set.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[RequireComponent(typeof(Image))]
public class YesNoImage : MonoBehaviour
{
    Image img;

    public YesNoValue value;

    public enum YesNoValue
    {
        NONE,
        YES,
        NO,
        PROGRESS,
    }

    public Sprite yes;
    public Sprite no;
    public Sprite progress;

    void Awake()
    {
        img = GetComponent<Image>();
    }

    public void Set(YesNoValue value)
    {
        this.value = value;
        // Set can run before Awake, such as on an object not yet activated, so the Image is
        // fetched here on demand.
        if (img == null)
        {
            Awake();
        }
        // Enabled first so any value after NONE shows again; only NONE turns it off.
        img.enabled = true;
        switch (value)
        {
            case YesNoValue.NONE:
                img.enabled = false;
                break;
            case YesNoValue.YES:
                img.sprite = yes;
                break;
            case YesNoValue.NO:
                img.sprite = no;
                break;
            case YesNoValue.PROGRESS:
                img.sprite = progress;
                break;
        }
    }
}
