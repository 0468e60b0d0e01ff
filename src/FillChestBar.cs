using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    /// <summary>
    /// The chest's progress bar on the game-over screen and its kill count.
    /// </summary>
    public class FillChestBar : MonoBehaviour
    {
        public Image barImage;
        public Text killText;

        public void FillBar()
        {
            killText.text = CoinTimeAndChestManager.Instance.currentKillForChest + "/" + CoinTimeAndChestManager.Instance.ChestUnlockAtKills();
        }
    }
}
