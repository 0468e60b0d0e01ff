/*
 * When the shared claimed flag is 1, saves the current time under "timesaved" in the binary form
 * DailyTime reads back, both at start and on quit. It then clears the flag, so one claim is
 * stamped only once.
 */
using UnityEngine;

namespace tag.product_name
{
    public class SaveTime : MonoBehaviour
    {
        void Start()
        {
            if (DataManager.Instance.isDailyItemClaimed == 1)
            {
                PlayerPrefs.SetString("timesaved", System.DateTime.Now.ToBinary().ToString());
                DataManager.Instance.isDailyItemClaimed = 0;
            }
        }
        private void OnApplicationQuit()
        {
            if (DataManager.Instance.isDailyItemClaimed == 1)
            {
                PlayerPrefs.SetString("timesaved", System.DateTime.Now.ToBinary().ToString());
                DataManager.Instance.isDailyItemClaimed = 0;
            }
        }
    }
}
