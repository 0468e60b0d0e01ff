/*
 * Basic wall tile: takes its sprite from the sheet manager when enabled, pushes colliding bodies
 * away at three times force, and plays a hit sound.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace tag.product_name
{
	public class Tile : MonoBehaviour {
		public UnityEngine.SpriteRenderer spriteRenderer;
		public float force;
		private bool isSounded;
		void OnEnable() {
			spriteRenderer.sprite = spriteSheetManager.Instance.GetCurrentTile();
			isSounded = false;
		}

		void OnCollisionEnter2D(Collision2D col) {
			Vector3 direction = this.transform.position - col.transform.position;
			direction.Normalize();
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force * 3);

			// At most one hit sound plays per two seconds; OnEnable also clears isSounded so a
			// pooled tile can play again.
			if(isSounded == false) {
				isSounded = true;
				SoundManager.Instance.PlayTileHit();
				StartCoroutine(waitForSecondCollision());
			}
		}

		IEnumerator waitForSecondCollision() {
			yield return Config.waitForOneSecond;
			yield return Config.waitForOneSecond;
			isSounded = false;
		}
	}
}
