/*
 * Holds the catalogue of items bought with diamonds and looks them up by id. InitializeItems
 * builds it from the inspector sprites and must run first; before that the list is empty and
 * lookups return null. PurchaseDiamondItem subtracts the item's price from the diamond balance and
 * grants it through RewardDiamondItem. When the balance is too low, it opens the diamond-buy
 * dialog instead.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;
using Welrinor.WelrinorShop;

public class ShopManager : WelrinorSingletonSafe<ShopManager>
{
    public Sprite goldIcon100;
    public Sprite goldIcon1000;
    public Sprite kareenaIcon;

    public Sprite buyDiamondBg;
    public Sprite buyGoldBg;
    public Sprite buyInAppBg;

    private List<DiamondItem> diamondItems = new List<DiamondItem>();

    public enum PriceUnit
    {
        NONE,
        GOLD,
        DIAMOND,
        INAPP,
    }

    public void InitializeItems()
    {
        // Replaces any earlier list. 100 gold costs 1 diamond and 1000 gold costs 10 diamonds.
        diamondItems = new List<DiamondItem>()
            {
                newDiamondItem(DiamondItemIds.GOLD_100, "x 100", "Get 100 coins", goldIcon100, 1),
                newDiamondItem(DiamondItemIds.GOLD_1000, "x 1000", "Get 1000 coins", goldIcon1000, 10)
            };
    }

    public DiamondItem GetDiamondItem(DiamondItemIds id)
    {
        // Linear search that returns the first item with a matching id, or null if no item
        // matches.
        foreach (var item in diamondItems)
        {
            if (item.Id == id)
            {
                return item;
            }
        }

        return null;
    }

    public void PurchaseDiamondItem(DiamondItemIds id)
    {
        // look for an item and grant the user that item
        DiamondItem item = GetDiamondItem(id);

        // Price is stored as long and cast to int for the diamond balance.
        if (DiamondManager.Instance.Subtract((int)item.Price))
        {
            RewardDiamondItem(item);
        }
        else
        {
            BuyDialog.Instance.AddDiamondDialog(true, null, null, true, true);
        }
    }

    public void RewardDiamondItem(DiamondItem item)
    {
        // The gold amounts are fixed in these cases, not read from the item. An id with no case
        // here grants nothing.
        switch (item.Id)
        {
            // GOLD
            case DiamondItemIds.GOLD_100:
                {
                    WelrinorLog.Info("Purchased 100 gold from diamond");
                    GoldManager.Instance.Add(100);
                    break;
                }

            case DiamondItemIds.GOLD_1000:
                {
                    WelrinorLog.Info("Purchased 1000 gold from diamond");
                    GoldManager.Instance.Add(1000);
                    break;
                }
        }
    }

    /// <summary>
    /// Every item starts as not owned, and the price is 0 when omitted.
    /// </summary>
    private DiamondItem newDiamondItem(
        DiamondItemIds id,
        string title,
        string desc,
        Sprite icon,
        long value = 0)
    {
        return new DiamondItem
        {
            Id = id,
            Title = title,
            Description = desc,
            Icon = icon,
            IsOwned = false,
            Price = value
        };
    }
}
