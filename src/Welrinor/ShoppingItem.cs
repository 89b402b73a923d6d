/*
 * Data holder for a shop product. The constructor fixes the SKU, texts, icon, tier and consumable
 * flag, while title and isOwned stay writable. Display and logging prices are derived from the
 * private price, a nullable PriceValue and defaultPrice.
 */
using UnityEngine;
using System;

namespace Welrinor
{
	/// <summary>
	/// Describes one shop product; price is never set, so the display price falls back
	/// to defaultPrice.
	/// </summary>
	public class ShoppingItem
	{
		public bool showInUI =true;
		private string price;
		public string sku { get; private set;}
		public string title { get; set; }
		public string description { get; private set; }
		public Texture2D icon { get; private set; }
		public string defaultPrice { get; private set;}
		public int tier { get; private set;}
		public bool isConsumable { get; private set;}
		public bool isOwned { get; set; }
		public string CurrenyCode { get; private set; }
		/// <summary>
		/// Not assigned by the constructor, so it starts null and logging falls back to the price
		/// string.
		/// </summary>
		public float? PriceValue { get; private set; }

		public ShoppingItem(string sku, string title, Texture2D icon = null, string defaultPrice="", string description="", int tier = 0, bool consumable=true, bool showInUI=true)
		{
			this.sku = sku;
			this.title = title;
			this.description = description;
			this.icon = icon;
			this.defaultPrice = defaultPrice;
			this.price =  string.Empty;
			isOwned = false;
			this.tier = tier;
			CurrenyCode = string.Empty;
			isConsumable = consumable;
			this.showInUI = showInUI;
		}

		public override string ToString ()
		{
			return string.Format ("[ShoppingItem: sku={0}, title={1}, description={2}, icon={3}, defaultPrice={4}, tier={5}, isConsumable={6}, isOwned={7}, CurrenyCode={8}, PriceValue={9}]", sku, title, description, icon, defaultPrice, tier, isConsumable, isOwned, CurrenyCode, PriceValue);
		}

		public string GetPriceDisplayString()
		{
			return !String.IsNullOrEmpty(price)?price:defaultPrice;
		}

		public string GetPriceValueStringForLogging()
		{
			if(PriceValue.HasValue)
			{
				return PriceValue.Value.ToString();
			}
			// Without a numeric price, the display string is passed to the string library; that is
			// the defaultPrice, such as "INR 0099".
			return WelrinorStringLib.getCurrencyString(GetPriceDisplayString());
		}
	}
}
