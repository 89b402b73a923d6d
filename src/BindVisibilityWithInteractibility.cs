/*
 * Each frame, shows or hides every object in visibility to match whether the CanvasGroup is
 * interactable.
 */
using UnityEngine;

public class BindVisibilityWithInteractibility : MonoBehaviour
{
    public CanvasGroup interableParent;
    public GameObject[] visibility;

	void Update ()
    {
        foreach (GameObject v in visibility)
            v.SetActive(interableParent.interactable);
    }
}
