/*
 * Spike that juts out and back forever: ChangeTransform places it at the local origin facing its
 * side, then loops a DOTween sequence that moves it 1.25 units along the side's axis in one second
 * and back in the next.
 */
using UnityEngine;
using DG.Tweening;

namespace tag.product_name
{
	public class PingPongSpike : BaseSpike {
		private Vector3 firstPosition;
		private Vector3 lastPosition;
		private bool isY;
		private float XPos;
		private float YPos;
		private Sequence s;

		/// <summary>
		/// Killing the loop on disable keeps a pooled spike from carrying a running tween into its
		/// next ChangeTransform, which builds a new one.
		/// </summary>
		void OnDisable() {
			s.Kill();
		}

		public override void ChangeTransform(float x, float y, int side) {
			base.ChangeTransform(0f, 0f, side);
			XPos = x*2.5f;
			YPos = y*2.5f;
			if (y == 0) {
				isY = true;
			} else {
				isY = false;
			}

			if (side == 0) {
				s = DOTween.Sequence().SetLoops(-1);
				s.Insert(0, transform.DOLocalMoveY(1.25f, 1f, false));
				s.Insert(1, transform.DOLocalMoveY(0f, 1f, false));
				
			} else if (side == 1) {
				s = DOTween.Sequence().SetLoops(-1);
				s.Insert(0, transform.DOLocalMoveX(-1.25f, 1f, false));
				s.Insert(1, transform.DOLocalMoveX(0f, 1f, false));
			} else if (side == 2) {
				s = DOTween.Sequence().SetLoops(-1);
				s.Insert(0, transform.DOLocalMoveY(-1.25f, 1f, false));
				s.Insert(1, transform.DOLocalMoveY(0f, 1f, false));
			} else {
				s = DOTween.Sequence().SetLoops(-1);
				s.Insert(0, transform.DOLocalMoveX(1.25f, 1f, false));
				s.Insert(1, transform.DOLocalMoveX(0f, 1f, false));
			}


		}
	}
}
