/*
 * Singleton that coordinates the drone's four beaks and its lives. At game start it resets the
 * beaks' shields and reapplies the shield and extra-life power-ups. Bird hits go through
 * CheckForSecondLife and CheckForGameOver, which either spend a second life or stop the drone and
 * open the revive panel. On the revive event it puts a blinking temporary shield on the drone and
 * revives every beak. Power-up toggles set the matching flag on all four beaks, and the diamond
 * drone shows the coloured sprite of the last enemy eaten.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Purchasing;

namespace tag.product_name
{
    public class DroneManager : MonoBehaviour
    {
        public static DroneManager Instance;

        /// <summary>
        /// Indexed 0 to 3 throughout, so it must hold at least four beaks.
        /// </summary>
        public Bird[] birds;
        public GameObject doublePoint;
        public GameObject colorBall;
        public SpriteRenderer droneSprite;
        public Transform droneTransform;
        public GameObject SecondLife;
        public bool isDiamondDrone;
        public SpriteRenderer tempShield;


        /// <summary>
        /// Either 1 or 2: ApplyPowerUp raises it to 2, and the two check methods lower it back to
        /// 1.
        /// </summary>
        private int lifes = 1;
        public GameObject grey, blue, red, yellow, green;

        private void Awake()
        {
            Instance = this;
        }

        private void OnEnable()
        {
            // Assigned again here so the static reference points at this instance each time it is
            // re-enabled.
            Instance = this;
            tempShield.enabled = false;
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onRevive += EventManager_onRevive;
        }

        private void EventManager_onGameStart()
        {
            ApplyPowerUp();
            if (isDiamondDrone)
            {
                DisableAllDiamond();
                // Each round starts in grey until an enemy is eaten.
                grey.SetActive(true);
            }
        }

        private void EventManager_onRevive()
        {
            ReviveTwoBeak();
        }

        private void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onRevive -= EventManager_onRevive;
        }

        public void DiamondDrone(MyColor myColor)
        {
            DisableAllDiamond();
            // Any colour without its own case, yellow included, falls through to the yellow
            // sprite.
            switch (myColor)
            {
                case MyColor.BLUE:
                    blue.SetActive(true);break;
                case MyColor.GREEEN:
                    green.SetActive(true);break;
                case MyColor.RED:
                    red.SetActive(true);break;
                default: yellow.SetActive(true);break;
            }

        }


        public Transform GetTransformOfDrone()
        {
            return transform;
        }

        public void ApplyPowerUp()
        {

            // Clears every shield first, so a shield left over from the last round carries over
            // only if the item still grants it.
            birds[0].RemoveShieldBeforeApply();
            birds[1].RemoveShieldBeforeApply();
            birds[2].RemoveShieldBeforeApply();
            birds[3].RemoveShieldBeforeApply();

            if (PowerUpDataManager.Instance.powerUpData[0].itemStatus == ItemStatus.UnLocked)
            {
                birds[0].ApplyShield();
                birds[1].ApplyShield();
                birds[2].ApplyShield();
                birds[3].ApplyShield();
            }
            else
            {
                // A free daily beak guard is used once: the flag is cleared and the daily item is
                // marked as claimed.
                if(GameManager.Instance.isBeakGuardFree)
                {
                    birds[0].ApplyShield();
                    birds[1].ApplyShield();
                    birds[2].ApplyShield();
                    birds[3].ApplyShield();
                    GameManager.Instance.isBeakGuardFree = false;
                    DataManager.Instance.isDailyItemClaimed = 1;
                }
            }

            if (PowerUpDataManager.Instance.powerUpData[1].itemStatus == ItemStatus.UnLocked)
            {
                lifes = 2;
            }
            else
            {
                if(GameManager.Instance.isExtraLifeFree)
                {
                    lifes = 2;
                    GameManager.Instance.isExtraLifeFree = false;
                    DataManager.Instance.isDailyItemClaimed = 1;
                }
                
            }
            
            UIManager.Instance.gameplayView.SetLifes(lifes);
        }

        public void ApplyDoublePoint()
        {
            doublePoint.SetActive(true);
            birds[0].isDoubleScore = true;
            birds[1].isDoubleScore = true;
            birds[2].isDoubleScore = true;
            birds[3].isDoubleScore = true;
        }

        public void DisableDoublePoint()
        {
            doublePoint.SetActive(false);
            birds[0].isDoubleScore = false;
            birds[1].isDoubleScore = false;
            birds[2].isDoubleScore = false;
            birds[3].isDoubleScore = false;

        }

        /// <summary>
        /// With two lives it only removes the second life icon. With one life it removes the first
        /// icon, raises the stop-drone event that freezes beaks and steering, and opens the revive
        /// panel.
        /// </summary>
        public void CheckForGameOver()
        {
            if(lifes == 2)
            {
                lifes = 1;
                UIManager.Instance.gameplayView.DestroySecondLife();
            }
            else
            {
                UIManager.Instance.gameplayView.DestroyFirstLife();
                EventManager.RaiseOnStopDroneActivity();
                GameManager.Instance.RevivePanelActivate();
            }
        }

        /// <summary>
        /// Returns true when a spare life absorbs the hit, taking lifes from 2 to 1. Otherwise it
        /// removes the first life icon and returns false, and Bird goes on to call
        /// CheckForGameOver.
        /// </summary>
        public bool CheckForSecondLife()
        {
            if (lifes == 2)
            {
                lifes = 1;
                UIManager.Instance.gameplayView.DestroySecondLife();
                return true;
            }
            else
            {
                UIManager.Instance.gameplayView.DestroyFirstLife();
                return false;
            }

            
        }

        public void ReviveTwoBeak()
        {
            // Each Bird also starts its own temporary shield from the same revive event; this
            // shows the blinking sprite.
            StartTemporaryShield();
            for(int i = 0; i < 4; i++)
            {
                birds[i].ReviveMe();
            }
        }

        public void KillOneBird()
        {
            // Breaks the first living beak in the order 0, 1, 2; otherwise beak 3 is hit, whether
            // it is alive or not. A shielded beak only loses its shield.
            if(!birds[0].isDead)
            {
                birds[0].DestroyBird();
            }
            else if(!birds[1].isDead)
            {
                birds[1].DestroyBird();
            }
            else if(!birds[2].isDead)
            {
                birds[2].DestroyBird();
            }
            else
            {
                birds[3].DestroyBird();                
            }
        }

        public void ApplyColorfulBall()
        {
            colorBall.SetActive(true);
            birds[0].isColorfulBall = true;
            birds[1].isColorfulBall = true;
            birds[2].isColorfulBall = true;
            birds[3].isColorfulBall = true;
        }

        public void DisableColorfulBall()
        {
            colorBall.SetActive(false);
            birds[0].isColorfulBall = false;
            birds[1].isColorfulBall = false;
            birds[2].isColorfulBall = false;
            birds[3].isColorfulBall = false;
        }

        private void DisableAllDiamond()
        {
            grey.SetActive(false);
            red.SetActive(false);
            green.SetActive(false);
            blue.SetActive(false);
            yellow.SetActive(false);
        }


        private void ApplyShieldToOther()
        {

            // Shields beak 2 if it is alive and unshielded, otherwise beak 3 under the same test;
            // beaks 0 and 1 are not considered.
            if(!birds[2].isDead && !birds[2].isShielded)
            {
                birds[2].ApplyShield();
            }
            else if(!birds[3].isDead && !birds[3].isShielded)
            {
                birds[3].ApplyShield();
            }
        }

        private void StartTemporaryShield()
        {
            tempShield.enabled = true;
            // Ten yoyo loops of a half-second fade to 0.5 alpha blink for about five seconds,
            // after which the sprite is hidden.
            tempShield.DOFade(0.5f, 0.5f).SetLoops(10, LoopType.Yoyo).OnComplete(() => {
                tempShield.enabled = false;
            } );
        }

        /// <summary>
        /// Opens the revive panel without touching lives or raising the stop event.
        /// </summary>
        public void RaiseGameOver()
        {
            GameManager.Instance.RevivePanelActivate();
        }
    }
}
