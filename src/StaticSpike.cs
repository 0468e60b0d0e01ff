/*
 * Spike adding nothing to BaseSpike: pushes players, destroys birds, faces sides.
 */
using UnityEngine;

namespace tag.product_name
{
	public class StaticSpike : BaseSpike {
		
	}
}
