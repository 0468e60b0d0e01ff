namespace tag.product_name
{
    /// <summary>
    /// Shown when the last life breaks: a rewarded ad revives, giving up ends the round.
    /// </summary>
    public class RevivePanel : BaseView
    {
        public void OnRevive()
        {
            AdManager.Instance.ShowAd(true);
        }

        public void OnGiveUp()
        {
            GameManager.Instance.GameOver();
        }
    }
}
