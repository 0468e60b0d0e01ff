/*
 * Drives one coloured beak of the drone: it reacts to enemies that touch it, handles its shield,
 * temporary shield and death, and animates its position. A same-colour enemy is eaten through
 * GoodEnemyCollided. Any other enemy goes through BadEnemyCollided, which may fall through to
 * DestroyBird, where a shield or DroneManager's second life can absorb the hit. OnEnable glides
 * the beak from the local origin to startingPosition, and then BeakMovement bobs it along
 * movementAxis until a death stops every coroutine.
 */
using Tag;
using UnityEngine;

namespace tag.product_name
{
    public class Bird : MonoBehaviour
    {
        public MyColor birdColor;

        /// <summary>
        /// Rest point in local space that MovePosition glides to and BeakMovement bobs around.
        /// </summary>
        [SerializeField] private Vector3 startingPosition;
        [SerializeField] private Vector3 movementAxis;
        [SerializeField] private Animator beakGuardAnimation;
        [SerializeField] private GameObject particleOfDeath;
        [SerializeField] private SpriteRenderer dummyEnemySprite;

        public bool isDead;
        /// <summary>
        /// Absorbs one hit; BeakGuardDestroy clears it at once, before the guard's break animation
        /// has finished.
        /// </summary>
        public bool isShielded;
        public bool isDoubleScore;
        public bool isColorfulBall;
        public GameObject beakGuard;
        public Animator animator;
        public GameObject bird;
        public Sprite fullBird;
        public GameObject brokenBird;
        public GameObject mouth;
        public bool isTempShield;

        /// <summary>
        /// Set by the stop-drone event so contacts are ignored while the round is stopped; it is
        /// cleared on enable, on revive and at game start.
        /// </summary>
        private bool isStop;

        private void OnTriggerEnter2D(Collider2D col)
        {
            if (!isDead && !isStop)
            {
                if (col.CompareTag(Utility.enemy))
                {
                    BaseEnemy baseEnemy = col.gameObject.GetComponent<BaseEnemy>();

                    if (baseEnemy.enemyColor == birdColor)
                    {
                        GoodEnemyCollided(baseEnemy);
                    }
                    else
                    {
                        BadEnemyCollided(baseEnemy);
                    }
                }
            }
        }
        private void OnEnable()
        {
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onStopDroneActivity += EventManager_onStopDroneActivity;
            EventManager.onRevive += EventManager_onRevive;
            transform.localPosition = Utility.GetZeroVector();
            isStop = false;
            StartCoroutine(MovePosition());
        }

        private void EventManager_onRevive()
        {
            StartCoroutine(TemporaryShield());
        }

        private void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onStopDroneActivity -= EventManager_onStopDroneActivity;
            EventManager.onRevive -= EventManager_onRevive;
        }

        /// <summary>
        /// Handles a harmful contact. A shield absorbs it: the enemy is despawned with an eating
        /// particle and the guard breaks. Otherwise the death effects play and
        /// DroneManager.CheckForSecondLife decides the outcome. With two lives, one is spent and
        /// the beak stays alive. With one life, the beak shows as broken, isDead is set and
        /// DroneManager.CheckForGameOver runs.
        /// </summary>
        public void DestroyBird(BaseEnemy baseEnemy)
        {
            if (isShielded)
            {
                RemoveShield();
                PoolManager.Instance.Despawn(baseEnemy.transform);

                Transform particle = PoolManager.Instance.EatingParticle(baseEnemy.enemyColor);
                particle.position = baseEnemy.transform.position;
                SoundManager.Instance.DestroyShield();
            }
            else
            {
                SoundManager.Instance.PlayBrokenBeak();
                particleOfDeath.SetActive(true);
                PoolManager.Instance.Despawn(baseEnemy.transform);

                Transform particle = PoolManager.Instance.EatingParticle(baseEnemy.enemyColor);
                particle.position = baseEnemy.transform.position;
                CameraFollow.Instance.StartShake();

                if(!DroneManager.Instance.CheckForSecondLife())
                {
                    mouth.SetActive(false);
                    brokenBird.SetActive(true);
                    isDead = true;   
                    DroneManager.Instance.CheckForGameOver();
                    // Also cancels the bob and any pending BeakGuardDestroy or TemporaryShield;
                    // ReviveMe restarts the bob.
                    StopAllCoroutines();
                }
            }

        }

        /// <summary>
        /// Same outcome as the overload above, without an enemy to despawn;
        /// DroneManager.KillOneBird calls it.
        /// </summary>
        public void DestroyBird()
        {
            if (isShielded)
            {
                RemoveShield();
                SoundManager.Instance.DestroyShield();
            }
            else
            {
                SoundManager.Instance.PlayBrokenBeak();
                particleOfDeath.SetActive(true);
                CameraFollow.Instance.StartShake();

                if (!DroneManager.Instance.CheckForSecondLife())
                {
                    mouth.SetActive(false);
                    brokenBird.SetActive(true);
                    isDead = true;
                    DroneManager.Instance.CheckForGameOver();
                    StopAllCoroutines();
                }
            }
        }

        public void ApplyShield()
        {
            isShielded = true;
            beakGuard.SetActive(true);
        }

        public void ApplyDoubleScore()
        {
            isDoubleScore = true;
        }

        /// <summary>
        /// Drops the shield at once, without the break animation, so DroneManager.ApplyPowerUp can
        /// reset every beak before shielding it again.
        /// </summary>
        public void RemoveShieldBeforeApply()
        {
            isShielded = false;
            beakGuard.SetActive(false);
        }

        /// <summary>
        /// Called for each beak by DroneManager.ReviveTwoBeak. It clears the death visuals and
        /// flags and snaps to startingPosition instead of gliding. It restarts only BeakMovement,
        /// so outside the tutorial the blue beak calls TimeManager's game-start handler again.
        /// </summary>
        public void ReviveMe()
        {
            isStop = false;
            transform.localPosition = Utility.GetZeroVector();
            particleOfDeath.SetActive(false);
            isDead = false;
            transform.localPosition = startingPosition;
            mouth.SetActive(true);
            brokenBird.SetActive(false);
            StartCoroutine(BeakMovement());
        }


        /// <summary>
        /// Checks run in priority order. The colourful-ball power-up treats any colour as a match.
        /// Next, the post-revive temporary shield eats the enemy without raising a kill. Then comes
        /// the tutorial, and only after that is the beak hit.
        /// </summary>
        private void BadEnemyCollided(BaseEnemy baseEnemy)
        {

            if(isColorfulBall)
            {
                GoodEnemyCollided(baseEnemy);
            }
            else if (isTempShield)
            {
                PoolManager.Instance.Despawn(baseEnemy.transform);

                Transform particle = PoolManager.Instance.EatingParticle(baseEnemy.enemyColor);
                particle.position = baseEnemy.transform.position;
            }
            else if (Tutorial.isOn)
            {
                // The tutorial spends no life: it takes the enemy away and shows its verdict.
                PoolManager.Instance.Despawn(baseEnemy.transform);
                Tutorial.Instance.BadEnemyCollided();
            }
            else
            {
                DestroyBird(baseEnemy);
            }

            
        }


        /// <summary>
        /// Eating lowers EnemyManager's movable count and raises the kill event with the new kill
        /// total, which Rotation matches against its trigger points. The diamond drone is
        /// recoloured to the eaten enemy's colour before the enemy is despawned.
        /// </summary>
        private void GoodEnemyCollided(BaseEnemy baseEnemy)
        {
            EnemyManager.Instance.movableEnemy--;
            animator.SetTrigger("play");
            EventManager.RaiseOnEnemyKill(EnemyManager.Instance.IncreaseAndGetNumberOfEnemyKilled());

            if (DroneManager.Instance.isDiamondDrone)
            {
                DroneManager.Instance.DiamondDrone(baseEnemy.enemyColor);
            }

            PoolManager.Instance.Despawn(baseEnemy.transform);

            if (Tutorial.isOn)
            {
                Tutorial.Instance.GoodEnemyCollided();
            }

        }

        private void RemoveShield()
        {
            StartCoroutine(BeakGuardDestroy());
        }


        #region Coroutines

        /// <summary>
        /// Moves at 0.5 units per second of frame time, so a startingPosition 0.25 units from the
        /// origin is reached in half a second. MoveTowards lands exactly on the target, which lets
        /// the inequality loop end.
        /// </summary>
        System.Collections.IEnumerator MovePosition()
        {
            mouth.SetActive(true);
            brokenBird.SetActive(false);
         
            while (transform.localPosition != startingPosition)
            {
                transform.localPosition =
                    Vector3.MoveTowards(transform.localPosition,
                                            startingPosition,
                                            Time.deltaTime * 0.5f);
                yield return 0;
            }
            yield return 0;
            
            dummyEnemySprite.sprite = spriteSheetManager.Instance.GetEnemySprite(birdColor);
            StartCoroutine(BeakMovement());
        }


        System.Collections.IEnumerator BeakMovement()
        {
            // Only the blue beak starts the timer, so it starts once per drone rather than once
            // per beak; the tutorial's drone runs no round clock.
            yield return Config.GetWaitForSecondPointOne();
            if(birdColor == MyColor.BLUE && !Tutorial.isOn)
            {
                TimeManager.Instance.EventManager_onGameStart();
            }
            while (true)
            {
                // PingPong(Time.time * 0.5, 0.2) climbs from 0 to 0.2 in 0.4 seconds and falls
                // back, giving an 0.8-second cycle. Because it is driven by Time.time, beaks that
                // share the same axis move in step.
                Vector3 temp = startingPosition +
                    movementAxis * Mathf.PingPong(Time.time * 0.5f, 0.2f);
                transform.localPosition = temp;
                yield return 0;
            }

        }

        /// <summary>
        /// Runs on each revive event and clears the flag when Config's wait ends; if
        /// StopAllCoroutines ends it first, the game-start handler clears the flag instead.
        /// </summary>
        System.Collections.IEnumerator TemporaryShield()
        {
            isTempShield = true;
            yield return Config.GetWaitForFiveSeconds();
            isTempShield = false;
        }

        /// <summary>
        /// The guard object stays visible through the one-second break animation.
        /// </summary>
        System.Collections.IEnumerator BeakGuardDestroy()
        {
            isShielded =  false;
            beakGuardAnimation.SetTrigger("play");
            yield return new WaitForSeconds(1f);
            beakGuard.SetActive(false);
        }


        #endregion

        #region EventRelated

        private void EventManager_onGameStart()
        {
            particleOfDeath.SetActive(false);
            isDead = false;
            brokenBird.SetActive(false);
            mouth.SetActive(true);
            isStop = false;
            isTempShield = false;
        }

        private void EventManager_onStopDroneActivity()
        {
            isStop = true;
        }


        #endregion
    }
}
