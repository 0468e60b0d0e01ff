/*
 * Tile that pushes colliding bodies away with a default force of 250 and plays the tile-hit sound
 * when a bird enters its trigger.
 */
using UnityEngine;

namespace tag.product_name
{
	public class SpwanerTile : MonoBehaviour {
		public float force = 250;
		
		void OnCollisionEnter2D(Collision2D col) {
			Vector3 direction = this.transform.position - col.transform.position;
			direction.Normalize();
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force);
		}

		void OnTriggerEnter2D(Collider2D col) {
			if(col.CompareTag(Utility.bird)) {
				SoundManager.Instance.PlayTileHit();
			}
		}
	}
}
