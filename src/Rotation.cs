/*
 * Spins a rigidbody at speed degrees per second and changes that speed as the round goes on. Each
 * time-change event steps up through speedLevel. Kill counts that match the next RotationData
 * entry add speed, reverse the direction or pick a random speed.
 */
using UnityEngine;
using UnityEngine.UI;

namespace tag.product_name
{
    public class Rotation : MonoBehaviour
    {
        public Rigidbody2D rb;
        public RotationData[] rotationData;
        public float speed;
        /// <summary>
        /// Static, so every Rotation shares the same level. SlowDownRotationPower resets it to 1,
        /// and later time changes climb from there.
        /// </summary>
        public static int currentLevel;
        public float[] speedLevel;
        public Text text;
        private int rotationDataIndex;
        private float changeInSpeed = 25f;
        private float initialSpeed = 50f;
        

        void Start()
        {
            speed = speedLevel[0];

        }

        private void FixedUpdate()
        {
            // At speed 50 with a 0.02-second fixed step, the body turns 1 degree per physics step.
            rb.MoveRotation(rb.rotation + speed * Time.fixedDeltaTime);
        }

        private void OnEnable()
        {
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onTimeChange += EventManager_onTimeChange;
            EventManager.onEnemyKill += EventManager_onEnemyKill;
        }

        private void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onTimeChange -= EventManager_onTimeChange;
            EventManager.onEnemyKill -= EventManager_onEnemyKill;
        }

        public void SlowDownRotationPower()
        {
            currentLevel = 1;
            speed = speedLevel[currentLevel];

        }

        private void EventManager_onEnemyKill(int numberOfKilledEnemy)
        {
            // Entries are consumed in order and only the next one is checked, so its triggerPoint
            // must equal the kill total exactly for it to fire.
            if (rotationDataIndex < rotationData.Length)
            {
                RotationData data = rotationData[rotationDataIndex];

                if (data.triggerPoint == numberOfKilledEnemy)
                {


                    // Adds addInSpeed times 25 to the magnitude while keeping the sign: a speed of
                    // -50 with addInSpeed 2 becomes -100.
                    if (speed < 0)
                    {
                        speed -= (data.addInSpeed * changeInSpeed);
                    }
                    else
                    {
                        speed += (data.addInSpeed * changeInSpeed);
                    }

                    if (data.isChangeRotation)
                    {
                        speed *= -1;
                    }
                    if (data.isRandomSpeed)
                    {
                        speed = Utility.GetRandom(2, 7) * changeInSpeed;
                    }

                    rotationDataIndex++;

                }
            }
        }

        private void EventManager_onTimeChange(float currentTimeInSecond)
        {
            // Levels 0 to 4 index speedLevel, so it needs five entries. Once level 4 is reached,
            // each further time change only reverses the direction.
            if(currentLevel < 4)
            {
                currentLevel++;
                speed = speedLevel[currentLevel];
            }
            
            else
            {
                speed *= -1;
            }
        }
        
        private void EventManager_onGameStart()
        {
            // The remote settings array replaces the one set in the inspector before level 0 is
            // applied.
            speedLevel = RemoteSettingManagerManual.Instance.RotationSetter();

            currentLevel = 0;
            speed = speedLevel[currentLevel];
            rotationDataIndex = 0;
        }

    }
}
