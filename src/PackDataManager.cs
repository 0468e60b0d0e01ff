/*
 * Exposes the component through a static Instance assigned in Awake and holds inspector references
 * to pack data and its price, description and button UI; Start only prepares a reusable
 * 0.15-second wait.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class PackDataManager : MonoBehaviour
    {
        public static PackDataManager Instance;



        public PackData[] packData;
        public Text price;
        public Text description;
        public GameObject priceButton;

        int currentIndex;

        private WaitForSeconds waitForSecond;
        void Awake()
        {
            Instance = this;
        }

        void Start()
        {

         

            waitForSecond = new WaitForSeconds(0.15f);
        }

        public void InitializeFirst()
        {
        }

        public void OnDragEnd()
        {
        }


    }
}
