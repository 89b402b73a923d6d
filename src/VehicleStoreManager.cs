/*
 * Shows one vehicle at a time from a carousel of items, starting on the player's current vehicle,
 * and lets the player cycle through them, buy one with diamonds, or select one already unlocked.
 * Next, Prev, Select and Buy all end in SelectedItemChanged, which shows only the current item,
 * restarts its animator, fills price and description, and toggles the owned marker and the select
 * and buy buttons. Update measures time since the last change and, after maxTime seconds, plays
 * help on whichever action button is visible, once per change.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

public class VehicleStoreManager : MonoBehaviour
{
    public VehicleItem[] items;

    /// <summary>
    /// Position of the shown item in items; OnEnable, Next and Prev keep it within 0 to
    /// items.Length - 1.
    /// </summary>
    int index;

    public Text price;
    public WelrinorButtonAnimated buyButton;
    public WelrinorButtonAnimated selectButton;
    public GameObject selectedGameObj;
    public Text description;

    /// <summary>
    /// Time.time of the last item change; Update compares the elapsed time against maxTime to
    /// decide when to prompt.
    /// </summary>
    float screenTime;
    float maxTime = 10f;
    /// <summary>
    /// Set once help has been shown for the current item, so Update prompts only once; every change
    /// clears it.
    /// </summary>
    bool isShowing;

    void OnEnable()
    {
        // Falls back to the first item when the player's vehicle is not among items.
        index = 0;
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].vehicle == AppData.Instance.MyVehicle)
            {
                index = i;
                break;
            }
        }
        SelectedItemChanged();
    }

    public void Next()
    {
        // Wraps from the last item to the first: with 3 items, index 2 becomes (2 + 1) % 3 = 0.
        index = (index + 1) % items.Length;
        SelectedItemChanged();
    }

    public void Prev()
    {
        // Adding items.Length keeps the operand non-negative, since C# % can return negatives:
        // with 3 items, index 0 becomes (0 - 1 + 3) % 3 = 2.
        index = (index - 1 + items.Length) % items.Length;
        SelectedItemChanged();
    }

    void SelectedItemChanged()
    {
        screenTime = Time.time;
        isShowing = false;

        foreach (VehicleItem item in items)
        {
            Animator animator = item.GetComponent<Animator>();
            // Stop is sent only to animators that are active, because the item is deactivated
            // right after; then only the current item is shown and restarted.
            if (animator.isActiveAndEnabled)
            {
                animator.SetTrigger("Stop");
            }
            item.gameObject.SetActive(false);
        }
        items[index].gameObject.SetActive(true);
        items[index].GetComponent<Animator>().SetTrigger("Start");
        price.text = Welrinor.WelrinorStringLib.getNumberString(GetDiamondPrice(), true);
        description.text = GetDescription();

        // Unlocked vehicles are stored as their int enum values. Exactly one state shows: the
        // owned marker for the current vehicle, Select when unlocked but not current, Buy
        // otherwise.
        bool unlocked = InventoryManager.Instance.unlockedVehicles.Contains((int)items[index].vehicle);
        bool mine = items[index].vehicle == AppData.Instance.MyVehicle;
        selectedGameObj.SetActive(mine);
        selectButton.gameObject.SetActive(!mine && unlocked);
        buyButton.gameObject.SetActive(!mine && !unlocked);
    }

    void Update()
    {
        // Fires once, on the first frame more than maxTime (10) seconds after the last change;
        // only buttons visible at that moment get help.
        if (Time.time - screenTime > maxTime && !isShowing)
        {
            isShowing = true;
            if (buyButton.isActiveAndEnabled)
            {
                buyButton.ShowHelp(true);
            }
            if (selectButton.isActiveAndEnabled)
            {
                selectButton.ShowHelp(true);
            }
        }
    }

    public void Buy()
    {
        BuyFromDiamond(GetDiamondPrice());
    }

    public void Select()
    {
        AppData.Instance.SetMyVehicle(items[index].vehicle);
        SelectedItemChanged();
    }

    /// <summary>
    /// Prices are in diamonds; an unlisted vehicle logs an error and costs 0.
    /// </summary>
    int GetDiamondPrice()
    {
        switch (items[index].vehicle)
        {
            case Vehicle.AUTO: return 0;
            case Vehicle.RED_SPORTS_CAR: return 5;
            case Vehicle.BIKE: return 10;

            default:
                WelrinorLog.Error("Invalid vehicle in Get price: " + items[index].vehicle, null);
                return 0;
        }
    }

    string GetDescription()
    {
        switch (items[index].vehicle)
        {
            case Vehicle.AUTO: return "Public Transport";
            case Vehicle.RED_SPORTS_CAR: return "Kat's favourite <b>Sports Car</b>";
            case Vehicle.BIKE: return "Dh00m Super <b>Bike</b>";

            default:
                WelrinorLog.Error("Invalid vehicle in Get price: " + items[index].vehicle, null);
                return string.Empty;
        }
    }

    void BuyFromDiamond(int diamondPrice)
    {
        // Subtract reports whether the balance was enough; on success the vehicle is unlocked and
        // made current, so the refreshed view shows the owned marker instead of Buy. Otherwise a
        // dialog asks for more diamonds and nothing changes.
        if (DiamondManager.Instance.Subtract(diamondPrice))
        {
            InventoryManager.Instance.UnlockVehicle(items[index].vehicle);
            Select();
            SelectedItemChanged();
        }
        else
        {
            BuyDialog.Instance.AddDiamondDialog(true, "Need more Diamonds", null, true, true);
        }
    }
}
