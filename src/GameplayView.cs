/*
 * Shows up to two life icons. The first is on at one life or more, the second at two or more, and
 * each Destroy method hides one icon.
 */
using UnityEngine;

namespace tag.product_name
{
    public class GameplayView : BaseView
    {
        public GameObject firstLife;
        public GameObject secondLife;

        public void SetLifes(int lifes)
        {
            firstLife.SetActive(lifes >= 1);
            secondLife.SetActive(lifes >= 2);
        }

        public void DestroySecondLife()
        {
            secondLife.SetActive(false);
        }

        public void DestroyFirstLife()
        {
            firstLife.SetActive(false);
        }
    }
}
