/*
 * Removes this object once the remove-ads product is owned, and enables backupObj in its place.
 * The check runs once in Awake and again each time the billing connection finishes.
 */
using UnityEngine;

public class ShowAdVisibility : MonoBehaviour
{
    private const string productId = Welrinor.BillingManager.Ids.REMOVE_ADS;
    public GameObject backupObj;

    void Awake()
    {
        UM_InAppPurchaseManager.OnBillingConnectFinishedAction += Refresh;

        if (backupObj != null)
        {
            backupObj.SetActive(false);
        }

        // Checks at once with a null result, which Refresh never reads.
        Refresh(null);
    }

    void Refresh(UM_BillingConnectionResult res)
    {
        if (SA_Singleton<UM_InAppPurchaseManager>.HasInstance &&
            SA_Singleton<UM_InAppPurchaseManager>.instance.IsProductPurchased(productId))
        {
            if (backupObj != null)
            {
                backupObj.SetActive(true);
            }
            Destroy(gameObject);
        }
    }
}
