/*
 * Computes the per-kill coin reward, the buffet-mode duration and chest payouts from inspector-set
 * base values, each scaled by a level kept in PlayerPrefs so that progress survives between
 * sessions. Coin and buffet values grow geometrically, as the base times (1 + percent/100) raised
 * to the level. Kills add up across games toward a chest threshold that grows linearly with the
 * chest level. Reaching the threshold raises the chest level, clears the count and starts a
 * coroutine on the game-over view. Instance is assigned in Awake, so other scripts can use it only
 * after this component has woken.
 */
using UnityEngine;

namespace tag.product_name
{
    public class CoinTimeAndChestManager : MonoBehaviour
    {
        [Header ("Coins Multiplayer")]
        public static CoinTimeAndChestManager Instance;

        public int initCoinsPerKill;
        public int initUpgradeCoinMultiplayer;
        public int coinPerKillPercentageIncrease;
        public int coinPerKillUpgradePercentageIncrease;
        public int initBuffetModeTime;
        public int initUpgradeBuffetModeTime;
        public int buffetModeTimePercentageIncrease;
        public int buffetModeUpgradePercentageIncrease;
        public int initalChestUnlockAtKills;
        public int numberOfCoinsInChest;
      
        public int chestNumberUpgradeIncrease;
        public int chestCoinsMultiPlayerMin;
        public int chestCoinsMultiPlayerMax;


        public int coinMultiplayerLevel 
        {
            get {return PlayerPrefs.GetInt("coinMultiplayerLevel" , 0);}
            set { PlayerPrefs.SetInt("coinMultiplayerLevel" , value);}
        }

        public int buffetModeLevel
        {
            get {return PlayerPrefs.GetInt("buffetModeLevel" ,0);}
            set {PlayerPrefs.SetInt("buffetModeLevel" ,value);}
        }

        /// <summary>
        /// Defaults to 1 rather than 0 because ChestUnlockAtKills subtracts 1, which gives the base
        /// threshold at the first level.
        /// </summary>
        public int chestLevel
        {
            get {return PlayerPrefs.GetInt("chestLevel" , 1);}
            set {PlayerPrefs.SetInt("chestLevel" ,value);}
        }

        /// <summary>
        /// Kills carried over between games until the chest fills, at which point the count is set
        /// back to 0.
        /// </summary>
        public int currentKillForChest
        {
            get {return PlayerPrefs.GetInt("currentKillForChest" ,0);}
            set {PlayerPrefs.SetInt("currentKillForChest" ,value);}
        }

        /// <summary>
        /// Upgrades are allowed while the level is below these caps, so levels run from 0 up to 51
        /// for coins and from 0 up to 26 for buffet time.
        /// </summary>
        private int maxCoinLevel = 51;
        private int maxBuffetLevel = 26;
        private void Awake() 
        {
            Instance = this;    
        }
        #region Coins Per Kill
        public int GetCoinsPerKill()
        {
            // With 10 percent, level 2 and a base of 5, this gives 1.1^2 * 5 = 6.05, which is
            // rounded up to 7 coins.
            float tempCoin =  Mathf.Pow(1+ (float)coinPerKillPercentageIncrease/100,coinMultiplayerLevel) * initCoinsPerKill ;
            return (int)Mathf.Ceil(tempCoin);
        }
        
        public int GetCoinsPerKillUpgradeCost()
        {
            float temp = Mathf.Pow(1+ (float)coinPerKillUpgradePercentageIncrease/100,coinMultiplayerLevel) * initUpgradeCoinMultiplayer ;
            return (int)Mathf.Ceil(temp);
        }

        public bool IsCoinUpgradable()
        {
            if(coinMultiplayerLevel < maxCoinLevel)
            {
                return true;
            }  
            return false;  
        }
        
        public int GetCurrentCoinPercentage()
        {
            // Uses level + 1 to report the bonus of the next level. With 10 percent and level 1,
            // this gives roughly 121, and 21 is returned.
            float tempcoin = Mathf.Pow(1+ (float)coinPerKillPercentageIncrease/100,coinMultiplayerLevel+1) * 100  ;
            Debug.Log(tempcoin);
            return (int)tempcoin -100;
        }
        #endregion

        #region BuffetTime
        public int GetBuffetTimeMultiplyer()
        {
            float tempBuffetTime =  Mathf.Pow(1+ (float)buffetModeTimePercentageIncrease/100,buffetModeLevel) * initBuffetModeTime;
            return (int)Mathf.Ceil(tempBuffetTime);
        }
        public int GetCurrentBuffetTimePercentage()
        {
            float tempcoin = Mathf.Pow(1+ (float)buffetModeTimePercentageIncrease/100,buffetModeLevel+1) * 100  ;
            Debug.Log(tempcoin);
            return (int)tempcoin -100;
        }
        public bool IsBuffetTimeUpgradable()
        {
            if(buffetModeLevel < maxBuffetLevel)
            {
                return true;
            }  
            return false;  
        }
        public int GetBuffetTimeMultiplyerCost()
        {
            float TempBuffetTime = Mathf.Pow(1+ (float)buffetModeUpgradePercentageIncrease/100,buffetModeLevel) * initUpgradeBuffetModeTime ;
            Debug.Log(TempBuffetTime+"TempBuffetTime");
            // Unlike the coin upgrade cost, this value is truncated instead of rounded up.
            return (int)TempBuffetTime;
        }
        #endregion

        #region ChestMethods
        public int GetChestCoin(int kill)
        {
            int tempCoins;
            // The payout uses the threshold minus one upgrade step. Unity's integer Random.Range
            // never returns its upper bound, so the multiplier runs from min to max - 1.
            int tempN = ChestUnlockAtKills() - chestNumberUpgradeIncrease;
            tempCoins = tempN * Random.Range(chestCoinsMultiPlayerMin,chestCoinsMultiPlayerMax) ;
            Debug.Log(DataManager.Instance.Coin + "coin");
            return tempCoins;
        }
        #endregion

        #region Increase Level
        public void IncreaseLevelOfCoins()
        {
            coinMultiplayerLevel++;
        }
        public void IncreaseLevelOfBuffetMode()
        {
            buffetModeLevel++;
        }
        #endregion

        #region ChestFunctions
        public float AmountOfKillInChestBar(int killInThisGame)
        {
            // The new kills are saved before the ratio is taken. When the chest fills, the count
            // is reset, so extra kills beyond the threshold are dropped. The returned ratio is
            // still the one from before the reset and can be above 1.
            currentKillForChest += killInThisGame;
            float amount = (float)currentKillForChest/ChestUnlockAtKills() ;
            Debug.Log(currentKillForChest+ "current : unlocksAt " +  ChestUnlockAtKills() +" amount" + amount);
            if(amount >=  1)
            {
                FullyLoadedChest();
            }
            return amount;
        }
        /// <summary>
        /// This overload only reads the fill ratio. It neither adds kills nor unlocks a chest.
        /// </summary>
        public float AmountOfKillInChestBar()
        {
        
            float amount = (float)currentKillForChest/ChestUnlockAtKills() ;
            Debug.Log(currentKillForChest+ "current : unlocksAt " +  ChestUnlockAtKills() +" amount" + amount);
            return amount;
        }
        public void IncreaseLevelOfChest()
        {
            chestLevel++;
            currentKillForChest = 0;
        }
        public int ChestUnlockAtKills()
        {
            // With a base of 10, a step of 5 and chest level 3, the threshold is 10 + 2 * 5 = 20
            // kills.
            int chestStartKills = initalChestUnlockAtKills + (chestLevel-1) * chestNumberUpgradeIncrease;
             Debug.Log(chestStartKills + "ChestUnlocksAtKills");
            return chestStartKills;
        }
        
        private void FullyLoadedChest()
        {
            // The level is raised and the count cleared before the UI coroutine starts, so any
            // later reading of the bar sees the new threshold and an empty count.
            IncreaseLevelOfChest();
            StartCoroutine(UIManager.Instance.gameOverViewFirst.UnLoadTheBarAndAddCoin());
        }
        #endregion
    }
}
