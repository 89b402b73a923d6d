/*
 * Runs the base button click, then forwards it to the linked BuyHostButton as if that button were
 * pressed.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class ClickBuyHost : WelrinorButtonInteractable
{
	public BuyHostButton buyHostButton;

    protected override void OnClick()
    {
        base.OnClick();
        this.buyHostButton.FireOnClick();
    }
}
