/*
 * Writes the value into the text and fades it back to full at once. A sequence then moves the rect
 * up by floatHeight over one second while fading it out. When the sequence completes, the rect is
 * put back at its start and the object is deactivated, ready for the next call.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    /// <summary>
    /// Shows an upgrade's new value, floats it up while it fades, then hides it.
    /// </summary>
    public class FloatingText : MonoBehaviour
    {
        public Text text;
        public float floatHeight = 100f;

        public void AnimateTextOfFloating(int value)
        {
            RectTransform rect = GetComponent<RectTransform>();
            Vector2 start = rect.anchoredPosition;
            text.text = value.ToString();
            // A separate 0.005 s fade brings back the alpha a previous run left at 0. The
            // sequence's own fade starts at 0.01 s, after this one has ended.
            text.DOFade(1f, 0.005f);
            Sequence s = DOTween.Sequence().OnComplete(() => {
                rect.anchoredPosition = start;
                gameObject.SetActive(false);
            });
            s.Insert(0, rect.DOAnchorPos(start + Utility.GetAndSetVector2(0f, floatHeight), 1f));
            s.Insert(0.01f, text.DOFade(0f, 1f));
        }
    }
}
