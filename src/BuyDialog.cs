/*
 * Singleton that builds store purchase prompts. BuyItem first checks that billing is available,
 * then looks up the product and shows a dialog with its title, description, icon and a randomly
 * chosen button label. Pressing that button logs an analytics event and starts the purchase
 * through BillingManager. AddGoldDialog and AddDiamondDialog choose which SKU to offer from the
 * player's purchase count and a coin flip. The remaining helpers map SKUs to icons, titles and
 * descriptions.
 */
using UnityEngine;
using System;
using Welrinor;

public class BuyDialog : WelrinorSingletonSafe<BuyDialog>
{
	public Sprite goldPile;
	public Sprite goldBag;
	public Sprite goldChest;
	public Sprite diamondPile;
	public Sprite diamondBag;
	public Sprite diamondChest;
	public Sprite ship;
	public Sprite showAd;
	public Sprite levelUp;

	/// <summary>
	/// Returns true when the purchase manager reports purchasing unavailable, after showing a
	/// notice that pauses time until it closes. Callers must stop when it returns true.
	/// </summary>
	public bool ShowEnableBilling(CanvasGroup parent = null)
	{
		if(!SA_Singleton<UM_InAppPurchaseManager>.instance.IsPurchasingAvailable)
		{
			TimeScalor.Instance.StopTime();
			WelrinorDialog.Instance.Show("Please enable In App Purchase", "Enable Billing", null, true, null, true, parent).Closed += (buttonText) =>
			{
				TimeScalor.Instance.StartTime();
			};
			return true;
		}
		return false;
	}

	public void BuyItem(string itemSku, string title = null, bool skipDialog = false, CanvasGroup parent = null, bool stopTime = true)
	{
		if(ShowEnableBilling(parent))
			return;

		// An unknown SKU is logged as an error and no dialog is shown.
		UM_InAppProduct product = SA_Singleton<UM_InAppPurchaseManager>.instance.GetProductById(itemSku);
		if (product == null)
		{
			WelrinorLog.Error(gameObject.name + " : Invalid sku:" + itemSku);
			return;
		}
		// A null or empty title falls back to the SKU's title, which is itself empty for SKUs that
		// GetItemTitle doesn't list.
		if(string.IsNullOrEmpty(title))
			title = GetItemTitle(itemSku);
		string desc = GetItemDescription(itemSku);
		string price = product.LocalizedPrice;

		// One of five labels, one being the localized price. The close callback compares against
		// this same string, so only that button counts as a buy.
		var buyText = WelrinorRandom.pickRandom(new []{"BUY", "YES", "Buy", "Yes", price});

		// When stopTime is set, time stays paused while the dialog is open and resumes on any
		// close, bought or not.
		if(stopTime)
			TimeScalor.Instance.StopTime();
		WelrinorDialog.Instance.Show(desc, title,
			new string[]{buyText},
			true, GetItemIcon(product.id), true, parent).Closed += (string buttonText) => {
			// A close with any other or empty button text skips the purchase.
			if(!string.IsNullOrEmpty(buttonText) && buttonText.Equals(buyText))
			{
				GoogleAnalytics.Client.SendEventHit("Button", "BuyDialog", product.id, 1);
				BillingManager.Instance.Purchase(product.id);
			}
			if(stopTime)
				TimeScalor.Instance.StartTime();
		};
	}

	public void AddGoldDialog(bool canSkipDialog = true, string title = null, CanvasGroup parent = null,
		bool canShowCombo = true, bool stopTime = true)
	{
		bool skip;
		// Players with at most three recorded purchases get a coin flip between the bag and a
		// bigger offer: the combo ship, or the chest when canShowCombo is false. Everyone else is
		// offered the chest. The literal SKUs equal BillingManager.Ids constants, so the icon,
		// title and description lookups resolve them.
		if(LocalAnalytics.Instance.getEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED).value <= 3)
		{
			// skip is true only after more than ten app sessions and when the caller allows
			// skipping.
			skip = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
			BuyItem(WelrinorRandom.getRandomBool()? (canShowCombo? "meltalia.golddiamond.ship" : "meltalia.gold.chest") : "meltalia.gold.bag",
				title, skip, parent, stopTime);
		}
		else
		{
			skip = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
			BuyItem("meltalia.gold.chest",
				title, skip, parent, stopTime);
		}
	}

	public void AddDiamondDialog(bool canSkipDialog = true, string title = null, CanvasGroup parent = null,
		bool canShowCombo = true, bool stopTime = true)
	{
		bool skip;
		// Same selection as AddGoldDialog, with the diamond bag and diamond chest in place of the
		// gold ones.
		if(LocalAnalytics.Instance.getEvent(LocalAnalytics.ProfilerEventType.ITEMS_PURCHASED).value <= 3)
		{
			skip = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
			BuyItem(WelrinorRandom.getRandomBool()? (canShowCombo? "meltalia.golddiamond.ship" : "meltalia.diamond.chest") : "meltalia.diamond.bag",
				title, skip, parent, stopTime);
		}
		else
		{
			skip = LocalAnalytics.Instance.GetAppSessionCount() > 10 && canSkipDialog;
			BuyItem("meltalia.diamond.chest",
				title, skip, parent, stopTime);
		}
	}

    /// <summary>
    /// Returns null for an unlisted SKU, and BuyItem passes that on as the dialog icon.
    /// </summary>
    Sprite GetItemIcon(string sku)
    {
        switch(sku)
        {
            case BillingManager.Ids.GOLD_PILE:
                    return goldPile;
            case BillingManager.Ids.GOLD_BAG:
                    return goldBag;
            case BillingManager.Ids.GOLD_CHEST:
                    return goldChest;
            case BillingManager.Ids.DIAMOND_PILE:
                    return diamondPile;
            case BillingManager.Ids.DIAMOND_BAG:
                    return diamondBag;
            case BillingManager.Ids.DIAMOND_CHEST:
                    return diamondChest;
            case BillingManager.Ids.GOLD_DIAMOND_SHIP:
                    return ship;
            case BillingManager.Ids.REMOVE_ADS:
                    return showAd;
            case BillingManager.Ids.LEVEL_UP:
                return levelUp;
        }

        return null;
    }

    /// <summary>
    /// Gold and diamond packs share one title per currency, whatever their size.
    /// </summary>
    public string GetItemTitle(string sku)
    {
        switch(sku)
		{
            case BillingManager.Ids.GOLD_PILE:
			case BillingManager.Ids.GOLD_BAG:
			case BillingManager.Ids.GOLD_CHEST:
				return "Gold";
			case BillingManager.Ids.DIAMOND_PILE:
			case BillingManager.Ids.DIAMOND_BAG:
			case BillingManager.Ids.DIAMOND_CHEST:
				return "Diamond";
			case BillingManager.Ids.GOLD_DIAMOND_SHIP:
                return "Ship";
            case BillingManager.Ids.REMOVE_ADS:
                return "No Ads";
        case BillingManager.Ids.LEVEL_UP:
            return "Level Up";
		}

		return string.Empty;
    }
    
    /// <summary>
    /// Reward amounts come from BillingManager.GetRewardNumber. It is called for every SKU,
    /// including those with fixed text, where its default branch returns zero amounts.
    /// </summary>
    public string GetItemDescription(string sku)
	{
		BillingManager.Currency currency = BillingManager.Instance.GetRewardNumber(sku);
		switch(sku)
		{
			case BillingManager.Ids.GOLD_PILE:
				return string.Format("Get Pile of {0} gold", currency.Gold);
			case BillingManager.Ids.GOLD_BAG:
				return string.Format("Get Bag full of {0} gold", currency.Gold);
			case BillingManager.Ids.GOLD_CHEST:
				return string.Format("Get Chest full of {0} gold", currency.Gold);
			case BillingManager.Ids.DIAMOND_PILE:
				return string.Format("Get pile of {0} diamond", currency.Diamond);
			case BillingManager.Ids.DIAMOND_BAG:
				return string.Format("Get bag full of {0} diamond", currency.Diamond);
			case BillingManager.Ids.DIAMOND_CHEST:
				return string.Format("Get chest full of {0} diamond", currency.Diamond);
			case BillingManager.Ids.GOLD_DIAMOND_SHIP:
				return string.Format("Get best combo {0} Gold & {1} Diamond", currency.Gold, currency.Diamond);
            case BillingManager.Ids.REMOVE_ADS:
                return "Remove Ads Forever";
        case BillingManager.Ids.LEVEL_UP:
            return "Get more fame to jump a level";
		}

		return string.Empty;
	}

}
