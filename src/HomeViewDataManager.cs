/*
 * Drives the home screen's environment picker. It stores each environment's lock status in
 * PlayerPrefs by array index, shows a price or "Play" for the environment the scroller points at,
 * and lets the player unlock it with coins. It also keeps per-environment kill counts in
 * PlayerPrefs and reports them as a fraction of an inspector-set total.
 * GetPercentageOfCurrentEnvironment records which environment was asked about, and
 * AddInCurrentEnvironMent adds kills to that one, so the query must come first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class HomeViewDataManager : MonoBehaviour
    {
        public static HomeViewDataManager Instance;

        /// <summary>
        /// Denominators for GetPercentageOfCurrentEnvironment; because they are float, the stored
        /// int counts are divided as floats rather than truncated.
        /// </summary>
        public float forestTotalEnemy;
        public float snowTotalEnemy;
        public float spaceTotalEnemy;
        public float volcanoTotalEnemy;
        public float desertTotalEnemy;

        private int ForestEnemy
        {
            get { return PlayerPrefs.GetInt("forestEnemy", 0); }
            set
            {
                PlayerPrefs.SetInt("forestEnemy", value);

            }
        }
        private int SnowEnemy
        {
            get { return PlayerPrefs.GetInt("snowEnemy", 0); }
            set
            {
                PlayerPrefs.SetInt("snowEnemy", value);

            }
        }
        private int SpaceEnemy
        {
            get { return PlayerPrefs.GetInt("spaceEnemy", 0); }
            set
            {
                PlayerPrefs.SetInt("spaceEnemy", value);

            }
        }
        private int VolcanoEnemy
        {
            get { return PlayerPrefs.GetInt("volcanoEnemy", 0); }
            set
            {
                PlayerPrefs.SetInt("volcanoEnemy", value);
            }
        }
        private int DesertEnemy
        {
            get { return PlayerPrefs.GetInt("desertEnemy", 0); }
            set
            {
                PlayerPrefs.SetInt("desertEnemy", value);

            }
        }


        public EnvironmentUnlockData[] environmentData;



        public Text price;
        public GameObject priceButton;

        int currentIndex;
        [SerializeField] GameObject lockObject;

        private WaitForSeconds waitForSecond;
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {


            // The first run writes the inspector statuses and sets the flag; later runs replace
            // them with stored ones, using status value 0 for any missing key.
            if (PlayerPrefs.GetInt("isLoadedEnvironmentData", 0) == 1)
            {
                LoadData();
            }
            else
            {
                SaveData();
                PlayerPrefs.SetInt("isLoadedEnvironmentData", 1);
            }

            waitForSecond = new WaitForSeconds(0.15f);
        }

        /// <summary>
        /// Refreshes only the price label and leaves the lock object as it is, unlike the
        /// coroutine. An index outside environmentData throws IndexOutOfRangeException.
        /// </summary>
        public void InitializeFirst()
        {

            currentIndex = ScrollScriptHomeView.currentRoomCounter;

            if (environmentData[currentIndex].itemStatus == ItemStatus.Locked)
            {
                price.text = environmentData[currentIndex].Price.ToString();

            }
            else
            {
                price.text = "Play";
            }

        }

        EnvironmentType currentEnvironment;
        /// <summary>
        /// Example: 30 desert kills against a desertTotalEnemy of 120 gives 30 / 120f = 0.25. A
        /// total of 0 gives infinity, or NaN when the count is also 0. Any type not listed falls to
        /// volcano.
        /// </summary>
        public float GetPercentageOfCurrentEnvironment(EnvironmentType environmentType)
        {
            currentEnvironment = environmentType;

            switch (environmentType)
            {
                case EnvironmentType.DESERT:
                    return DesertEnemy / desertTotalEnemy;
                case EnvironmentType.FOREST:
                    return ForestEnemy / forestTotalEnemy;
                case EnvironmentType.SNOW:
                    return SnowEnemy / snowTotalEnemy;
                case EnvironmentType.SPACE:
                    return SpaceEnemy / spaceTotalEnemy;
                default:
                    return VolcanoEnemy / volcanoTotalEnemy;
            }
        }

        /// <summary>
        /// Uses the environment last passed to GetPercentageOfCurrentEnvironment, or the enum's
        /// default value if none has been passed yet; each += reads and then writes PlayerPrefs.
        /// </summary>
        public void AddInCurrentEnvironMent(int enemiesKilled)
        {
            switch (currentEnvironment)
            {
                case EnvironmentType.DESERT:
                    DesertEnemy += enemiesKilled;
                    break;
                case EnvironmentType.FOREST:
                    ForestEnemy += enemiesKilled;
                    break;
                case EnvironmentType.SNOW:
                    SnowEnemy += enemiesKilled;
                    break;
                case EnvironmentType.SPACE:
                    SpaceEnemy += enemiesKilled;
                    break;
                default:
                    VolcanoEnemy += enemiesKilled;
                    break;
            }
        }
        void LoadData()
        {
            for (int i = 0; i < environmentData.Length; i++)
            {
                environmentData[i].itemStatus = (ItemStatus)PlayerPrefs.GetInt("EnvironmentData" + i, 0);
            }
        }

        void SaveData()
        {
            for (int i = 0; i < environmentData.Length; i++)
            {
                PlayerPrefs.SetInt("EnvironmentData" + i, (int)environmentData[i].itemStatus);
            }

        }
        /// <summary>
        /// Waits one Config-provided delay before reading the index, so it sees the scroller's
        /// counter as it stands after that wait.
        /// </summary>
        IEnumerator waitForFewSeconds()
        {

            yield return Config.GetWaitForSecondPointOne();


            currentIndex = ScrollScriptHomeView.currentRoomCounter;
            if (environmentData[currentIndex].itemStatus == ItemStatus.Locked)
            {
                price.text = environmentData[currentIndex].Price.ToString();
                lockObject.SetActive(true);

            }
            else
            {
                price.text = "Play";
                lockObject.SetActive(false);
            }
        }
        public void OnDragEnd()
        {
            StartCoroutine(waitForFewSeconds());
        }
        /// <summary>
        /// Acts on currentIndex as last set by InitializeFirst or the coroutine. Example: with 500
        /// coins and a price of 300, the balance becomes 200 and the environment unlocks; with 200
        /// coins the header's plus action runs instead.
        /// </summary>
        public void ClickOnPurchase()
        {
            SoundManager.Instance.PlayButton();
            if (environmentData[currentIndex].itemStatus == ItemStatus.UnLocked)
            {
                UIManager.Instance.homeView.OnPlay();
            }
            else if (DataManager.Instance.Coin >= environmentData[currentIndex].Price)
            {

                DataManager.Instance.Coin -= environmentData[currentIndex].Price;
                environmentData[currentIndex].itemStatus = ItemStatus.UnLocked;
                price.text = "Play";
                string planetInfo = environmentData[currentIndex].tip;
                UIManager.Instance.popupPanel.GetPopUp(string.Empty, planetInfo, false);
                UIManager.Instance.popupPanel.ShowView();
                lockObject.SetActive(false);
            }
            else
            {
                UIManager.Instance.headerView.ClickOnPlus();
            }
            // Runs on every branch, so the header is refreshed after each click and any status
            // change from a purchase is written to PlayerPrefs here.
            UIManager.Instance.headerView.DisplayNecessary();

            SaveData();

        }

    }
}
