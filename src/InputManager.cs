/*
 * Copies the state of mouse button 0 (down this frame, held, and released this frame) into public
 * fields in every Update. Other scripts read these fields from Instance instead of calling Input
 * themselves.
 */
using UnityEngine;

namespace tag.product_name
{
    /// <summary>
    /// The pointer's state, read once a frame.
    /// </summary>
    public class InputManager : MonoBehaviour
    {
        public static InputManager Instance;
        public bool isMouseButtonDown;
        public bool isMouseButton;
        public bool isMouseButtonUp;

        void Awake()
        {
            Instance = this;
        }

        void Update()
        {
            isMouseButtonDown = Input.GetMouseButtonDown(0);
            isMouseButton = Input.GetMouseButton(0);
            isMouseButtonUp = Input.GetMouseButtonUp(0);
        }
    }
}
