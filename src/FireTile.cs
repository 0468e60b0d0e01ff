/*
 * Burning tile that pushes any colliding body away from its centre with a default force of 250 and
 * destroys birds that enter its trigger.
 */
using UnityEngine;

namespace tag.product_name
{
	public class FireTile : MonoBehaviour {
		public float force = 250;
		
		void OnCollisionEnter2D(Collision2D col) {
			Vector3 direction = this.transform.position - col.transform.position;
			direction.Normalize();
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force);	
		}

		void OnTriggerEnter2D(Collider2D col) {
			if(col.CompareTag(Utility.bird)) {
				col.gameObject.GetComponent<Bird>().DestroyBird();
			}
		}
	}
}
