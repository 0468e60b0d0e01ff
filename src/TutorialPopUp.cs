using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    /// <summary>
    /// The tutorial's verdict: home after a success, retry or home after a failure.
    /// </summary>
    public class TutorialPopUp : BaseView
    {
        public Text message;
        public GameObject retryButton;

        public void GetPopUp(string message, bool isSuccess)
        {
            this.message.text = message;
            retryButton.SetActive(!isSuccess);
        }
    }
}
