/*
 * Displays a coin count in the first child Text; when tied to a bonus event, it shows that event's
 * coin amount on every enable.
 */
using UnityEngine.UI;

using Welrinor;

public class CoinsUI : UnityEngine.MonoBehaviour
{
    Text text;
    public CoinEventsManager.BonusEvents bonusEvent;

    public void Set(int value)
    {
        if (text != null)
        {
            text.text = WelrinorStringLib.getNumberString(value);
        }
    }

    void Awake()
    {
        text = GetComponentInChildren<Text>();
    }

    void OnEnable()
    {
        if (bonusEvent != CoinEventsManager.BonusEvents.None)
        {
            Set((int)CoinEventsManager.BonusEventInfo[(int)bonusEvent].numCoins);
        }
    }
}
