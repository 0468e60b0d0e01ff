/*
 * Saw that lunges when the drone nears: while the drone is within distance of the saw's parent it
 * slides toward twice its offset, and otherwise it slides back.
 */
using UnityEngine;

namespace tag.product_name
{
	public class ScaryBuzzSaw : BaseBuzzSaw {
		public float distance;
		public float speed;
		private Transform parent;
		private Transform target;
		private Vector3 firstPosition;
		private Vector3 lastPosition;
		private bool isDroneSpawned;

		void Awake() {
			this.parent = transform.parent;

		}

		void OnEnable() {
			isDroneSpawned = true;
		}

		public override void Update() {
			base.Update();
			target = GameManager.Instance.GetDroneTransform();

			if(Vector3.Distance(parent.transform.position, target.position) <= distance && isDroneSpawned) {
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, lastPosition, speed * Time.deltaTime);
			} else {
				transform.localPosition = Vector3.MoveTowards(transform.localPosition, firstPosition, speed * Time.deltaTime);
			}


		}

		public void ChangeTransform(float x, float y) {
			firstPosition = Utility.GetAndSetVector2(x, y);
			// Doubling the offset extends the saw along the same line; an offset of (0, 0.5) gives
			// a rest point of (0, 0.5) and a lunge point of (0, 1).
			lastPosition = Utility.GetAndSetVector2(x * 2, y * 2); 
			transform.position = firstPosition;
		}
	}
}
