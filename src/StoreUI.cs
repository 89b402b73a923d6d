/*
 * Store canvas with five content panels, of which TagChanged shows the one for the given tag.
 * Show(tag) creates the canvas and plays the store-open sound if it is not yet added, then
 * force-selects the header toggles whose tag matches. Initialize registers the store on the
 * heading canvas, and Hide also stops the looping audio.
 */
using UnityEngine;
using Welrinor;
using Welrinor.WelrinorShop;

public class StoreUI : CanvasUISingletonSafe<StoreUI>
{
    public GameObject goldContent;
    public GameObject diamondContent;
    public GameObject vehicleContent;
    public GameObject hostContent;
    public GameObject themeContent;
    public HeaderToggle[] toggleList;

    protected override void Initialize()
    {
        base.Initialize();
        HeadingCanvas.Instance.storeUI = this;
    }

    public void TagChanged(Tag newTag)
    {
        // Everything is hidden first, so a tag with no case here leaves every panel hidden.
        DisableAll();
        switch (newTag)
        {
            case Tag.GOLD:
                goldContent.SetActive(true);
                break;
            case Tag.DIAMOND:
                diamondContent.SetActive(true);
                break;
            case Tag.VEHICLE:
                vehicleContent.SetActive(true);
                break;
            case Tag.HOST:
                hostContent.SetActive(true);
                break;
            case Tag.THEME:
                themeContent.SetActive(true);
                break;
        }
    }

    private void DisableAll()
    {
        goldContent.SetActive(false);
        diamondContent.SetActive(false);
        vehicleContent.SetActive(false);
        hostContent.SetActive(false);
        themeContent.SetActive(false);
    }

    public void Show(Tag toShow)
    {
        // The creation and open sound happen only when the canvas is not yet added; later calls
        // just switch tabs.
        if (!isAdded)
        {
            Show();// creation of shop.
            if (AudioManager.HasInstance)
            {
                AudioManager.Instance.StoreOpen();
            }
        }

        foreach (HeaderToggle toggle in toggleList)
        {
            if (toggle.tagCategory == toShow)
            {
                toggle.ForceSelect();
            }
        }
    }

    /// <summary>
    /// Declared with new rather than override, so audio stops only when Hide is called through a
    /// StoreUI reference.
    /// </summary>
    public new void Hide()
    {
        base.Hide();
        if (AudioManager.HasInstance)
        {
            AudioManager.Instance.StopLoop();
        }
    }
}
