/*
 * Theme picker button that fills in its text and icon and sets the app theme on click. The button
 * for the current theme is scaled to 1.2 and all others to 1. It listens for app data changes only
 * while enabled, and Check runs on enable to catch changes made while disabled.
 */
using UnityEngine;
using Welrinor;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ThemeIconButton : WelrinorButtonInteractable
{
    public Text decriptionText;
    public Image iconImage;
    public Theme theme;
    public Sprite icon;
    public string description;

    void OnEnable()
    {
        base.OnEnable();
        decriptionText.text = description;
        iconImage.overrideSprite = icon;
        AppData.OnAppDataChanged += Check;
        Check();
    }

    void OnDisable()
    {
        base.OnDisable();
        AppData.OnAppDataChanged -= Check;
    }

    void Check()
    {
        transform.localScale = AppData.Instance.MyTheme == theme ? new Vector3(1.2f, 1.2f, 1.2f) : Vector3.one;
    }

    protected override void OnClick()
    {
        base.OnClick();
        AppData.Instance.SetMyTheme(theme);
        // Checked again after setting, so the scale updates even if SetMyTheme raises no change
        // event.
        Check();
    }
}
