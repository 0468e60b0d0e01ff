/*
 * Enemy that weaves toward a location taken from BaseEnemy. StartMovement aims it at GetLocation
 * and sets a 90-degree sweep around that heading. PerformMotion moves it forward while swinging
 * its angle across the sweep once a second, and it reverses the sweep after a set number of
 * swings.
 */
using UnityEngine;

namespace tag.product_name
{
	public class WaveMoveEnemy : BaseEnemy {
		private float speed = 0.1f;
		private Vector3 firstPosition;
		private Vector3 lastPosition;
		private bool isReturn;
		private float time;
		private float first;
		private float second;
		private float angle;
		private int iteration;
		private float initPoint;
		private float lastPoint;
		private int swap;
		private int i;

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
			this.lifeSpan = Random.Range(15f, 25f);
		}

		public override void StartMovement()
		{
			lastPosition = GetLocation();
			firstPosition = transform.position;
			// A pooled enemy starts its sways afresh.
			i = 0;
			time = 0;
			CalculateDirectionAndAngle();
		}

		public override void PerformMotion()
		{
			time += Time.deltaTime;
			// The angle covers the whole sweep by the time the points swap.
			transform.eulerAngles = Utility.GetAndSetVector(0f, 0f, Mathf.Lerp(initPoint, lastPoint, time));
			transform.Translate(Vector2.up * 2 *  Time.deltaTime * pause);
			// Lerp clamps at 1, so the angle reaches lastPoint even if time overshoots before the
			// swap.
			if(time >= 1) {
				SwapBothPoint();
				if(isReturn == false) {
					i += 1;
					ReverseDirection();
				} else {
					i += 1;
					ReverseDirection();
				}
			}
		}

		private void CalculateDirectionAndAngle()
		{
			Vector2 direction = lastPosition - firstPosition;
			// The cast applies to the magnitude before the division, so a distance of 7.9 gives 7
			// / 2 = 3 swings.
			iteration =(int) direction.magnitude / 2;
			angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90;
			transform.rotation = Quaternion.Euler(0f, 0f, angle);  
			first = angle - 45f;
			second = angle + 45f;
			initPoint = first;
			lastPoint = second;
		}

		private void ReverseDirection() {
			// After iteration swings the enemy turns around: from z 45, an even count gives a new
			// sweep from 225 to 135 and an odd count gives one from 225 to 315.
			if(this.i == iteration) {
					if(iteration % 2 == 0) {
						initPoint = transform.eulerAngles.z + 180;
						lastPoint = initPoint - 90;
						i = 0;
					} else {
						initPoint = transform.eulerAngles.z + 180;
						lastPoint = initPoint + 90;	
						i = 0;
					}
				}
		}

		private void SwapBothPoint() {
			time = 0;
			float temp = initPoint;
			initPoint = lastPoint;
			lastPoint = temp;
		}
	}
}
