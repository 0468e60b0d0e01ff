/*
 * Declares static game-wide events, each with its own delegate type and a Raise method that
 * invokes it. Publishers call the Raise methods and subscribers attach handlers to the static
 * events, so no instance is needed. Subscriptions stay in place, independent of any scene object,
 * until they are removed. A Raise with no subscribers does nothing because of its null check.
 */
using UnityEngine;


namespace tag.product_name
{
    public class EventManager : MonoBehaviour
    {
        public delegate void OnGameStart();
        public static event OnGameStart onGameStart;
        /// <summary>
        /// Handlers run synchronously in subscription order, and an exception in one stops the rest
        /// from running for that raise.
        /// </summary>
        public static void RaiseOnGameStart()
        {
            if (onGameStart != null)
                onGameStart();
        }

        public delegate void OnGameOver();
        public static event OnGameOver onGameOver;
        public static void RaiseOnGameOver()
        {
            if (onGameOver != null)
                onGameOver();
        }

        public delegate void OnEnemyKill(int numberOfKilledEnemy);
        public static event OnEnemyKill onEnemyKill;
        /// <summary>
        /// The count is forwarded unchanged to every handler.
        /// </summary>
        public static void RaiseOnEnemyKill(int numberOfKilledEnemy)
        {
            if (onEnemyKill != null)
                onEnemyKill(numberOfKilledEnemy);
        }


        public delegate void OnTimeChange(float currentTimeInSecond);
        public static event OnTimeChange onTimeChange;
        public static void RaiseOnTimeChange(float currentTimeInSeconds)
        {
            if (onTimeChange != null)
                onTimeChange(currentTimeInSeconds);
        }

        public delegate void OnScoreChange(int score);
        public static event OnScoreChange onScoreChange;
        public static void RaiseOnScoreChange(int score)
        {
            if (onScoreChange != null)
                onScoreChange(score);
        }


        public delegate void OnBuffetMode(bool start, float timeOfBuffetMode);
        public static event OnBuffetMode onBuffetMode;

        /// <summary>
        /// One event covers both the start and the end of buffet mode; the start flag tells
        /// handlers which it is, and the time value travels with it.
        /// </summary>
        public static void RaiseOnStartBuffetMode(bool start, float timeOfBuffetMode)
        {
            if (onBuffetMode != null)
            {
                onBuffetMode(start, timeOfBuffetMode);
            }

        }

        public delegate void OnPurchase(IAPProduct iapProduct, bool isSuccess);
        public static event OnPurchase onPurchase;
        /// <summary>
        /// Raised for both outcomes, so handlers must check isSuccess before granting the product.
        /// </summary>
        public static void RaiseOnPurchase(IAPProduct iapProduct, bool isSuccess)
        {
            if (onPurchase != null)
                onPurchase(iapProduct, isSuccess);
        }

        public delegate void OnRevive();
        public static event OnRevive onRevive;

        public static void RaiseOnRevive()
        {

            if (onRevive != null)

                onRevive();
        }

        public delegate void OnStopAll();
        public static event OnStopAll onStopAll;

        public static void RaiseOnStopAll()
        {
            if (onStopAll != null)
                onStopAll();
        }

        public delegate void OnEquipDrone();
        public static event OnEquipDrone onEquipDrone;

        public static void RaiseOnEquipDrone()
        {
            if (onEquipDrone != null)
                onEquipDrone();
        }

        public delegate void OnStopDroneActivity();
        public static event OnStopDroneActivity onStopDroneActivity;

        public static void RaiseOnStopDroneActivity()
        {
            if (onStopDroneActivity != null)
                onStopDroneActivity();
        }
    }
}
