/*
 * On click, raises the static Skipped event, which starts as an empty delegate so invoking it
 * needs no null check.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class SkipButton : WelrinorButtonInteractable
{
    public static System.Action Skipped = delegate { };

    protected override void OnClick()
    {
        base.OnClick();
        Skipped();
    }
}
