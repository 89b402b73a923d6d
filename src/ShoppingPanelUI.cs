/*
 * Singleton that owns the shop catalogue and builds its item rows. The catalogue is built lazily
 * on first access to ShoppingItemList, using the inspector textures as icons. Awake instantiates
 * one row prefab under parentObject for each item marked showInUI. SKU lookups scan that same
 * list.
 */
using UnityEngine;
using System.Collections.Generic;
using Welrinor;

public class ShoppingPanelUI : WelrinorSingletonSafe<ShoppingPanelUI> 
{
	public enum OpenFrom
	{
		COINS,
		LOTTERY
	}

	public Texture2D coins100Image;
	public Texture2D coins250Image;
	public Texture2D coins500Image;
	public Texture2D lottery500Image;
	public Texture2D removeAdsImage;

	private List<ShoppingItem> shoppingItemList;
	private List<ShoppingItemUI> itemsUI = new List<ShoppingItemUI>();
	public Transform parentObject;
	public GameObject shoppingItemUIPrefab;
	public string bestItemSku = ItemSku.COINS_100;
	public class ItemSku
	{
		public const string COINS_100 = "coins.100";
		public const string COINS_250 = "coins.250";
		public const string COINS_500 = "coins.500";
		public const string LOTTERY_500 = "lottery.500";
		public const string REMOVE_ADS = "remove.ads";
	}

	void InitializeShoppingList(bool forceInit = false)
	{
		// Builds once and reuses the list unless forceInit asks for a rebuild with fresh
		// ShoppingItem objects.
		if(shoppingItemList == null || forceInit)
		{
			WelrinorLog.Dbg("--------Initializing shopping list..");
			// Arguments are sku, title, icon, default price, description, tier and consumable. The
			// last item also passes showInUI false, so remove-ads can be looked up but gets no
			// row.
			shoppingItemList = new List<ShoppingItem>()
			{
				new ShoppingItem(ItemSku.COINS_100, "Pyaasa" , coins100Image, "INR 0099", "Get 500 coins", 2, true),
				new ShoppingItem(ItemSku.COINS_250, "Rock On", coins250Image, "INR 00249", "Get 2000 Coins", 5, true),
				new ShoppingItem(ItemSku.LOTTERY_500, "Deewana", lottery500Image, "INR 00499", "Unlimited Lottery", 10, false),
				new ShoppingItem(ItemSku.COINS_500, "Maharaja", coins500Image, "INR 00499", "Unlimited Coins", 10, false),
				new ShoppingItem(ItemSku.REMOVE_ADS, "Deewar", removeAdsImage, "INR 0049", "No Advertisement", 1, false, false)
			};
		}
	}

	public List<ShoppingItem> ShoppingItemList
	{
		get
		{
			InitializeShoppingList();
			return shoppingItemList;
		}
	}

	public ShoppingItem GetItemFromSku(string sku)
	{
		// Linear scan; the first item with an equal SKU wins, and an unknown SKU yields null.
		foreach(ShoppingItem item in ShoppingItemList)
		{
			if(item.sku == sku)
			{
				return item;
			}
		}
		return null;
	}

	public string GetTitleFromSku(string sku)
	{
		ShoppingItem item = GetItemFromSku(sku);
		if(item != null)
		{
			return item.title;
		}
		return string.Empty;
	}

	new void Awake()
	{
		base.Awake();
		itemsUI = new List<ShoppingItemUI>();
		foreach(ShoppingItem item in ShoppingItemList)
		{
			// With the list as built, four of the five items pass this test; remove-ads does not.
			if(item.showInUI)
			{
				GameObject conTrans = (GameObject)Instantiate(shoppingItemUIPrefab);
				conTrans.name = item.sku;
				// Passing false for worldPositionStays keeps the prefab's local layout inside the
				// parent.
				conTrans.transform.SetParent(parentObject, false);
				ShoppingItemUI itemUI =  conTrans.GetComponent<ShoppingItemUI>();
				if(itemUI != null)
				{
					itemUI.shoppingItem = item;
				}
				else
				{
					WelrinorLog.Error("ShoppingPlaneUI is null for item: "+ item);
				}
				itemsUI.Add(itemUI);
			}
		}
	}

}
