/*
 * Switches environment particle effects on game events. Game start shows the effect matching the
 * environment reported by spriteSheetManager, and game over shows the space effect. Each handler
 * first turns every effect off, so at most one is active afterward.
 */
using UnityEngine;

namespace tag.product_name
{
    public class ParticleSystemManager : MonoBehaviour
    {
        public GameObject desertParticle;
        public GameObject forestParticle;
        public GameObject snowParticle;
        public GameObject volcanoparticle;
        public GameObject spaceParticle;

        /// <summary>
        /// Subscribing in OnEnable and unsubscribing in OnDisable keeps the static events from
        /// calling this component while it is disabled or after it is destroyed.
        /// </summary>
        private void OnEnable()
        {
            EventManager.onGameStart += EventManager_onGameStart;
            EventManager.onGameOver += EventManager_onGameOver;
        }

        /// <summary>
        /// Shows the space effect whatever environment was played.
        /// </summary>
        private void EventManager_onGameOver()
        {
            DeactivateAll();
            spaceParticle.SetActive(true);
        }

        private void EventManager_onGameStart()
        {
            // The effect left on by game over is turned off first. Any type not listed falls to the
            // volcano effect.
            DeactivateAll();
            switch (spriteSheetManager.Instance.GetEnvironmentType())
            {
                case EnvironmentType.DESERT:
                    desertParticle.SetActive(true);
                    break;
                case EnvironmentType.FOREST:
                    forestParticle.SetActive(true);
                    break;
                case EnvironmentType.SNOW:
                    snowParticle.SetActive(true);
                    break;
                case EnvironmentType.SPACE:
                    spaceParticle.SetActive(true);
                    break;
                default:
                    volcanoparticle.SetActive(true);
                    break;

            }
        }

        private void OnDisable()
        {
            EventManager.onGameStart -= EventManager_onGameStart;
            EventManager.onGameOver -= EventManager_onGameOver;
        }

        /// <summary>
        /// Every effect reference must be assigned, since each one is touched here on every event.
        /// </summary>
        private void DeactivateAll()
        {
            desertParticle.SetActive(false);
            forestParticle.SetActive(false);
            snowParticle.SetActive(false);
            volcanoparticle.SetActive(false);
            spaceParticle.SetActive(false);
        }
    }
}
