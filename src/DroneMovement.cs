/*
 * Steers the drone by drag. Pressing records a touch point, and while the button is held a short
 * coroutine sets the rigidbody's velocity toward the current pointer. Steering is blocked until
 * Dontmove's spawn delay ends and again after the stop-drone event fires; game start and revive
 * clear the stop and return the drone to the origin. Touching a power-up starts it through
 * PowerUpsManager and swaps the pickup for a collection effect.
 */
using System.Collections;
using UnityEngine;

namespace tag.product_name
{
    public class DroneMovement : MonoBehaviour
    {
        public Rigidbody2D rb;
        public float speed;

        private Vector3 currentPosition;
        private Vector3 touchPoint;
        private Vector3 distanceBetweenPoints;
        private Vector3 dragVector;
        private bool isMoved = false;
        private bool isMoving = false;
        private float time;
        private Coroutine movement;

        private Camera mainCamera;
        private WaitForSeconds waitForSecond;
        private bool isStop;
        /// <summary>
        /// Starts as true, so there is no steering until Dontmove runs, either from game start or,
        /// in the tutorial, from OnEnable.
        /// </summary>
        private bool stop = true;
        private bool isFirstDragReported;

        void Awake()
        {
            mainCamera = Camera.main;
        }

        private void Start()
        {
            waitForSecond = new WaitForSeconds(0.05f);           
        }

        private void Update()
        {
            if (!stop && !isStop)
            {
                if (InputManager.Instance.isMouseButtonDown)
                {
                    ReadyToMove();
                }

                if (InputManager.Instance.isMouseButton)
                {
                    StartMoveing();
                }

                if (InputManager.Instance.isMouseButtonUp)
                {
                    EndMovement();
                }
            }
            
        }

        private void OnEnable()
        {
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onRevive += EventManager_onRevive;
            EventManager.onGameOver += EventManager_onGameOver;
            EventManager.onStopDroneActivity += EventManager_onStopDroneActivity;
            rb.velocity = Utility.GetZeroVector();
            transform.position = Utility.GetZeroVector();
            // The tutorial's drone gets no game start: it steers once its spawn delay is over.
            if (Tutorial.isOn)
                StartCoroutine(Dontmove());
        }

        private void OnTriggerEnter2D(Collider2D col)
        {
            if(!isStop)
            {
                if (col.CompareTag(Utility.powerup))
                {
                    PowerupType powerupType = col.gameObject.GetComponent<Powerup>().powerupType;
                    PowerUpsManager.Instance.StartPowerup(powerupType);
                    if (gameObject.activeSelf)
                    {
                        // This local hides the component's transform. It is the pooled collection
                        // effect, placed where the power-up was.
                        Transform transform = PoolManager.Instance.PowerUpCollection();
                        transform.position = col.transform.position;
                        PoolManager.Instance.Despawn(col.transform);

                    }
                }
            }
            
        }



        private void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onGameOver -= EventManager_onGameOver;
            EventManager.onRevive -= EventManager_onRevive;
            EventManager.onStopDroneActivity -= EventManager_onStopDroneActivity;
        }


        void ReadyToMove()
        {
            touchPoint = mainCamera.ScreenToWorldPoint(Input.mousePosition);
        }

        /// <summary>
        /// Runs every frame the button is held, so a new MoveDrone starts each frame; only the
        /// latest one is kept in movement for EndMovement to stop.
        /// </summary>
        void StartMoveing()
        {
            isMoved = false;
            movement =
                StartCoroutine(MoveDrone());
        }

        void EndMovement()
        {
            if (movement != null)
            {
                StopCoroutine(movement);
            }
            isMoving = false;

            // The tutorial's first drag that steered the drone ends its movement step.
            if (Tutorial.isOn && isMoved && !isFirstDragReported)
            {
                isFirstDragReported = true;
                Tutorial.Instance.DroneMovementDone();
            }

            // Setting isMoved here makes any MoveDrone still waiting out its delay skip steering
            // after the release.
            if (!isMoved)
            {
                dragVector = mainCamera.ScreenToWorldPoint(Input.mousePosition);
                isMoved = true;
            }
        }

        #region Coroutines

        IEnumerator MoveDrone()
        {
            // Waits 0.05 seconds before reading the pointer, so a release within that delay leaves
            // the velocity as it was.
            yield return waitForSecond;

            if (!isMoved)
            {
                if (!isMoving)
                {
                    isMoving = true;
                    time = 0;
                }

                time += Time.deltaTime;

                dragVector = mainCamera.ScreenToWorldPoint(Input.mousePosition);
                // Only the direction is kept. From a touch at (0,0) to a pointer at (3,4), the
                // unit vector is (0.6,0.8), and with speed 5 the velocity becomes (3,4). The
                // velocity is not cleared on release, so the drone keeps that course until the
                // next drag.
                Vector3 movement = (dragVector - touchPoint).normalized;
                // A pointer still at the touch point gives a zero vector, which leaves the current
                // velocity in place.
                if(movement.magnitude != 0)
                {
                    rb.velocity = (movement) * speed;
                }

                isMoved = true;
            }

            yield return 0;
        }

        IEnumerator Dontmove()
        {
            stop = true;
            yield return Config.GetWaitForDroneSpawning();
            stop = false;
        }

        #endregion

        #region EventBased

        private void EventManager_onRevive()
        {
            rb.velocity = Utility.GetZeroVector();
            transform.position = Utility.GetZeroVector();
            isStop = false;
        }

        /// <summary>
        /// Only recentres the drone; isStop stays set from the stop event until a revive or a new
        /// game.
        /// </summary>
        private void EventManager_onGameOver()
        {
            rb.velocity = Utility.GetZeroVector();
            transform.position = Utility.GetZeroVector();
        }

        private void EventManager_onGameStart()
        {
            rb.velocity = Utility.GetZeroVector();
            transform.position = Utility.GetZeroVector();
            StartCoroutine(Dontmove());
            isStop = false;
        }

        private void EventManager_onStopDroneActivity()
        {
            isStop = true;
        }


        #endregion
    }
}
