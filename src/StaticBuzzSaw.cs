/*
 * Spinning saw with base behaviour that only adds setting its world position.
 */
using UnityEngine;

namespace tag.product_name
{
	public class StaticBuzzSaw : BaseBuzzSaw {
		public void ChangeTransform(float x, float y) {
			transform.position = Utility.GetAndSetVector2(x, y); 
		}
	}

}
