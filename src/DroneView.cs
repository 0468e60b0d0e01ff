/*
 * Each time this view is enabled, it asks DroneDataManager to run InitializeFirst.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class DroneView : BaseView
    {
        void OnEnable()
        {
            DroneDataManager.Instance.InitializeFirst();
        }
    }
}
