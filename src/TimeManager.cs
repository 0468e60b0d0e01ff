/*
 * Counts play time in seconds on a coroutine, shows it in timeText each frame and raises
 * OnTimeChange each time ten seconds have passed since the last raise. Game start and revive start
 * the count. Game over stops it and zeroes the totals, while stop-all only halts it, so a later
 * revive continues from the kept time.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
	public class TimeManager : MonoBehaviour 
	{
		public float currentTimeInSeconds;
		public static TimeManager Instance;
		public Text timeText;
		private float lastTime;
		private Coroutine timer;
		private bool play = true;
		void Awake () 
		{
			Instance = this;
		}

		void OnEnable () 
		{
			EventManager.onStopAll += EventManager_onStopAll;
			EventManager.onGameOver += EventManager_onGameOver;
			EventManager.onRevive += EventManager_onRevive;
		}

		void EventManager_onRevive ()
		{
			timer = StartCoroutine (StartTimer ());
		}

		void EventManager_onGameOver ()
		{
			StopAllCoroutines ();

			timer = null;
			currentTimeInSeconds = 0;
			lastTime = 0;
		}

		void EventManager_onStopAll ()
		{
			StopAllCoroutines ();
		}

		public void EventManager_onGameStart ()
		{
			// A revive starts the clock and the blue beak starts it again; one clock runs.
			if (timer != null)
				StopCoroutine (timer);
			timer = StartCoroutine (StartTimer ());
			timeText.text = currentTimeInSeconds.ToString ();
		}

		void OnDisable () 
		{
			EventManager.onStopAll -= EventManager_onStopAll;
			EventManager.onGameOver -= EventManager_onGameOver;
			EventManager.onRevive -= EventManager_onRevive;
		}

		private System.Collections.IEnumerator StartTimer ()
		{
			yield return Config.GetWaitForDroneSpawning ();

			while (play) 
			{
				currentTimeInSeconds += Time.deltaTime;
				timeText.text = currentTimeInSeconds.ToString();
				// Example: after a raise at 10.02, the next comes on the first frame at or past
				// 20.02, so the raise times drift with frame length.
				if (lastTime + 10 <= currentTimeInSeconds)
				{
					EventManager.RaiseOnTimeChange (currentTimeInSeconds);
					lastTime = currentTimeInSeconds;
				}
				yield return 0;
			}
			yield return 0;
		}
	}
}
