using UnityEngine;
using Welrinor;
using UnityEngine.UI;

/// <summary>
/// Holds references for one shop entry; the fields are assigned in the inspector.
/// </summary>
public class ShoppingItemUI : MonoBehaviour 
{
    [SerializeField]
    private Image icon;
    [SerializeField]
    private Text title;
    [SerializeField]
    private Text description;
    [SerializeField]
    private Button priceButton;
    [SerializeField]
    private Text priceValue;
    [SerializeField]
    private Image bestImage;
    [SerializeField]
    private GameObject bestAnimation;

    public ShoppingItem shoppingItem {get; set;}
}
