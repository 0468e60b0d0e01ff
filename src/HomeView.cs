using UnityEngine;

namespace tag.product_name
{
    public class HomeView : BaseView
    {
        public GameObject PopUpFirstDailyPowerUp;
        public GameObject PopUpSecondDailyPowerUp;

        void OnEnable()
        {
            HomeViewDataManager.Instance.InitializeFirst();
        }

        /// <summary>
        /// Starts a round in the centred world and leaves home.
        /// </summary>
        public void OnPlay()
        {
            GameManager.Instance.StartGame(true);
            HideView();
        }

        /// <summary>
        /// The first daily popup's claim: a free beak guard for the round it held back.
        /// </summary>
        public void ClaimFirstDailyPowerUp()
        {
            GameManager.Instance.isBeakGuardFree = true;
            PopUpFirstDailyPowerUp.SetActive(false);
            StartHeldBackGame();
        }

        /// <summary>
        /// The second daily popup's claim: a free extra life for the round it held back.
        /// </summary>
        public void ClaimSecondDailyPowerUp()
        {
            GameManager.Instance.isExtraLifeFree = true;
            PopUpSecondDailyPowerUp.SetActive(false);
            StartHeldBackGame();
        }

        void StartHeldBackGame()
        {
            GameManager.Instance.StartGame(false);
            UIManager.Instance.gameOverViewFirst.HideView();
        }
    }
}
