using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// A screen or panel; showing and hiding activate and deactivate its object.
    /// </summary>
    public class BaseView : MonoBehaviour
    {
        public virtual void ShowView()
        {
            gameObject.SetActive(true);
        }

        public virtual void HideView()
        {
            gameObject.SetActive(false);
        }
    }
}
