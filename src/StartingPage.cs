namespace tag.product_name
{
    /// <summary>
    /// The first page; after a second it hands over to the home view and the header.
    /// </summary>
    public class StartingPage : BaseView
    {
        void OnEnable()
        {
            StartCoroutine(HandOver());
        }

        System.Collections.IEnumerator HandOver()
        {
            yield return Config.GetWaitForOneSecond();
            UIManager.Instance.headerView.ShowView();
            UIManager.Instance.homeView.ShowView();
            HideView();
        }
    }
}
