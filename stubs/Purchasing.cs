// Stand-in for the Unity IAP billing service (UnityEngine.Purchasing): plain. There is no store here,
// so every purchase fails as unpaid; only a test's own call can make it answer paid.
namespace UnityEngine.Purchasing
{
    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void ProcessPurchase(string productId);
        void OnPurchaseFailed(string productId, PurchaseFailureReason reason);
    }

    public class StoreController
    {
        static bool paid;

        /// <summary>For tests only: whether the store answers paid.</summary>
        public static void SetPaidForTest(bool value) { paid = value; }

        public void InitiatePurchase(string productId, IStoreListener listener)
        {
            if (paid) listener.ProcessPurchase(productId);
            else listener.OnPurchaseFailed(productId, PurchaseFailureReason.PaymentDeclined);
        }
    }
}
