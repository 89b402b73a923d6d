/*
 * Keeps this object active only when the current theme is visibleTheme or no theme is set. The
 * listener is added in Start and removed in OnDestroy, so it stays subscribed while inactive and
 * can turn the object back on.
 */
using UnityEngine;
using Welrinor;

public class ThemeVisibility : MonoBehaviour
{
    public Theme visibleTheme;

    void Start()
    {
        AppData.OnAppDataChanged += Refresh;
        Refresh();
    }

    void OnDestroy()
    {
        AppData.OnAppDataChanged -= Refresh;
    }

    void Refresh()
    {
        bool visible = false;
        if (Theme.NONE == AppData.Instance.MyTheme)
        {
            visible = true;
        }
        else if (AppData.Instance.MyTheme == visibleTheme)
        {
            visible = true;
        }
        gameObject.SetActive(visible);
    }
}
