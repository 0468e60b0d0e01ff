/*
 * Singleton that asks a StoreController to buy the beak-guard product id and acts as its
 * IStoreListener. Each answer is passed on through EventManager.RaiseOnPurchase, with true when
 * the purchase is processed and false after logging a failure.
 */
using UnityEngine;
using UnityEngine.Purchasing;

namespace tag.product_name
{
    /// <summary>
    /// In-app purchases through the store; the answer goes out as EventManager.onPurchase.
    /// </summary>
    public class IapManager : MonoBehaviour, IStoreListener
    {
        public static IapManager Instance;
        /// <summary>
        /// This is a public field, so a value set in the inspector replaces this default.
        /// </summary>
        public string beakGuardProductId = "beak_guard";
        private readonly StoreController storeController = new StoreController();

        void Awake()
        {
            Instance = this;
        }

        public void BuyBeakGuard()
        {
            storeController.InitiatePurchase(beakGuardProductId, this);
        }

        public void ProcessPurchase(string productId)
        {
            EventManager.RaiseOnPurchase(IAPProduct.RemoveAds, true);
        }

        public void OnPurchaseFailed(string productId, PurchaseFailureReason reason)
        {
            Debug.Log("Purchase of " + productId + " failed: " + reason);
            EventManager.RaiseOnPurchase(IAPProduct.RemoveAds, false);
        }
    }
}
