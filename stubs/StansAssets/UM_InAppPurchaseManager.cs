// Stand-in for Stan's Assets' Ultimate Mobile billing (UM_InAppPurchaseManager, its products and results, AndroidInAppPurchaseManager): connects and answers unpaid.
using System;
using System.Collections.Generic;

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager> {
	// Stand-in only, for tests: when true a purchase succeeds with a stand-in receipt. Never set by the game.
	public static bool StandInAnswerPaid = false;

	public static Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction = delegate {};
	public static Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction = delegate {};

	readonly Dictionary<string, UM_InAppProduct> products = new Dictionary<string, UM_InAppProduct>();
	readonly HashSet<string> owned = new HashSet<string>();
	int orders;

	public bool IsInited { get; private set; }
	public bool IsPurchasingAvailable { get { return true; } }

	public void Init() {
		IsInited = true;
		OnBillingConnectFinishedAction(new UM_BillingConnectionResult { isSuccess = true, message = "Stand-in billing connected" });
	}

	public void RestorePurchases() {
		Console.WriteLine("Billing: restore purchases: nothing to restore");
	}

	// Knows every product id it is asked for.
	public UM_InAppProduct GetProductById(string id) {
		if (string.IsNullOrEmpty(id)) return null;
		// Any non-empty id gives a product at 0.99 USD here; the real manager knows only products
		// in its settings.
		if (!products.ContainsKey(id)) products[id] = new UM_InAppProduct { id = id, Title = id, IsConsumable = !id.EndsWith("removeads") };
		return products[id];
	}

	public bool IsProductPurchased(string id) { return id != null && owned.Contains(id); }
	public bool IsProductPurchased(UM_InAppProduct product) { return product != null && IsProductPurchased(product.id); }

	public void DeleteNonConsumablePurchase(UM_InAppProduct product) { owned.Remove(product.id); }

	public void Purchase(string id) {
		UM_PurchaseResult result = new UM_PurchaseResult { product = GetProductById(id) ?? new UM_InAppProduct { id = id } };
		// No store is asked: unpaid unless StandInAnswerPaid.
		if (StandInAnswerPaid) {
			result.isSuccess = true;
			result.TransactionId = "standin-order-" + (++orders);
			result.Google_PurchaseInfo = new GooglePurchaseTemplate { orderId = result.TransactionId, signature = "standin-signature",
				originalJson = "{\"orderId\":\"" + result.TransactionId + "\",\"productId\":\"" + id + "\"}" };
			if (!result.product.IsConsumable) owned.Add(id);
		}
		Console.WriteLine("Billing: purchase " + id + (result.isSuccess ? " paid" : " failed: unpaid"));
		OnPurchaseFlowFinishedAction(result);
	}
}

public class UM_InAppProduct {
	public string id, Title, Description = string.Empty;
	public string LocalizedPrice = "$0.99", ActualPrice = "0.99", CurrencyCode = "USD";
	public bool IsConsumable = true;

	public float ActualPriceValue() { return float.Parse(ActualPrice, System.Globalization.CultureInfo.InvariantCulture); }
}

public class UM_PurchaseResult {
	public bool isSuccess;
	public UM_InAppProduct product;
	public string TransactionId = string.Empty;
	public GooglePurchaseTemplate Google_PurchaseInfo = new GooglePurchaseTemplate();
}

public class GooglePurchaseTemplate {
	public string orderId = string.Empty, originalJson = string.Empty, signature = string.Empty;
}

public class UM_BillingConnectionResult {
	public bool isSuccess;
	public string message;
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager> {
	public void retrieveProducDetails() {}
}
