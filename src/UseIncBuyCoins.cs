/*
 * Shows the current price of an incremental-buy item, which depends on how many purchases were
 * made. The purchase count comes from CoinManager's IncBuyEventSubtracted for the matching event,
 * and the price for a count comes from that event's getCoins.
 */
using UnityEngine.UI;
using Welrinor;
using UnityEngine;

[RequireComponent(typeof(Text))]
public class UseIncBuyCoins : WelrinorEventsBehaviour
{	
	public CoinEventsManager.IncBuyEvents incBuyEventValue;

    Text uiText;
    int
     counter = 0;

	protected void Start()
	{
        base.Start();

		// Start resets the count, so the text shows getCoins(0) until a matching event arrives.
		counter = 0;
	}

	protected override void AddEvents()
	{
        base.AddEvents();

		if(CoinManager.HasInstance)
		{
			CoinManager.Instance.IncBuyEventSubtracted += HandleIncBuyEventSubtracted;
		}
		else 
		{
			WelrinorLog.Error("CoinManager is null in UpdateCoinsUI.");
		}
	}

	protected override void RemoveEvents()
	{
        base.RemoveEvents();

		if (CoinManager.HasInstance) {
			CoinManager.Instance.IncBuyEventSubtracted -= HandleIncBuyEventSubtracted;
		}
	}

	void OnEnable ()
	{
		// OnEnable runs before Start, so the first display finds the text here.
		uiText = gameObject.GetComponent<Text> ();
		if (uiText != null)
		{
			// The price is refreshed on enable and when the counter changes.
			uiText.text = WelrinorStringLib.getNumberString(CoinEventsManager.IncBuyEventInfo[(int)incBuyEventValue].getCoins(counter));
		}
	}
	
    void HandleIncBuyEventSubtracted(CoinEventsManager.IncBuyEvents eventValue, int counter)
    {
		if (eventValue == incBuyEventValue) {
            // The event passes the counter used for the purchase just made, so the next price is
            // for counter + 1; after a buy at 2, the text shows getCoins(3).
            this.counter = counter + 1;
            if (uiText != null)
                uiText.text = WelrinorStringLib.getNumberString(CoinEventsManager.IncBuyEventInfo[(int)incBuyEventValue].getCoins(this.counter));
        }
    }
}
