/*
 * A header bar showing the saved coin total, a world's progress as a fill amount, and a plus
 * button that opens the store. LocateHeader moves it between two anchored positions set in the
 * inspector.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class HeaderView : BaseView
    {
        public Text coinText;
        public Image environmentBar;
        public Vector2 homePosition;
        public Vector2 gameOverPosition;

        public override void ShowView()
        {
            base.ShowView();
            DisplayNecessary();
        }

        public void DisplayNecessary()
        {
            // The text only updates on ShowView or a direct call to DisplayNecessary; it does not
            // follow later coin changes by itself.
            coinText.text = DataManager.Instance.Coin.ToString();
        }

        /// <summary>
        /// True moves the header to its place on the game-over screen, false back home.
        /// </summary>
        public void LocateHeader(bool isGameOver)
        {
            GetComponent<RectTransform>().anchoredPosition = isGameOver ? gameOverPosition : homePosition;
        }

        public void ClickOnPlus()
        {
            UIManager.Instance.storeView.ShowView();
        }

        public void DisplayBarOnEnable(EnvironmentType environmentType)
        {
            environmentBar.fillAmount = HomeViewDataManager.Instance.GetPercentageOfCurrentEnvironment(environmentType);
        }
    }
}
