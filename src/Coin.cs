using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

namespace tag.product_name
{
	/// <summary>
	/// Blinks after five seconds and returns to the pool unless the bird collects it first.
	/// </summary>
	public class Coin : MonoBehaviour {
		public SpriteRenderer coinSprite;
		private bool isCollected;
		private Sequence blinking;

		void OnEnable()
		{
			// The timer restarts on each enable, so a pooled coin gets a full five seconds every
			// time it is reused.
			StartCoroutine(Die());
			isCollected = false;
		}

		void OnTriggerEnter2D(Collider2D col) {
			if(col.CompareTag(Utility.bird) && !isCollected) {
				// Setting the flag first stops a second trigger from scoring again before the
				// despawn.
				isCollected = true;
				CollectCoin();
			}	
		}

		public void StartBlinking() {
			// Alternates fade out and fade in six times at 0.2 seconds each, about 1.2 seconds in
			// total, then despawns.
			Sequence s = blinking = DOTween.Sequence().OnComplete(() => { PoolManager.Instance.Despawn(transform) ; });
			s.Insert(0, coinSprite.DOFade(0, 0.2f)); 
			s.Insert(0.2f, coinSprite.DOFade(1, 0.2f)); 
			s.Insert(0.4f, coinSprite.DOFade(0, 0.2f)); 
			s.Insert(0.6f, coinSprite.DOFade(1, 0.2f));
			s.Insert(0.8f, coinSprite.DOFade(0, 0.2f)); 
			s.Insert(1, coinSprite.DOFade(1, 0.2f));
		}

		public void CollectCoin() {
			// A coin collected while it blinks must not be despawned again when the blink ends,
			// and goes back to the pool whole, not at the alpha the blink had reached.
			if (blinking != null) blinking.Kill();
			coinSprite.color = new Color(coinSprite.color.r, coinSprite.color.g, coinSprite.color.b, 1);
			EventManager.RaiseOnScoreChange(1);
			// This local transform hides the component's own transform, which is why
			// this.transform is used for the coin.
			Transform transform = PoolManager.Instance.CoinAnimation();
			transform.localPosition = this.transform.localPosition;
			PoolManager.Instance.Despawn(this.transform);
		}
		
		IEnumerator Die() {
			yield return Config.GetWaitForFiveSeconds();
			StartBlinking();
		}
	}
}
