/*
 * Measures the time since the moment stored under "timesaved" and shows its hour part. If a full
 * day or more has passed, it raises a static flag and sets both power-up keys to 1; otherwise it
 * resets them to 0. Is24HourDone reports a raised flag once and then lowers it.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class DailyTime : MonoBehaviour
    {
        System.DateTime startTime;
        System.TimeSpan elapsedTime;

        public static bool is24Hour = false;
        public Text text;

        private void Awake()
        {
            // If nothing is saved, the default is now, so the elapsed time comes out near zero and
            // the flag stays down.
            startTime = System.DateTime.FromBinary(System.Convert.ToInt64(PlayerPrefs.GetString("timesaved", DefaultTime())));
            elapsedTime = System.DateTime.Now - startTime;
            // Hours is only the hour part of the span, so 26 elapsed hours shows 2.
            text.text = elapsedTime.Hours.ToString();

            // TotalHours is truncated first, so 23.9 hours counts as 23 and does not qualify,
            // while 24 does.
            if ((int)elapsedTime.TotalHours > 23)
            {
                is24Hour = true;
                PlayerPrefs.SetInt("isFirstPowerUpUsed", 1);
                PlayerPrefs.SetInt("isSecondPowerUpUsed", 1);
            }
            else
            {
                is24Hour = false;
                PlayerPrefs.SetInt("isFirstPowerUpUsed", 0);
                PlayerPrefs.SetInt("isSecondPowerUpUsed", 0);
            }
        }

        string DefaultTime()
        {
            return System.DateTime.Now.ToBinary().ToString();
        }

        public static bool Is24HourDone()
        {
            if (is24Hour)
            {
                is24Hour = false;
                return true;
            }
            else
            {
                return false;
            }
        }
    }
}
