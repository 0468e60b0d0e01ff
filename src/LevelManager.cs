/*
 * Exposes the component through a static Instance assigned in Awake, holding nothing else.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class LevelManager : MonoBehaviour
    {

        public static LevelManager Instance;
        void Awake()
        {
            Instance = this;
        }
    }
}
