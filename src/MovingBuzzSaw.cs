/*
 * Saw that spins and slides back and forth along one grid edge. ChangeTransform must be called
 * first: it places the saw and sets the two end points and the axis from the grid's width and
 * height and the given side. Update then moves the saw toward one end point at five units per
 * second and flips direction on arrival.
 */
using UnityEngine;

namespace tag.product_name
{
	public class MovingBuzzSaw : BaseBuzzSaw {
		private float speed = 5f;
		private Transform parent;
		private Vector3 firstPosition;
		private Vector3 lastPosition;
		private bool isReturn;
		float currentX;
		float currentY;
		private bool isAlongX;

		void Awake() {
			this.parent = GetComponentInParent<Transform>();
			
		}

		public override void Update() {
			base.Update();

			// Sides 0 and 2 move along x, with y held fixed.
			if (isAlongX) {
				if(isReturn == false) {
					transform.position = Vector3.MoveTowards(transform.position, Utility.GetAndSetVector(lastPosition.x, transform.position.y), speed * Time.deltaTime);
				}
				else {
					transform.position = Vector3.MoveTowards(transform.position, Utility.GetAndSetVector(firstPosition.x, transform.position.y), speed * Time.deltaTime);
				}

				// The exact comparison works because Vector3.MoveTowards returns the target itself
				// once it is within one step.
				if(transform.position.x == lastPosition.x) {
					isReturn = true;
				} else if(transform.position.x == firstPosition.x) {
					isReturn = false;
				}
			} else {
				// Sides 1 and 3 move along y, with x held fixed.
				if(isReturn == false) {
					transform.position = Vector3.MoveTowards(transform.position, Utility.GetAndSetVector(transform.position.x, lastPosition.y), speed * Time.deltaTime);
				}
				else {
					transform.position = Vector3.MoveTowards(transform.position, Utility.GetAndSetVector(transform.position.x, firstPosition.y), speed * Time.deltaTime);
				}

				if(transform.position.y == lastPosition.y) {
					isReturn = true;
				} else if(transform.position.y == firstPosition.y) {
					isReturn = false;
				}
			}
		}

		public void ChangeTransform(float x, float y, int sideOfSpawning) {
			transform.position = Utility.GetAndSetVector2(x, y);
			currentX = x;
			currentY = y;
			SetFirstAndLastPosition(sideOfSpawning);
		}

		/// <summary>
		/// End points lie on the edge the side names, shifted inward by the stored offset. With
		/// width 6, height 4, side 0 and currentY 0.5, the saw runs from (-6, -3.5) to (6, -3.5);
		/// side 2 runs right to left along y = height + currentY.
		/// </summary>
		private void SetFirstAndLastPosition(int side) {
			float width = GridGenerator.Instance.GetWidth();
			float height = GridGenerator.Instance.GetHeight();
			switch(side) {
				case 0: 
					firstPosition = Utility.GetAndSetVector(-1f * width, -1f * height + currentY);
					lastPosition = Utility.GetAndSetVector(width, -1f * height + currentY);
					isAlongX = true;
					break;
				case 1: 
					firstPosition = Utility.GetAndSetVector(width + currentX, -1f * height);
					lastPosition = Utility.GetAndSetVector(width + currentX, height);
					isAlongX = false;
					break;
				case 2: 
					firstPosition = Utility.GetAndSetVector(width, height + currentY);
					lastPosition = Utility.GetAndSetVector(-1f * width, height + currentY);
					isAlongX = true;
					break;
				default:
					firstPosition = Utility.GetAndSetVector(-1f * width + currentX, height);
					lastPosition = Utility.GetAndSetVector(-1f * width + currentX, -1f * height);
					isAlongX = false;
					break;

			}
		}
	}
}
