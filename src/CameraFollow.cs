/*
 * Shakes the camera on request by jittering its local x and y within ±shakeAmount for shakeTime
 * seconds. It then returns the camera to the local position read in Awake.
 */
using System.Collections;
using UnityEngine;

namespace Tag
{
    /// <summary>
    /// Shakes the camera briefly when a beak breaks, then puts it back.
    /// </summary>
    public class CameraFollow : MonoBehaviour
    {
        public static CameraFollow Instance;
        public float shakeTime = 0.3f;
        public float shakeAmount = 0.1f;
        private Vector3 restPosition;
        private Coroutine shaking;

        void Awake()
        {
            Instance = this;
            restPosition = transform.localPosition;
        }

        public void StartShake()
        {
            // A new request stops the running shake and restarts the timer, so overlapping calls
            // give one full-length shake.
            if (shaking != null)
            {
                StopCoroutine(shaking);
            }
            shaking = StartCoroutine(Shake());
        }

        IEnumerator Shake()
        {
            float time = 0f;
            while (time < shakeTime)
            {
                // Unscaled time keeps the shake running while the time scale is slowed or zero.
                time += Time.unscaledDeltaTime;
                transform.localPosition = restPosition + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0f);
                yield return null;
            }
            transform.localPosition = restPosition;
        }
    }
}
