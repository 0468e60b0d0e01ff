/*
 * Spike hazard: pushes a colliding player straight away from the spike, destroys birds that enter
 * its trigger, and can be placed at a local position facing one of four sides.
 */
using UnityEngine;

namespace tag.product_name
{
	public class BaseSpike : MonoBehaviour {
		private float angle;
		public float force = 750;
		void OnCollisionEnter2D(Collision2D col) {
			if(col.gameObject.tag == Utility.player) {
				Vector3 direction = this.transform.position - col.transform.position;
				direction.Normalize();
				col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force);
				
			} 
		}

		void OnTriggerEnter2D(Collider2D col) {
			if(col.CompareTag(Utility.bird)) {
				col.gameObject.GetComponent<Bird>().DestroyBird();
			}
		}

		public virtual void ChangeTransform(float x, float y, int side) {
			transform.localPosition = Utility.GetAndSetVector2(x, y);
			SetRotation(side);
		}

		/// <summary>
		/// Any side outside 0 to 2, including negative values, falls through to 270 degrees, so
		/// side 3 and bad input look the same.
		/// </summary>
		private void SetRotation(int side) {
			switch(side) {
				case 0:
					angle = 0f;
					break;
				case 1:
					angle = 90f;
					break;
				case 2:
					angle = 180f;
					break;
				default:
					angle = 270f;
					break;
			}

			transform.eulerAngles = Utility.GetAndSetVector(0f, 0f, angle);
		}
	}
}
