using UnityEngine;


namespace tag.product_name
{
    /// <summary>
    /// Панель закрывается если происходит нажатия кнопки закрыть
    /// </summary>
    public class PanelClose : MonoBehaviour
    {
        public void OnClose()
        {
            // Deactivates this object and all its children, not only its visuals.
            gameObject.SetActive(false);
        }
    }
}
