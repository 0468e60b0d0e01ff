/*
 * Fills in a title, a description and, in one overload, a sprite. It shows or hides the close
 * button and then shows the view. GetPopUp also sets Time.timeScale to 0, and OnClose sets it back
 * to 1 and hides the view.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    /// <summary>
    /// A message; GetPopUp pauses the game until it closes, GetPopUpWithoutZeroTimeScale does not.
    /// </summary>
    public class PopupPanel : BaseView
    {
        public Text title;
        public Text description;
        public Image image;
        public GameObject closeButton;

        public void GetPopUp(string title, string description, bool isCloseHidden)
        {
            GetPopUpWithoutZeroTimeScale(title, description, isCloseHidden);
            // The pause comes after the view is shown. Anything running on scaled time stays
            // frozen until OnClose.
            Time.timeScale = 0f;
        }

        public void GetPopUp(string description, Sprite sprite, bool isCloseHidden)
        {
            image.sprite = sprite;
            // The sprite overload leaves the title empty and always pauses.
            GetPopUp(string.Empty, description, isCloseHidden);
        }

        public void GetPopUpWithoutZeroTimeScale(string title, string description, bool isCloseHidden)
        {
            this.title.text = title;
            this.description.text = description;
            closeButton.SetActive(!isCloseHidden);
            ShowView();
        }

        public void OnClose()
        {
            // The time scale is set to 1 even when the non-pausing overload opened the popup.
            Time.timeScale = 1f;
            HideView();
        }
    }
}
