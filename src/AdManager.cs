/*
 * Shows a rewarded Unity Ads video and routes its result. For coins, it tells the game-over view
 * whether the video finished. For a revive, only a finished video hides the revive panel, returns
 * the game to gameplay and raises the revive event.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace tag.product_name
{
    /// <summary>
    /// Rewarded ads: one to revive, one to double the round's coins.
    /// </summary>
    public class AdManager : MonoBehaviour
    {
        public static AdManager Instance;
        public string rewardedPlacement = "rewardedVideo";

        void Awake()
        {
            Instance = this;
        }

        public void ShowAd(bool isRevive)
        {
            // isRevive is captured by the callback, so each result goes back to the flow that
            // requested it.
            Advertisement.Show(rewardedPlacement, new ShowOptions { resultCallback = result => OnAdResult(result, isRevive) });
        }

        void OnAdResult(ShowResult result, bool isRevive)
        {
            if (!isRevive)
            {
                UIManager.Instance.gameOverViewFirst.GetReward(result == ShowResult.Finished);
            }
            else if (result == ShowResult.Finished)
            {
                UIManager.Instance.revivepanel.HideView();
                GameManager.Instance.gameState = GameState.GAMEPLAY;
                EventManager.RaiseOnRevive();
            }
        }
    }
}
