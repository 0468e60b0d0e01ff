/*
 * Singleton that moves a round through GameState. StartGame clears the pool, redraws the map, sets
 * the drone, zeroes the counters and raises the game-start event last. RevivePanelActivate raises
 * stop-all and shows the revive panel. GameOver raises game-over and swaps the gameplay view for
 * the first game-over view. While enabled, it listens for kill and score events and keeps the
 * round's kill count and coin total in fields. AddInDataCoin and AddInDataKill later move these
 * into saved data.
 */
using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// Runs a round: start, the kills and coins it counts, the revive panel and game over.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it is null for anything that reads it before this object wakes.
        /// </summary>
        public static GameManager Instance;

        /// <summary>
        /// The home view's daily claims set these two flags to true before they start a held-back
        /// round.
        /// </summary>
        public bool isBeakGuardFree;
        public bool isExtraLifeFree;
        public int numberOfEnemyKilled;
        public int numberOfCoinsCollected;
        public GameState gameState;

        void Awake()
        {
            Instance = this;
        }

        void OnEnable()
        {
            EventManager.onEnemyKill += EventManager_onEnemyKill;
            EventManager.onScoreChange += EventManager_onScoreChange;
        }

        void OnDisable()
        {
            EventManager.onEnemyKill -= EventManager_onEnemyKill;
            EventManager.onScoreChange -= EventManager_onScoreChange;
        }

        void EventManager_onEnemyKill(int numberOfKilledEnemy)
        {
            // The argument is assigned, not added, so the event's number is taken as the round's
            // total kills so far.
            numberOfEnemyKilled = numberOfKilledEnemy;
            int coins = CoinTimeAndChestManager.Instance.GetCoinsPerKill();
            // Only the first drone in birds decides the doubling. For example, 5 coins per kill
            // become 10 while it has double score.
            if (DroneManager.Instance.birds[0].isDoubleScore)
            {
                coins *= 2;
            }
            numberOfCoinsCollected += coins;
            SoundManager.Instance.PlayEnemyKill();
        }

        void EventManager_onScoreChange(int score)
        {
            // Coins from a score event are added as sent; they are never doubled.
            numberOfCoinsCollected += score;
            SoundManager.Instance.PlayCoinCollecting();
        }

        /// <summary>
        /// Home passes true, play again false; both start a round in the world centred at home.
        /// </summary>
        public void StartGame(bool isFromHome)
        {
            // The pool is despawned first, so nothing left from the last round stays in the
            // redrawn map.
            PoolManager.Instance.DespawnAll();
            spriteSheetManager.Instance.SetCurrentTile(ScrollScriptHomeView.currentRoomCounter);
            GridGenerator.Instance.DrawMap(MapType.FULLMAP);
            DroneDataManager.Instance.SetOrGetCurrentDrone(true);
            DataManager.Instance.GamePlayed++;
            // Both counters are zeroed before the game-start event is raised, so its listeners see
            // a fresh round.
            numberOfEnemyKilled = 0;
            numberOfCoinsCollected = 0;
            gameState = GameState.GAMEPLAY;
            UIManager.Instance.gameplayView.ShowView();
            // This is raised last, after the state is GAMEPLAY and the view is shown.
            // PowerUpsManager restarts its pickup spawning on it.
            EventManager.RaiseOnGameStart();
        }

        public void RevivePanelActivate()
        {
            // Stop-all is what halts pickup spawning in PowerUpsManager while the revive panel is
            // up.
            EventManager.RaiseOnStopAll();
            gameState = GameState.REVIVE;
            UIManager.Instance.revivepanel.ShowView();
        }

        public void GameOver()
        {
            gameState = GameState.GAMEOVER;
            UIManager.Instance.revivepanel.HideView();
            EventManager.RaiseOnGameOver();
            DroneDataManager.Instance.SetOrGetCurrentDrone(false);
            UIManager.Instance.gameplayView.HideView();
            UIManager.Instance.gameOverViewFirst.ShowView();
        }

        public void AddInDataCoin(int coins)
        {
            // The round's numberOfCoinsCollected is not added on its own; a caller must pass it in
            // here.
            DataManager.Instance.Coin += coins;
        }

        /// <summary>
        /// Adds the round's kills to the world it was played in.
        /// </summary>
        public void AddInDataKill()
        {
            // This reads numberOfEnemyKilled, so it must run before the next StartGame sets the
            // count back to 0.
            HomeViewDataManager.Instance.AddInCurrentEnvironMent(numberOfEnemyKilled);
        }

        public Transform GetDroneTransform()
        {
            return DroneDataManager.Instance.currentDroneObject.transform;
        }
    }
}
