/*
 * Enemy that chases the drone and veers off when close. StartMovement runs Movement, which each
 * frame turns the enemy to face the drone and drives it forward until it is within distance. It
 * then turns the enemy 90 degrees and hands over to BackwardMove, which keeps it moving along that
 * new heading. Touching a tile despawns the enemy, and touching the player pushes the player away
 * with force 1000.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace tag.product_name
{
	public class SuddenScare : BaseEnemy {
		public float speed = 6f;
		public float distance;
		public Transform target;
		public Rigidbody2D rigidBody;

		private float angle;
		private bool isCollidedWithTile;
		private bool isTargetDone;

		void OnTriggerEnter2D(Collider2D col)
		{
			if (col.CompareTag(Utility.player)) {
				Vector3 direction = this.transform.position - col.transform.position;
				direction.Normalize();
				col.gameObject.GetComponent<Rigidbody2D>().AddForce(- direction * 1000f);
			}
			else if (col.CompareTag(Utility.tile)) {
				PoolManager.Instance.Despawn(this.transform);
			}
		}

		public override void DecideLifeSpan() {
			this.lifeSpan = Random.Range(5f, 10f);
		}

		public override void StartMovement()
		{
			StartCoroutine(Movement());
		}

		public override void PerformMotion()
		{
			
		}

		private float GetSpeed() {
			return Random.Range(speed, speed * 2f);
		}
			
		IEnumerator Movement()
		{
			target = DroneManager.Instance.GetTransformOfDrone();

			while (true)
			{
				target = DroneManager.Instance.GetTransformOfDrone ();
				Vector2 direction = target.position - transform.position;
				// Subtracting 90 points the transform's up axis at the drone: a drone straight
				// above gives an atan2 of 90 and an angle of 0.
				angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
				transform.rotation = Quaternion.Euler(0f, 0f, angle);  

				if (Vector2.Distance(target.position, transform.position) > distance) {
					rigidBody.velocity = transform.up * speed * pause;
					this.isCollidedWithTile = false;
				} else {
					if(this.isCollidedWithTile) {
						rigidBody.velocity = Utility.GetZeroVector();
					} else {
						angle += 90f;
						transform.rotation = Quaternion.Euler(0f, 0f, angle); 
						// Breaking here leaves BackwardMove as the only movement coroutine, and it
						// runs until the object is disabled.
						StartCoroutine (BackwardMove ());
						break;
					}
				}

				yield return 0;
			}
			yield return 0;
		}

		IEnumerator BackwardMove()
		{
			
			while (true) {
				if(this.isCollidedWithTile) {
					rigidBody.velocity = Utility.GetZeroVector();
				} else {
					rigidBody.velocity = transform.up * speed * pause;
				}

				yield return 0;
			}
		}
	}
}
