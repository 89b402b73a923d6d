/*
 * Shows a chip only while the player's balance of its currency lies between minThreshold and
 * maxThreshold, both inclusive. Refresh re-checks this.
 */
using UnityEngine;

public class Chip : MonoBehaviour
{
    public Currency currency;
    public int value;

    public int minThreshold, maxThreshold = int.MaxValue;

    public DragGameObj dragGameObj;

    void Awake()
    {
        this.dragGameObj = this.GetComponent<DragGameObj>();
    }

    public void Refresh()
    {
        int myValue = 0;
        // Dragging is re-enabled on every refresh. An unknown currency logs an error and leaves
        // the active state unchanged.
        this.dragGameObj.enabled = true;

        if (this.currency == Currency.GOLD)
        {
            myValue = GoldManager.Instance.GetCoins();
        }
        else if (this.currency == Currency.DIAMOND)
        {
            myValue = DiamondManager.Instance.GetCoins();
        }
        else
        {
            WelrinorLog.Error("Invalid currency: " + this.currency, null);
            return;
        }

        this.gameObject.SetActive(this.minThreshold <= myValue && myValue <= this.maxThreshold);
    }
}
