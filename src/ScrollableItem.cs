/*
 * Empty component type that the carousel uses for its panels array.
 */
using UnityEngine;

namespace tag.product_name
{
    public class ScrollableItem : MonoBehaviour
    {
    }
}
