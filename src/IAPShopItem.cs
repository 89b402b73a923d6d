/*
 * Fills one shop tile for an in-app product from BillingManager reward amounts. The price label
 * starts at defaultPrice and is then replaced by the store's localized price, or by "Owned" with
 * the button disabled once the product is purchased. Refresh runs in Start and again on each
 * BillingLoaded event, and OnDestroy unsubscribes it.
 */
using UnityEngine;
using UnityEngine.UI;
using Welrinor;

[ExecuteInEditMode()]
public class IAPShopItem : MonoBehaviour {

	public Text price;
	public Text discountPercent;
	public Text oldQuantity;
	public Text newQuantity;
	public Button priceButton;
	public Image discoundParent, productIconImage;
	public Image currencyIconImageOld, currencyIconImageNew;

	public string productId;
	public Sprite productIcon, currencyIcon;
	public int baseValue;
	public string defaultPrice;
	public bool dualCombo;

	void Start(){
		BillingManager.BillingLoaded += Refresh;
		Refresh();
	}

	void OnDestroy(){
		BillingManager.BillingLoaded -= Refresh;
	}

	void Refresh(){
		BillingManager.Currency reward = BillingManager.Instance.GetRewardNumber(productId);

		int combinedValue = reward.Gold + reward.Diamond;
		newQuantity.text = WelrinorStringLib.getNumberString(combinedValue, true);

		price.text = defaultPrice;
		productIconImage.sprite = productIcon;

		// Combo tiles show the gold and diamond amounts side by side, with a randomly chosen badge
		// word in place of a discount.
		if(dualCombo)
		{
			oldQuantity.text = WelrinorStringLib.getNumberString(reward.Gold, true);
			newQuantity.text = WelrinorStringLib.getNumberString(reward.Diamond, true);
			discountPercent.text = WelrinorRandom.pickRandom("Best","Hot","Top");
		}
		else
		{
			oldQuantity.text = WelrinorStringLib.getNumberString(baseValue, true);

			if(currencyIconImageOld != null) currencyIconImageOld.sprite = currencyIcon;
			if(currencyIconImageNew != null) currencyIconImageNew.sprite = currencyIcon;

			// Gives the bonus over the base amount, truncated: base 120 and reward 133 give 100 ×
			// 13 / 120 = 10.8, shown as 10%.
			int percent = (int)(100f * (combinedValue - baseValue)/baseValue);

			if(percent > 0){
				discoundParent.gameObject.SetActive(true);
				discountPercent.text = WelrinorStringLib.getNumberString(percent, true) + "%";
			}
			else
			{
				discoundParent.gameObject.SetActive(false);
			}
		}

		UM_InAppProduct p = SA_Singleton<UM_InAppPurchaseManager>.instance.GetProductById(productId);

		if(p == null)
		{
			WelrinorLog.Error("Invalid product in UM_InAppPurchaseManager: " + productId);
		}
		else
		{
			if(SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(p))
			{
				priceButton.interactable = false;
				price.text = "Owned";
			}
			else if(!string.IsNullOrEmpty(p.LocalizedPrice))
			{
				price.text = p.LocalizedPrice;
			}
		}
	}

	public void Purchase(){
		BillingManager.Instance.Purchase(productId);
	}
}
