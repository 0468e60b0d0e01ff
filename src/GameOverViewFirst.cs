/*
 * Shows the end-of-run summary screen. On each enable it reads the run's kill and coin counts from
 * GameManager, resets two floating count labels, records a new high score and starts the kill
 * animation into the chest bar. Player actions then run coroutines that fly the coin label, bank
 * coins through GameManager.AddInDataCoin and end on the home view or a restart. The coinAmount
 * field is the shared state: it gates the collect and double buttons, GetReward doubles it, and it
 * decides whether skip and play animate a collection first. Home and restart buttons are hidden
 * while a collection coroutine runs and shown again at its end; CoinPanelSetup and BuffetTimeSetup
 * are rerun after most coin changes so both upgrade buttons match the current balance.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class GameOverViewFirst : BaseView
    {
        /// <summary>
        /// Label showing the number of kills from the finished run.
        /// </summary>
        public Text enemiesKilled;
        public Text coinsCollected;
        /// <summary>
        /// Floating label that flies toward a fixed anchored point during coin collection and is
        /// hidden otherwise; its laid-out position is stored in coinFirstPosition and restored on
        /// every enable.
        /// </summary>
        public GameObject coin;
        /// <summary>
        /// Floating label for the kill count, animated the same way as coin and reset from
        /// killFirstPosition.
        /// </summary>
        public GameObject kill;
        public Image bar;
        /// <summary>
        /// Receives plain status strings from OnEnable and ClickOnDouble.
        /// </summary>
        public Text textDebug;
        public GameObject highScore;
        public FillChestBar fillChestBar;
        Coroutine currentEnumerator;
        /// <summary>
        /// Anchored position of the kill label as laid out, captured once so later animations can
        /// be undone.
        /// </summary>
        Vector3 killFirstPosition;
        /// <summary>
        /// Keeps GetPosition from running again, so a later enable cannot capture a position an
        /// animation left behind.
        /// </summary>
        bool isFirstPositionCaptured;
        Vector3 coinFirstPosition;
        private float totalTime = 5.0f;
        /// <summary>
        /// Coins earned this run, copied from GameManager on enable and doubled by GetReward. Zero
        /// disables the collect and double buttons and lets skip and play move on without a
        /// collection animation.
        /// </summary>
        public int coinAmount;
        /// <summary>
        /// Kills from this run, compared against the stored high score and used for the chest-bar
        /// fill and the share text.
        /// </summary>
        public int killAmount;
        [SerializeField] GameObject homeButton, watchVideo, restartButton;
        [SerializeField] Vector3 currentHome, centerHome;
        [SerializeField] private Text doubleText;
        [SerializeField] GameObject coinButton, chestCoin, watchHighlighter, coinHighlighter;
        [SerializeField] GameObject image1X;
        [Header("CoinPanel")]
        [SerializeField] private Text coinIncrementText, coinButtonIncrementText;
        /// <summary>
        /// Widgets of the coins-per-kill upgrade row, refreshed by CoinPanelSetup and used by
        /// ClickOnUpgradeCoinByKill.
        /// </summary>
        [SerializeField] private GameObject coinUpgradeButton, coinParticleEffect, coinLightningStrike, coinFloatingText ,coinUpgradeHighlighter;

        [Header("BuffetPanel")]
        [SerializeField] private Text buffetTimeIncrementText, buffetButtonTimeIncrementText;
        /// <summary>
        /// Widgets of the buffet-time upgrade row, refreshed by BuffetTimeSetup and used by
        /// ClickOnUpgradeBuffetMode.
        /// </summary>
        [SerializeField] private GameObject buffetTimeUpgradeButton, buffetTimeParticleEffect, buffetLightningStrike,buffetTimeFloatingText ,buffetUpgradeHighlighter;

        /// <summary>
        /// Unity calls this each time the view becomes active, so every showing rebuilds the screen
        /// from GameManager's current run counts.
        /// </summary>
        private void OnEnable()
        {

            // The labels' layout positions are captured on the first enable only, before any
            // animation has moved them.
            if (!isFirstPositionCaptured)
            {
                GetPosition();
                isFirstPositionCaptured = true;
            }
            // Runs on every enable, including the first, and leaves both floating labels inactive
            // until an animation shows them.
            SetPosition();
            killAmount = GameManager.Instance.numberOfEnemyKilled;
            enemiesKilled.text = killAmount.ToString();
            coinAmount = GameManager.Instance.numberOfCoinsCollected;
            coinsCollected.text = coinAmount.ToString();
            // Previews the doubled reward, e.g. 15 coins shows 30.
            doubleText.text = (coinAmount * 2).ToString();
            UIManager.Instance.headerView.DisplayNecessary();
            textDebug.text = "OnEnable";
            // With zero coins there is nothing to collect or double, so both buttons are disabled,
            // faded almost invisible and their highlighters hidden. The else branch restores full
            // alpha and the highlighters because the same objects carry over from the previous
            // showing.
            if (coinAmount == 0)
            {
                coinButton.GetComponent<Button>().enabled = false;
                coinButton.GetComponent<Image>().DOFade(0.001f, 0.005f);
                watchVideo.GetComponent<Button>().enabled = false;
                watchVideo.GetComponent<Image>().DOFade(0.1f, 0.005f);
                coinHighlighter.SetActive(false);
                watchHighlighter.SetActive(false);
                watchVideo.SetActive(false);
                image1X.SetActive(false);
            }
            else
            {
                coinButton.GetComponent<Button>().enabled = true;
                coinButton.GetComponent<Image>().DOFade(1f, 0.005f);
                watchVideo.GetComponent<Button>().enabled = true;
                watchVideo.GetComponent<Image>().DOFade(1f, 0.005f);

                coinHighlighter.SetActive(true);
                watchHighlighter.SetActive(true);
                watchVideo.SetActive(true);
                image1X.SetActive(true);
            }

            // Strictly greater: equalling the stored high score changes nothing. Example: stored
            // 20 and 21 kills store 21 and post 21 under "High_Score".
            if (killAmount > DataManager.Instance.HighScore)
            {
                DataManager.Instance.HighScore = killAmount;
                LeaderBoardManager.Instance.OnAddScoreToLeaderBorad(killAmount, "High_Score");
            }
            // The kill animation runs on its own; the upgrade panels are filled right away,
            // against the coin balance before this run's coins are banked.
            StartCoroutine(CoinCollectingKill(false));
            CoinPanelSetup();
            BuffetTimeSetup();
        }

        private void OnDisable()
        {

        }
        /// <summary>
        /// Moves the header with LocateHeader(false) before the base class hides the view.
        /// </summary>
        public override void HideView()
        {
            UIManager.Instance.headerView.LocateHeader(false);
            base.HideView();
        }

        /// <summary>
        /// Moves the header with LocateHeader(true) before the base class shows the view.
        /// </summary>
        public override void ShowView()
        {
            UIManager.Instance.headerView.LocateHeader(true);
            base.ShowView();
        }
        #region Public Methods

        /// <summary>
        /// For the coin collection after the reward ad
        /// </summary>
        /// <param name="isRewarded">True if the reward was earned and the coins are doubled</param>
        public void GetReward(bool isRewarded)
        {
            // Only a granted reward doubles the amount. Either way the video button is retired and
            // ClickOnCollectMoney banks coinAmount, so a refused reward still collects the plain
            // amount. Example: 12 coins with the reward bank 24.
            if (isRewarded)
            {
                coinAmount *= 2;
                coinsCollected.text = coinAmount.ToString();
            }
            watchVideo.SetActive(false);
            watchVideo.GetComponent<Button>().enabled = false;
            watchVideo.GetComponent<Image>().DOFade(0.1f, 0.005f);
            ClickOnCollectMoney();
        }

        /// <summary>
        /// Rebuilds the coins-per-kill upgrade row from CoinTimeAndChestManager and
        /// DataManager.Coin. It runs on enable and after coins are banked or spent, so the button
        /// follows the balance.
        /// </summary>
        public void CoinPanelSetup()
        {
            coinIncrementText.text = "Coins per Kill Up by " + CoinTimeAndChestManager.Instance.GetCurrentCoinPercentage() + "%";
            // At max level the button shows "Max Level" instead of a cost.
            if (CoinTimeAndChestManager.Instance.IsCoinUpgradable())
            {
                coinButtonIncrementText.text = CoinTimeAndChestManager.Instance.GetCoinsPerKillUpgradeCost().ToString();
            }
            else
            {
                coinButtonIncrementText.text = "Max Level";
            }

            // The button works only when the upgrade is affordable and not maxed; a cost equal to
            // the balance counts as affordable. Otherwise it fades to half alpha and its lightning
            // tween and highlighter stop.
            if(CoinTimeAndChestManager.Instance.GetCoinsPerKillUpgradeCost() <= DataManager.Instance.Coin && CoinTimeAndChestManager.Instance.IsCoinUpgradable())
            {
                coinUpgradeButton.GetComponent<Button>().enabled = true;
                coinUpgradeButton.GetComponent<Image>().DOFade(1f, 0.005f);
                coinLightningStrike.GetComponent<LightningStrike>().StartTweening();
                coinUpgradeHighlighter.SetActive(true);
            }
            else
            {
                coinUpgradeButton.GetComponent<Button>().enabled = false;
                coinUpgradeButton.GetComponent<Image>().DOFade(0.5f, 0.005f);
                coinLightningStrike.GetComponent<LightningStrike>().StopTweening();
                coinUpgradeHighlighter.SetActive(false);
            }
        }
        /// <summary>
        /// Same layout and rules as CoinPanelSetup, applied to the buffet-time upgrade row.
        /// </summary>
        public void BuffetTimeSetup()
        {
            buffetTimeIncrementText.text = "Buffet Time Up by " + CoinTimeAndChestManager.Instance.GetCurrentBuffetTimePercentage() + "%";
            if (CoinTimeAndChestManager.Instance.IsBuffetTimeUpgradable())
            {
                buffetButtonTimeIncrementText.text = CoinTimeAndChestManager.Instance.GetBuffetTimeMultiplyerCost().ToString();
            }
            else
            {
                buffetButtonTimeIncrementText.text = "Max Level";
            }

            // Adds a third condition to the coin panel's rule: GamePlayed must be at least 3
            // before the buffet upgrade button is enabled.
            if (CoinTimeAndChestManager.Instance.GetBuffetTimeMultiplyerCost() <= DataManager.Instance.Coin && CoinTimeAndChestManager.Instance.IsBuffetTimeUpgradable() && DataManager.Instance.GamePlayed>2)
            {
                buffetTimeUpgradeButton.GetComponent<Button>().enabled = true;
                buffetTimeUpgradeButton.GetComponent<Image>().DOFade(1f, 0.005f);
                buffetLightningStrike.GetComponent<LightningStrike>().StartTweening();
                buffetUpgradeHighlighter.SetActive(true);
            }
            else
            {
                buffetTimeUpgradeButton.GetComponent<Button>().enabled = false;
                buffetTimeUpgradeButton.GetComponent<Image>().DOFade(0.5f, 0.005f);
                buffetLightningStrike.GetComponent<LightningStrike>().StopTweening();
                buffetUpgradeHighlighter.SetActive(false);
            }
        }
        #endregion

        #region Private methods

        /// <summary>
        /// For getting the default position
        /// </summary>
        void GetPosition()
        {
            // anchoredPosition3D also keeps the z offset, so restoring it puts the label back
            // exactly.
            killFirstPosition = kill.GetComponent<RectTransform>().anchoredPosition3D;
            coinFirstPosition = coin.GetComponent<RectTransform>().anchoredPosition3D;
        }

        /// <summary>
        /// For setting he postion to the first position
        /// </summary>
        void SetPosition()
        {
            // Each label is briefly activated, put back at its captured position and at unit scale
            // (the animations shrink it to 0.5), then hidden again.
            kill.SetActive(true);
            coin.SetActive(true);
            kill.GetComponent<RectTransform>().anchoredPosition3D = killFirstPosition;
            coin.GetComponent<RectTransform>().anchoredPosition3D = coinFirstPosition;
            kill.GetComponent<RectTransform>().localScale = Utility.GetAndSetVector2(1, 1);
            coin.GetComponent<RectTransform>().localScale = Utility.GetAndSetVector2(1, 1);
            kill.SetActive(false);
            coin.SetActive(false);
        }

        /// <summary>
        /// TO Goto the main screen
        /// </summary>
        void HomeViewScreen()
        {
            // The home view is shown before this one is hidden.
            UIManager.Instance.homeView.ShowView();
            HideView();
        }

        /// <summary>
        /// For restart
        /// </summary>
        void Restart()
        {
            // If the first daily power-up was used and is back to BuyNow, its flag is cleared and
            // its popup is shown instead of starting a game. The second power-up is checked only
            // when the first case fails, and a game starts only when neither popup opens. Clearing
            // the flag means each use triggers its popup once. OnPlay repeats these checks inline
            // for its zero-coin path, so both places must change together.
            if (PlayerPrefs.GetInt("isFirstPowerUpUsed") == 1 && PowerUpDataManager.Instance.powerUpData[0].itemStatus == Config.PowerUpBuyStatus.BuyNow)
            {
                PlayerPrefs.SetInt("isFirstPowerUpUsed", 0);
                UIManager.Instance.homeView.PopUpFirstDailyPowerUp.SetActive(true);
            }
            else if (PlayerPrefs.GetInt("isSecondPowerUpUsed") == 1 && PowerUpDataManager.Instance.powerUpData[1].itemStatus == Config.PowerUpBuyStatus.BuyNow)
            {
                PlayerPrefs.SetInt("isSecondPowerUpUsed", 0);
                UIManager.Instance.homeView.PopUpSecondDailyPowerUp.SetActive(true);
            }
            else
            {
                GameManager.Instance.StartGame(false);
                HideView();
            }

        }

        /// <summary>
        /// For unloading the bar and adding coins
        /// </summary>
        /// <returns></returns>
        public IEnumerator UnLoadTheBarAndAddCoin()
        {

            // Hides navigation, asks CoinTimeAndChestManager for the chest payout for killAmount,
            // shows a level-up popup without a zero time scale, then after further waits banks the
            // payout and refreshes the header.
            yield return Config.GetWaitForOneSecond();
            homeButton.SetActive(false);
            restartButton.SetActive(false);
            watchVideo.SetActive(false);

            // The payout is fixed here, before the popup, so the popup text and the banked amount
            // are the same number.
            int chestCoinNumber = CoinTimeAndChestManager.Instance.GetChestCoin(killAmount);

            yield return Config.GetWaitForHalfSeconds();

            string description = "You have levelled up to Level  " + CoinTimeAndChestManager.Instance.chestLevel
                + "! \n\n\nAnd earned bonus of " + chestCoinNumber  + " coins!";
            UIManager.Instance.popupPanel.GetPopUpWithoutZeroTimeScale("", description, false);

            yield return Config.GetWaitForOneSecond();
            yield return Config.GetWaitForOneSecond();
            yield return Config.GetWaitForSecondPointOne();

            Sequence s = DOTween.Sequence();
            chestCoin.SetActive(false);
            GameManager.Instance.AddInDataCoin(chestCoinNumber);
            Debug.Log(DataManager.Instance.Coin + "coin");
            UIManager.Instance.headerView.DisplayNecessary();

            
            // Without an argument, AmountOfKillInChestBar gives the fill that is set directly once
            // the chest has paid out.
            fillChestBar.barImage.fillAmount = CoinTimeAndChestManager.Instance.AmountOfKillInChestBar();

            // The video button comes back only when there are coins to double.
            if (coinAmount > 0)
            {
                watchVideo.SetActive(true);
            }
            homeButton.SetActive(true);
            restartButton.SetActive(true);
            // Panels are refreshed after the chest coins are banked, so an upgrade they now afford
            // becomes clickable.
            CoinPanelSetup();
            BuffetTimeSetup();
        }

        /// <summary>
        /// For collecting the total coins
        /// </summary>
        /// <returns></returns>
        IEnumerator CoinCollection()
        {
            // Started by ClickOnCollectMoney. For one second the coin label flies to a fixed
            // point, shrinks to half scale and fades, and the double option is retired for this
            // showing. coinAmount is banked only once the label is hidden.
            homeButton.SetActive(false);
            restartButton.SetActive(false);
            watchVideo.SetActive(false);
            Sequence s = DOTween.Sequence();
            coin.SetActive(true);
            coin.GetComponent<Text>().text = coinAmount.ToString();
            SoundManager.Instance.PlayCoinCollectingGameOver();
            s.Insert(0, coin.GetComponent<RectTransform>().DOAnchorPos(Utility.GetAndSetVector2(385f, 318f), 1f));
            // The near-instant fade to full alpha undoes the faded state left by an earlier run;
            // the 0.2 fade then begins at 0.01s, so the label ends at 0.2 alpha at about 1.01s.
            s.Insert(0, coin.GetComponent<Text>().DOFade(1, 0.01f));
            s.Insert(0.01f, coin.GetComponent<Text>().DOFade(0.2f, 1));
            s.Insert(0, coin.GetComponent<RectTransform>().DOScale(0.5f, 1f));
            watchVideo.GetComponent<Button>().enabled = false;
            watchVideo.GetComponent<Image>().DOFade(0.1f, 1);

            coinHighlighter.SetActive(false);
            watchHighlighter.SetActive(false);
            watchVideo.SetActive(false);
            image1X.SetActive(false);
            yield return Config.GetWaitForOneSecond();
            coin.SetActive(false);
            // Coins are added after the flight, so the balance changes as the label disappears,
            // and the panels are refreshed against that balance.
            GameManager.Instance.AddInDataCoin(coinAmount);
            yield return Config.waitForOneSecond;
            homeButton.SetActive(true);
            restartButton.SetActive(true);
            CoinPanelSetup();
            BuffetTimeSetup();
        }

        /// <summary>
        /// For collecting enemies killed
        /// </summary>
        /// <param name="isRestart">True if u are clicking on the restart button</param>
        /// <returns></returns>
        IEnumerator CoinCollectingKill(bool isRestart)
        {
            // With zero kills the label flight, the chest fill and AddInDataKill are all skipped
            // and only the short final wait runs.
            homeButton.SetActive(false);
            restartButton.SetActive(false);
            watchVideo.SetActive(false);

            int i = 0;
            if (killAmount > 0)
            {
                Sequence s = DOTween.Sequence();
                kill.SetActive(true);
                kill.GetComponent<Text>().text = killAmount.ToString();
                s.Insert(0, kill.GetComponent<RectTransform>().DOAnchorPos(Utility.GetAndSetVector2(198.44f, -163.76f), 1f));
                s.Insert(0, kill.GetComponent<Text>().DOFade(1, 0.01f));
                s.Insert(0.01f, kill.GetComponent<Text>().DOFade(0.2f, 1));
                s.Insert(0, kill.GetComponent<RectTransform>().DOScale(0.5f, 1f));

                // The chest bar fills toward the value for killAmount inside the same sequence, so
                // it moves together with the kill label.
                s.Insert(0, fillChestBar.barImage.DOFillAmount(CoinTimeAndChestManager.Instance.AmountOfKillInChestBar(killAmount), 1f));
                fillChestBar.FillBar();
                // Kills are recorded as soon as the animation starts, not after it ends.
                GameManager.Instance.AddInDataKill();
                yield return Config.waitForOneSecond;
                kill.SetActive(false);
            }
            yield return Config.GetWaitForSecondPointOne();
            // As in OnEnable, the video button is shown only when there are coins to double.
            if (coinAmount > 0) {
                watchVideo.SetActive(true);
            }
            
            homeButton.SetActive(true);
            restartButton.SetActive(true);
        }

        /// <summary>
        /// For collecting coins
        /// </summary>
        /// <param name="isRestart">True if u are clicking on the restart button</param>
        /// <returns></returns>
        IEnumerator CoinCollectingCoin(bool isRestart)
        {
            // Button.IsActive is true only when the component is enabled and its object is active
            // in the hierarchy. ClickOnCollectMoney disables it, so coins already collected are
            // not banked twice and the coroutine goes straight to navigation.
            if (coinButton.GetComponent<Button>().IsActive())
            {
                homeButton.SetActive(false);
                restartButton.SetActive(false);

                Sequence s = DOTween.Sequence();
                coin.SetActive(true);
                coin.GetComponent<Text>().text = coinAmount.ToString();
                s.Insert(0, coin.GetComponent<RectTransform>().DOAnchorPos(Utility.GetAndSetVector2(385f, 347f), 1f));
                s.Insert(0, coin.GetComponent<Text>().DOFade(1, 0.01f));
                s.Insert(0.01f, coin.GetComponent<Text>().DOFade(0.2f, 1));
                s.Insert(0, coin.GetComponent<RectTransform>().DOScale(0.5f, 1f));

                watchVideo.GetComponent<Button>().enabled = false;
                watchVideo.GetComponent<Image>().DOFade(0.1f, 1);
                yield return Config.GetWaitForOneSecond();
                coin.SetActive(false);
                GameManager.Instance.AddInDataCoin(coinAmount);
                CoinPanelSetup();
                BuffetTimeSetup();
            }
            // Navigation happens after any banking. Restart may open a power-up popup instead of
            // starting a game.
            if (isRestart)
            {
                Restart();
            }
            else
            {
                HomeViewScreen();
            }
            // The buttons are shown again even though navigation has usually hidden this view.
            homeButton.SetActive(true);
            restartButton.SetActive(true);
            yield return Config.GetWaitForSecondPointOne();
        }

        /// <summary>
        /// For collecting both coins and kills
        /// </summary>
        /// <param name="isRestart">True if he is clicking on restart</param>
        /// <returns></returns>
        IEnumerator CoinCollectingBoth(bool isRestart)
        {
            // Plays the kill flight first, then the coin flight. The coin tweens are added to the
            // same sequence at offset 1, and the coroutine waits one second between them.
            homeButton.SetActive(false);
            restartButton.SetActive(false);

            Sequence s = DOTween.Sequence();
            kill.SetActive(true);
            kill.GetComponent<Text>().text = killAmount.ToString();
            s.Insert(0, kill.GetComponent<RectTransform>().DOAnchorPos(Utility.GetAndSetVector2(-40.2f, 465.5f), 1f));
            s.Insert(0, kill.GetComponent<Text>().DOFade(1, 0.01f));
            s.Insert(0.01f, kill.GetComponent<Text>().DOFade(0.2f, 1));
            s.Insert(0, kill.GetComponent<RectTransform>().DOScale(0.5f, 1f));

            yield return Config.GetWaitForOneSecond();
            kill.SetActive(false);

            coin.SetActive(true);

            // Kills are recorded after the kill flight and coins banked after the coin flight,
            // both before navigation.
            GameManager.Instance.AddInDataKill();

            coin.GetComponent<Text>().text = coinAmount.ToString();
            s.Insert(1, coin.GetComponent<RectTransform>().DOAnchorPos(Utility.GetAndSetVector2(-303f, 456f), 1f));
            s.Insert(1, coin.GetComponent<Text>().DOFade(1, 0.01f));
            s.Insert(1.01f, coin.GetComponent<Text>().DOFade(0.2f, 1));
            s.Insert(1, coin.GetComponent<RectTransform>().DOScale(0.5f, 1f));
            yield return Config.GetWaitForOneSecond();
            coin.SetActive(false);
            GameManager.Instance.AddInDataCoin(coinAmount);
            yield return Config.waitForOneSecond;
            if (isRestart)
            {
                Restart();
            }
            else
            {
                HomeViewScreen();
            }
            homeButton.SetActive(true);
            restartButton.SetActive(true);
            watchVideo.GetComponent<Button>().enabled = false;
            watchVideo.GetComponent<Image>().DOFade(0.1f, 1);
        }

        
        /// <summary>
        /// For making the view wait for 0.2 Seconds
        /// </summary>
        /// <returns></returns>
        IEnumerator waitForSecond()
        {
            // Yields a single 0.2-second wait and does nothing else.
            yield return new WaitForSeconds(0.2f);
        }

        /// <summary>
        /// For sharing screenshot
        /// </summary>
        /// <returns></returns>
        IEnumerator ShareScreenShot()
        {
            // Waiting for the end of the frame lets the frame finish rendering before ReadPixels
            // copies the screen.
            yield return new WaitForEndOfFrame();
            // Full-screen RGB24 texture without mipmaps. Apply uploads the copied pixels before
            // PNG encoding.
            Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
            ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
            ss.Apply();
            // A fixed file name in the temporary cache, so each share overwrites the previous
            // image.
            string filePath = System.IO.Path.Combine(Application.temporaryCachePath, "shared img.png");
            System.IO.File.WriteAllBytes(filePath, ss.EncodeToPNG());

            // To avoid memory leaks
            Destroy(ss);

            // The share text includes killAmount and Utility.androidShare.
            new NativeShare().AddFile(filePath)
                .SetSubject("Beat Me IF you can").SetText("Hey, I Scored " + killAmount + " on Fungry Birds game.Check it out " + Utility.androidShare)
                .Share();
        }

        #endregion

        #region OnClickMethod

        /// <summary>
        /// For skipping the game
        /// </summary>
        public void ClickOnSkip()
        {
            SoundManager.Instance.PlayButton();
            // With coins, CoinCollectingCoin(false) banks them if the collect button is still
            // enabled, then goes home. Without coins the view goes home at once.
            if (coinAmount > 0)
            {
                StartCoroutine(CoinCollectingCoin(false));
            }
            else
            {
                UIManager.Instance.homeView.ShowView();
                HideView();
            }
        }

        /// <summary>
        /// For SKipping the game called by UIManger.
        /// </summary>
        /// <returns>Returns true if it collects the coin </returns>
        public bool ClickOnSkipPlus()
        {
            // Returns true when a collection coroutine was started and navigation will come later.
            // Returns false when the view was hidden at once; unlike ClickOnSkip, that path does
            // not show the home view.
            SoundManager.Instance.PlayButton();
            if (coinAmount > 0)
            {
                StartCoroutine(CoinCollectingCoin(false));
                return true;
            }
            HideView();
            return false;
        }
        public void ClickOnDouble()
        {
            // Only requests the ad. The doubling happens in GetReward with the ad's result.
            SoundManager.Instance.PlayButton();
            textDebug.text = "Click on Double";
            AdManager.Instance.ShowAd(false);
        }

        /// <summary>
        /// For restarting the game
        /// </summary>
        public void OnPlay()
        {
            // With coins, CoinCollectingCoin(true) banks them and ends in Restart. Without coins
            // the same power-up popup checks as Restart run here directly.
            SoundManager.Instance.PlayButton();
            if (coinAmount > 0)
            {
                StartCoroutine(CoinCollectingCoin(true));
            }
            else
            {
                if (PlayerPrefs.GetInt("isFirstPowerUpUsed") == 1 && PowerUpDataManager.Instance.powerUpData[0].itemStatus == Config.PowerUpBuyStatus.BuyNow)
                {
                    PlayerPrefs.SetInt("isFirstPowerUpUsed", 0);
                    UIManager.Instance.homeView.PopUpFirstDailyPowerUp.SetActive(true);
                }
                else if (PlayerPrefs.GetInt("isSecondPowerUpUsed") == 1 && PowerUpDataManager.Instance.powerUpData[1].itemStatus == Config.PowerUpBuyStatus.BuyNow)
                {
                    PlayerPrefs.SetInt("isSecondPowerUpUsed", 0);
                    UIManager.Instance.homeView.PopUpSecondDailyPowerUp.SetActive(true);
                }
                else
                {
                    GameManager.Instance.StartGame(false);
                    HideView();
                }
            }
        }

        /// <summary>
        /// For collecting money
        /// </summary>
        public void ClickOnCollectMoney()
        {
            SoundManager.Instance.PlayButton();
            // The coin button is disabled and the label replaced even when coinAmount is zero.
            // CoinCollectingCoin checks this disabled state to avoid banking twice.
            if (coinAmount > 0)
            {
                StartCoroutine(CoinCollection());
            }
            coinButton.GetComponent<Button>().enabled = false;
            coinButton.GetComponent<Image>().DOFade(0.001f, 0.005f);


            coinsCollected.text = "Collected";
        }

        /// <summary>
        /// For Coroutine shareScreenshot
        /// </summary>
        public void OnShare()
        {
            SoundManager.Instance.PlayButton();
            Debug.Log("Clicked");
            // The capture waits for the end of the frame, so the screenshot is taken after the
            // click is handled.
            StartCoroutine(ShareScreenShot());
        }

        public void ClickOnUpgradeCoinByKill()
        {
            SoundManager.Instance.PlayButton();
            // Upgradability and cost are checked again at click time. The cost is deducted before
            // the level rises, so the refreshed panels show the next level's cost against the new
            // balance. Example: a balance of 500 and a cost of 200 leave 300.
            if (CoinTimeAndChestManager.Instance.IsCoinUpgradable())
            {
                int cost = CoinTimeAndChestManager.Instance.GetCoinsPerKillUpgradeCost();
                if (DataManager.Instance.Coin >= cost)
                {
                    DataManager.Instance.Coin -= cost;
                    CoinTimeAndChestManager.Instance.IncreaseLevelOfCoins();
                    // The floating text is activated before AnimateTextOfFloating receives the new
                    // coins-per-kill value.
                    coinFloatingText.SetActive(true);
                    CoinPanelSetup();
                    BuffetTimeSetup();
                    coinFloatingText.GetComponent<FloatingText>().AnimateTextOfFloating(CoinTimeAndChestManager.Instance.GetCoinsPerKill());
                    UIManager.Instance.headerView.DisplayNecessary();
                    coinParticleEffect.GetComponent<ParticleSystem>().Play();
                }
            }
        }
        public void ClickOnUpgradeBuffetMode()
        {
            SoundManager.Instance.PlayButton();
            // Same flow as ClickOnUpgradeCoinByKill, for the buffet time multiplier; the floating
            // text shows the new multiplier.
            if (CoinTimeAndChestManager.Instance.IsBuffetTimeUpgradable())
            {
                int cost = CoinTimeAndChestManager.Instance.GetBuffetTimeMultiplyerCost();
                if (DataManager.Instance.Coin >= cost)
                {
                    DataManager.Instance.Coin -= cost;
                    CoinTimeAndChestManager.Instance.IncreaseLevelOfBuffetMode();
                    buffetTimeFloatingText.SetActive(true);
                    CoinPanelSetup();
                    BuffetTimeSetup();
                    buffetTimeFloatingText.GetComponent<FloatingText>().AnimateTextOfFloating(CoinTimeAndChestManager.Instance.GetBuffetTimeMultiplyer());
                    UIManager.Instance.headerView.DisplayNecessary();
                    buffetTimeParticleEffect.GetComponent<ParticleSystem>().Play();
                }
            }   
        }
        #endregion
    }
}
