using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// A pickup; the drone starts its power-up on touch.
    /// </summary>
    public class Powerup : MonoBehaviour
    {
        public PowerupType powerupType;
    }
}
