/*
 * Spawner tile that pushes colliding bodies away with a default force of 750 and is rotated to
 * face its side.
 */
using UnityEngine;

namespace tag.product_name
{
	public class SpawnwerTile : MonoBehaviour {
		public float force = 750;
		
		void OnCollisionEnter2D(Collision2D col) {
			Vector3 direction = this.transform.position - col.transform.position;
			direction.Normalize();
			col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * force);
		}

		/// <summary>
		/// Sides 0 to 2 give 0, 90 and 180 degrees; any other value gives 270.
		/// </summary>
		public void SetRotation(int side) {
			float angle;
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
