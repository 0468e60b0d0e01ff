/*
 * Singleton that spawns a random pickup every spawnInterval seconds while a round runs, at a
 * position taken from EnemyManager. Spawning starts on game start and on revive, and stops on
 * stop-all and on game over. StartPowerup applies a pickup's effect. Double point and colorful
 * ball are timed: each starts its own coroutine that undoes the effect after doublePointTime or
 * the buffet time. Colorful ball also raises the buffet-mode event when it starts and when it
 * ends.
 */
using System.Collections;
using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// Spawns pickups while a round runs and starts the power-up a pickup gives.
    /// </summary>
    public class PowerUpsManager : MonoBehaviour
    {
        public static PowerUpsManager Instance;

        public bool isBuffetModeOn;
        public float spawnInterval = 10f;
        public float doublePointTime = 10f;
        /// <summary>
        /// Holds only the latest spawn loop; each start overwrites it.
        /// </summary>
        private Coroutine spawning;

        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onStopAll += StopSpawning;
            EventManager.onGameOver += StopSpawning;
            // A revive starts a new loop, so its first pickup comes a full interval after the
            // revive.
            EventManager.onRevive += StartSpawning;
        }

        void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onStopAll -= StopSpawning;
            EventManager.onGameOver -= StopSpawning;
            EventManager.onRevive -= StartSpawning;
        }

        void EventManager_onGameStart()
        {
            // Stopping before starting keeps a new round from running two spawn loops at once.
            StopSpawning();
            StartSpawning();
        }

        void StartSpawning()
        {
            spawning = StartCoroutine(SpawnPickups());
        }

        void StopSpawning()
        {
            if (spawning != null)
            {
                StopCoroutine(spawning);
            }
        }

        public void StartPowerup(PowerupType powerupType)
        {
            switch (powerupType)
            {
                case PowerupType.DOUBLE_POINT:
                    DroneManager.Instance.ApplyDoublePoint();
                    // Every pickup starts its own timer. For example, double points picked up at
                    // t=0 and t=6 are disabled at t=10 and again at t=16.
                    StartCoroutine(EndDoublePoint());
                    break;
                case PowerupType.COLORFUL_BALL:
                    // The duration is read once here, and that same number goes to the start event
                    // and the end timer.
                    float buffetTime = CoinTimeAndChestManager.Instance.GetBuffetTimeMultiplyer();
                    DroneManager.Instance.ApplyColorfulBall();
                    isBuffetModeOn = true;
                    EventManager.RaiseOnStartBuffetMode(true, buffetTime);
                    StartCoroutine(EndBuffetMode(buffetTime));
                    break;
                // Slow-down has no timer in this class. BEAK_GUARD and EXTRA_LIFE match no case,
                // so they do nothing here.
                case PowerupType.SLOW_DOWN_ROTATION:
                    DroneManager.Instance.GetComponent<Rotation>().SlowDownRotationPower();
                    break;
            }
        }

        IEnumerator EndDoublePoint()
        {
            yield return new WaitForSeconds(doublePointTime);
            DroneManager.Instance.DisableDoublePoint();
        }

        /// <summary>
        /// StopSpawning does not stop these end timers, so they still fire after stop-all or game
        /// over. WaitForSeconds uses scaled time, so a popup that sets the time scale to 0 holds
        /// them back.
        /// </summary>
        IEnumerator EndBuffetMode(float buffetTime)
        {
            yield return new WaitForSeconds(buffetTime);
            isBuffetModeOn = false;
            DroneManager.Instance.DisableColorfulBall();
            EventManager.RaiseOnStartBuffetMode(false, 0f);
        }

        /// <summary>
        /// One pickup of the four kinds each interval, away from the drone as enemies are placed.
        /// </summary>
        IEnumerator SpawnPickups()
        {
            // One wait object is reused, so spawnInterval is read only when the loop starts;
            // changing it later does not affect a running loop.
            WaitForSeconds wait = new WaitForSeconds(spawnInterval);
            while (true)
            {
                yield return wait;
                Transform pickup;
                // This gives 0 to 3, so each of the four kinds has a 1 in 4 chance. A 3 falls to
                // default and spawns a coin.
                switch (Utility.GetRandom(0, 4))
                {
                    case 0:
                        pickup = PoolManager.Instance.SpawnSlowDownRotation();
                        break;
                    case 1:
                        pickup = PoolManager.Instance.SpawnDoublePowerup();
                        break;
                    case 2:
                        pickup = PoolManager.Instance.SpawnColorfulBall();
                        break;
                    default:
                        pickup = PoolManager.Instance.Coin();
                        break;
                }
                // The pickup is spawned first and moved afterwards, to a position from
                // EnemyManager.GetLocation.
                pickup.position = EnemyManager.Instance.GetLocation();
            }
        }
    }
}
