using UnityEngine;

/// <summary>
/// Has no members of its own; all behaviour comes from WelrinorButtonInteractable.
/// </summary>
public class ShoppingItemDiamondUI : WelrinorButtonInteractable
{
}
