/*
 * Loops an endless yoyo fade of the image down to alpha 0.2 and back, each half taking half a
 * second.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    /// <summary>
    /// Flashes an upgrade that can be bought.
    /// </summary>
    public class LightningStrike : MonoBehaviour
    {
        public Image image;
        private Tween flashing;

        public void StartTweening()
        {
            // The null check keeps repeated calls from stacking more than one flashing tween.
            if (flashing == null)
            {
                flashing = image.DOFade(0.2f, 0.5f).SetLoops(-1, LoopType.Yoyo);
            }
        }

        public void StopTweening()
        {
            if (flashing != null)
            {
                flashing.Kill();
                flashing = null;
            }
            // Killing the tween can leave the image part-faded, so the alpha is set back to full.
            image.DOFade(1f, 0.005f);
        }
    }
}
