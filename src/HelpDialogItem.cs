/*
 * Sets the dialog item's message text and shows the icon with the given sprite, hiding the icon
 * when none is passed.
 */
using UnityEngine;
using UnityEngine.UI;

public class HelpDialogItem : MonoBehaviour 
{
    public Text text;
    public Image icon;

    public void Initialize(string message, long? value = null, Sprite icon = null) {
        text.text = message;
        if (icon != null) {
            this.icon.gameObject.SetActive(true);
            this.icon.sprite = icon;
        }
        else
            this.icon.gameObject.SetActive(false);
    }
}
