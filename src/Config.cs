using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// Waits shared by every coroutine, made once.
    /// </summary>
    public static class Config
    {
        public static readonly WaitForSeconds waitForOneSecond = new WaitForSeconds(1f);
        static readonly WaitForSeconds waitForHalfSeconds = new WaitForSeconds(0.5f);
        static readonly WaitForSeconds waitForSecondPointOne = new WaitForSeconds(0.1f);
        static readonly WaitForSeconds waitForFiveSeconds = new WaitForSeconds(5f);
        // The drone's spawn delay; it ends before EnemyManager reads the drone 4 s + 2 s into a round.
        static readonly WaitForSeconds waitForDroneSpawning = new WaitForSeconds(2f);

        public static WaitForSeconds GetWaitForOneSecond() { return waitForOneSecond; }
        public static WaitForSeconds GetWaitForHalfSeconds() { return waitForHalfSeconds; }
        public static WaitForSeconds GetWaitForSecondPointOne() { return waitForSecondPointOne; }
        public static WaitForSeconds GetWaitForFiveSeconds() { return waitForFiveSeconds; }
        public static WaitForSeconds GetWaitForDroneSpawning() { return waitForDroneSpawning; }

        public static class PowerUpBuyStatus
        {
            // A power-up still to buy.
            public const ItemStatus BuyNow = ItemStatus.Locked;
        }
    }
}
