/*
 * Wraps the in-app purchase manager. Initialize subscribes to its connect and purchase-finished
 * events and starts it; Purchase launches a buy for a SKU. A successful purchase is saved as a
 * ParsePurchase marked pending, then sent to the validateReceiptAndroid cloud function. The record
 * is updated to valid or invalid, and the reward is granted through Award. If the cloud call
 * faults or is cancelled, the reward is still granted with no verification result. GetRewardNumber
 * holds the gold and diamond amounts for each pack, and analytics events track start, finish,
 * verification and award.
 */
namespace Welrinor
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
    using Parse;
    using System.Threading.Tasks;

	public class BillingManager : WelrinorSingleton<BillingManager>
	{
        /// <summary>
        /// SKU strings shared by BuyDialog's lookups, Award's switch and GetRewardNumber. A new
        /// product needs a case in each of them to get an icon, title, description and reward.
        /// </summary>
        public class Ids
        {
            public const string GOLD_PILE = "meltalia.gold.pile";
            public const string DIAMOND_PILE = "meltalia.diamond.pile";
            public const string GOLD_BAG = "meltalia.gold.bag";
            public const string DIAMOND_BAG = "meltalia.diamond.bag";
            public const string GOLD_CHEST = "meltalia.gold.chest";
            public const string DIAMOND_CHEST = "meltalia.diamond.chest";
            public const string GOLD_DIAMOND_SHIP = "meltalia.golddiamond.ship";
            public const string REMOVE_ADS = "meltalia.removeads";
            public const string LEVEL_UP = "meltalia.levelup";
        }

        /// <summary>
        /// Raised after a successful billing connection. It starts as an empty delegate, so it can
        /// be invoked with no subscribers.
        /// </summary>
        public static Action BillingLoaded = () => { };

        #region analytics
        /// <summary>
        /// Action labels for purchase analytics events; each event is sent with the product id as
        /// its first argument.
        /// </summary>
        public class Analytics
        {
            public const string CATEGORY = "Purchase";
            public const string START = "Start";
            public const string FINISHED = "Finished";
            public const string VERIFYING = "Verifying";
            public const string VERIFIED = "Verified";
            public const string AWARD = "Award";
        }
        #endregion

        #region unity

        /// <summary>
        /// Only this method subscribes PurchaseFinished and BillingFinished. Calling it twice
        /// subscribes them twice, so each purchase would be handled and awarded twice.
        /// </summary>
        public void Initialize()
        {
            WelrinorLog.Info(gameObject.name + " Initialize");
            UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction += PurchaseFinished;
            UM_InAppPurchaseManager.OnBillingConnectFinishedAction += BillingFinished;
            SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
        }

        public void Reload()
        {
            WelrinorLog.Info(gameObject.name + "Reloading inventory ");
            SA_Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
            SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases();
        }
        #endregion

        #region Billing
        /// <summary>
        /// On a failed connection only an error is logged, and BillingLoaded is not raised.
        /// </summary>
        private void BillingFinished(UM_BillingConnectionResult res)
        {
            if (res.isSuccess)
            {
                WelrinorLog.Info(gameObject.name + " Billing Data Loaded");
                BillingLoaded();
            }
            else
            {
                WelrinorLog.Error(gameObject.name + " :Failed to get Billing connection: " + res.message);
            }
        }

        /// <summary>
        /// Initializes the purchase manager if needed, then hands it the SKU. Purchase itself
        /// doesn't subscribe to results; the outcome arrives later through PurchaseFinished.
        /// </summary>
        public void Purchase(string id)
        {
            if (!SA_Singleton<UM_InAppPurchaseManager>.instance.IsInited)
            {
                SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
            }
            WelrinorLog.Info(gameObject.name + "Purchasing: " + id);
            // -1 marks an in-progress step; the finished, verified and award events use 1 for
            // success and 0 otherwise.
            GoogleAnalytics.Client.SendEventHit(id, Analytics.START, String.Empty, -1);
            SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(id);
        }

        private void PurchaseFinished(UM_PurchaseResult purchase)
        {
            if (purchase.isSuccess)
            {
                WelrinorLog.Info(gameObject.name + "[Success] Product " + purchase.product.id + " purchased and consumed.");

                // The record is created as PENDING before verification. When a user is logged in,
                // it is tied to that user with an ACL built from them.
                ParsePurchase parsePurchase = new ParsePurchase();
                parsePurchase.Platform = Application.platform.ToString();
                parsePurchase.Currency = purchase.product.CurrencyCode;
                parsePurchase.Value = purchase.product.ActualPriceValue();
                parsePurchase.ProductId = purchase.product.id;
                parsePurchase.Verify = ParsePurchase.VERIFY.PENDING;
                if (ParseManager.Instance.HasUser)
                {
                    parsePurchase.User = ParseManager.Instance.User;
                    parsePurchase.ACL = new ParseACL(ParseManager.Instance.User);
                }
                // Neither save is awaited. The record is saved again after a server reply with its
                // final status; if the call fails, it stays PENDING.
                parsePurchase.SaveAsync();

                VerifyPurchase(purchase, parsePurchase);

                GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.FINISHED, purchase.TransactionId, 1);
                // Chartboost tracking uses the Google purchase JSON and signature, and runs only
                // when AdvManager reports Chartboost initialized.
                if (AdvManager.Instance.CBInited)
                {
                    ChartboostSDK.Chartboost.trackInAppGooglePlayPurchaseEvent(purchase.product.Title, purchase.product.Description, purchase.product.ActualPrice, purchase.product.CurrencyCode, purchase.product.id, purchase.Google_PurchaseInfo.originalJson, purchase.Google_PurchaseInfo.signature);
                }
            }
            else
            {
                // A failed purchase gets no record, no verification and no award.
                WelrinorLog.Info(gameObject.name + "Product " + purchase.product.id + " purchase Failed");
                GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.FINISHED, String.Empty, 0);
            }
        }

        private void VerifyPurchase(UM_PurchaseResult purchase, ParsePurchase parsePurchase)
        {
            GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.VERIFYING, purchase.TransactionId, -1);
            IDictionary<string, object> argv = null;
            string serverFunction = null;
            // The server receives the Google purchase JSON, its signature and the order id.
            serverFunction = "validateReceiptAndroid";
            argv = new Dictionary<string, object>()
            {
                { "signedData", purchase.Google_PurchaseInfo.originalJson },
                { "signature", purchase.Google_PurchaseInfo.signature },
                { "transactionId", purchase.Google_PurchaseInfo.orderId }
            };

            WelrinorQuick.Instance.Execute(ParseCloud.CallFunctionAsync<string>(serverFunction, argv), (t) =>
            {
                // A faulted or cancelled call awards with no verification result, which Award
                // treats as verified.
                if (t.IsFaulted || t.IsCanceled)
                {
                    WelrinorLog.Error(" Verification Task Failed on Parse Server, no internet?");
                    Award(purchase);
                }
                else
                {
                    bool results = ParseValidationJson(t.Result);
                    if (results)
                    {
                        parsePurchase.Verify = ParsePurchase.VERIFY.VALID;
                        GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.VERIFIED, purchase.TransactionId, 1);
                    }
                    else
                    {
                        parsePurchase.Verify = ParsePurchase.VERIFY.INVALID;
                        GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.VERIFIED, purchase.TransactionId, 0);
                    }
                    parsePurchase.SaveAsync();
                    Award(purchase, results);
                }
            });
        }

        /// <summary>
        /// The reply counts as valid only when it is exactly the string "0"; any other reply,
        /// including null, marks the purchase invalid.
        /// </summary>
        private bool ParseValidationJson(string result)
        {
            return result == "0";
        }

        void Award(UM_PurchaseResult purchase, Nullable<bool> verificationResult = null)
        {
            // Only an explicit false blocks the reward. For example, Award(p) and Award(p, true)
            // both grant, while Award(p, false) does not.
            bool didVerify = !verificationResult.HasValue || (verificationResult.HasValue && verificationResult.Value);
            WelrinorLog.Info("Awarding: " + purchase.ToString());
            switch (purchase.product.id)
            {
                case Ids.GOLD_PILE:
                case Ids.GOLD_BAG:
                case Ids.GOLD_CHEST:
                    if (didVerify)
                    {
                        Currency reward1 = GetRewardNumber(purchase.product.id);
                        if(reward1.Gold > 0)
                            HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(global::Currency.GOLD, reward1.Gold);
                        LeanTween.delayedCall(1f, () =>
                        {
                            WelrinorToast.Instance.Show("Added " + purchase.product.Title + " successfully");
                        });
                    }
                    break;
                case Ids.DIAMOND_PILE:
                case Ids.DIAMOND_BAG:
                case Ids.DIAMOND_CHEST:
                    if (didVerify)
                    {
                        Currency reward2 = GetRewardNumber(purchase.product.id);
                        if(reward2.Diamond > 0)
                            HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(global::Currency.DIAMOND, reward2.Diamond);
							LeanTween.delayedCall(1f, () => {
							WelrinorToast.Instance.Show("Added " + purchase.product.Title + " successfully");
						});
                    }
                    break;
                case Ids.GOLD_DIAMOND_SHIP:
                    if (didVerify)
                    {
                        Currency reward3 = GetRewardNumber(purchase.product.id);
                        if(reward3.Gold > 0)
                            HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(global::Currency.GOLD, reward3.Gold);
                        if(reward3.Diamond > 0)
                            HeadingCanvas.Instance.globalCoinsUI.AddCoinsDefault(global::Currency.DIAMOND, reward3.Diamond, 0, 1.5f);
							LeanTween.delayedCall(2.5f, () => {
							WelrinorToast.Instance.Show("Added " + purchase.product.Title + " successfully");
						});
                    }
                    break;
            case Ids.LEVEL_UP:
                if (didVerify)
                {
                    // Adds the gap between current and maximum mana; for example, mana 40 with a
                    // maximum of 100 adds 60.
                    ManaManager.Instance.Add(ManaManager.Instance.MaxManaLevel - ManaManager.Instance.Mana);
                        LeanTween.delayedCall(1f, () => {
                            WelrinorToast.Instance.Show("Added " + purchase.product.Title + " successfully");
                        });
                }
                break;
                case Ids.REMOVE_ADS:
                    // Nothing is granted here. Only a false verification acts, removing the
                    // non-consumable purchase from the purchase manager.
                    if (!didVerify)
                        SA_Singleton<UM_InAppPurchaseManager>.instance.DeleteNonConsumablePurchase(purchase.product);
                    break;
                default:
                    // An unknown SKU grants nothing, but when verified it still reaches the
                    // revenue reporting below.
                    WelrinorLog.Error("Unknown product id: " + purchase.product.id);
                    break;
            }

            // Revenue is reported to Facebook and Google Analytics for every awarded purchase.
            // When the server was never reached, the item hit is labeled Pending and the award
            // event value is 0.
            if (didVerify)
            {
                WelrinorLog.Warn(gameObject.name + "Awarded: " + purchase.product.id);
                FB.AppEvents.LogPurchase(purchase.product.ActualPriceValue(), purchase.product.CurrencyCode);

                GoogleAnalytics.Client.SendTransactionHit(purchase.TransactionId, Application.platform.ToString(), purchase.product.CurrencyCode, purchase.product.ActualPriceValue(), 0f, 0f);
                GoogleAnalytics.Client.SendItemHit(purchase.TransactionId, purchase.product.Title, purchase.product.id, purchase.product.ActualPriceValue(), 1, verificationResult.HasValue ? "Verified" : "Pending", purchase.product.CurrencyCode);
                GoogleAnalytics.Client.SendEventHit(purchase.product.id, Analytics.AWARD, purchase.TransactionId, (verificationResult.HasValue ? 1 : 0));
            }
        }

		public Currency GetRewardNumber(string productId)
		{
            // sale is a percent bonus applied inside Currency; at 0, the amounts are exactly as
            // listed.
            int sale = 0;
			switch (productId)
			{
				case Ids.GOLD_PILE:
					return new Currency(1050, 0, sale);
				case Ids.GOLD_BAG:
					return new Currency(4400, 0, sale);
				case Ids.GOLD_CHEST:
					return new Currency(13000, 0, sale);
				case Ids.DIAMOND_PILE:
					return new Currency(0, 11, sale);
				case Ids.DIAMOND_BAG:
					return new Currency(0, 42, sale);
				case Ids.DIAMOND_CHEST:
					return new Currency(0, 135, sale);
				case Ids.GOLD_DIAMOND_SHIP:
					return new Currency(5000, 500, sale);
				default:
				// Unknown SKUs, including REMOVE_ADS and LEVEL_UP, return zero gold and zero
				// diamonds.
				WelrinorLog.Info("Unknown product id: " + productId);
					return new Currency(0, 0, 0);
			}
		}

		#endregion

		public class Currency
		{
			/// <summary>
			/// Each amount is scaled by 1 + sale/100 using float division and truncated to int. For
			/// example, gold 4400 with sale 25 gives 4400 × 1.25 = 5500, and sale 0 leaves every
			/// amount unchanged.
			/// </summary>
			public Currency(int gold, int diamond, int sale)
			{
				Gold = (int)
					(gold * (1f + sale / 100f));
				Diamond = (int)
					(diamond * (1f + sale / 100f));
			}

			public int Gold { get; private set; }

			public int Diamond { get; private set; }
		}

	}
}
