/*
 * Spinning saw hazard: turns 20 degrees each frame, pushes colliding bodies away from its centre,
 * and destroys birds that enter its trigger.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace tag.product_name
{
	public class BaseBuzzSaw : MonoBehaviour {
		public SpriteRenderer spriteRenderer;
		public Sprite normalSprite;
		/// <summary>
		/// Set on a kill and cleared three seconds later by giveSomeTimeToDrone, so each saw
		/// destroys at most one bird per three seconds.
		/// </summary>
		private bool isDroneKilled;
		public float force;

		public virtual void Update() {
			this.transform.Rotate(0f, 0f, 20f);
		}

		void OnCollisionEnter2D(Collision2D col) {
			Vector3 direction = this.transform.position - col.transform.position;
			direction.Normalize();
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force);
		}

		void OnTriggerEnter2D(Collider2D col) {
			if(col.CompareTag(Utility.bird) && !isDroneKilled) {
				col.gameObject.GetComponent<Bird>().DestroyBird();
				isDroneKilled = true;
				StartCoroutine(giveSomeTimeToDrone());
			}
		}

		IEnumerator giveSomeTimeToDrone() {
			yield return new WaitForSeconds(3);
			isDroneKilled = false;
		}
	}
}
