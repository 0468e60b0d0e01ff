/*
 * Wraps six PlayerPrefs integer keys as properties on a component that other scripts reach through
 * a static Instance set in Awake. Each getter reads the stored value and falls back to 0, or to 1
 * for isDailyItemClaimed, when the key is absent. Each setter writes straight to PlayerPrefs, so a
 * compound update such as Coin -= price reads the store once and writes it once.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace tag.product_name
{
    public class DataManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so reading it before any Awake has run gives null, and with several
        /// instances the last one to wake wins.
        /// </summary>
        public static DataManager Instance;

        public int FirstTime
        {
            get { return PlayerPrefs.GetInt("firsttime", 0); }
            set
            {
                PlayerPrefs.SetInt("firsttime", value);
            }
        }

        public int GamePlayed
        {
            get { return PlayerPrefs.GetInt("gamePlaying", 0); }
            set
            {
                PlayerPrefs.SetInt("gamePlaying", value);
            }
        }

      
        public int HighScore
        {
            get { return PlayerPrefs.GetInt("highScore", 0); }
            set
            {
                PlayerPrefs.SetInt("highScore", value);
            }
        }

     
        public int Coin
        {
            get { return PlayerPrefs.GetInt("coin", 0); }
            set
            {
                PlayerPrefs.SetInt("coin", value);
            }
        }

         
        
       public int Kill
        {
            get { return PlayerPrefs.GetInt("kill", 0); }
            set
            {
                PlayerPrefs.SetInt("kill", value);
            }
        }
        public int isDailyItemClaimed
        {
            get { return PlayerPrefs.GetInt("clainDailyitem", 1); }
            set
            {
                PlayerPrefs.SetInt("clainDailyitem", value);
            }
        }
       
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {


        }
    }
}
