/*
 * Button that buys productId through BillingManager and destroys itself once that product is owned
 * and non-consumable.
 */
using UnityEngine;
using Welrinor;

public class BuyProductButton : WelrinorButtonInteractable {

	public string productId;

	void Awake()
    {
        base.Awake();
        // Refresh runs once now and again on every billing connection, so ownership is rechecked
        // after the store connects.
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += Refresh;
        Refresh(null);
	}

    void Refresh(UM_BillingConnectionResult res)
    {
        // HasInstance is tested first, so no ownership check is made before the purchase manager
        // exists.
        if(SA_Singleton<UM_InAppPurchaseManager>.HasInstance && SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(productId) && 
            !SA_Singleton<UM_InAppPurchaseManager>.instance.GetProductById(productId).IsConsumable)
		{
			Destroy(gameObject);
		}
    }

	protected override void OnClick ()
	{
		base.OnClick ();
		// An empty productId makes the click do nothing beyond base handling.
		if(!string.IsNullOrEmpty(productId))
		{
			BillingManager.Instance.Purchase(productId);
		}
	}
}
