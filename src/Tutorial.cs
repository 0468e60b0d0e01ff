/*
 * Runs a scripted tutorial round on a full map. Starting it sets isOn, clears pooled objects,
 * draws the map and greets the player, while a coroutine spawns the drone and shows two
 * instruction popups. After the drone reports its first drag, DroneMovementDone explains the
 * border and then spawns one red enemy away from the drone. The outcome methods show a result
 * popup; from there OnRetry repeats the color message and spawns another red enemy, and OnHome
 * tears everything down and returns to the home view.
 */
using System.Collections;
using UnityEngine;

namespace tag.product_name {

    public class Tutorial : MonoBehaviour
    {
        /// <summary>
        /// Prefab for the tutorial drone; the spawned instance is kept in drone so that OnHome can
        /// destroy it.
        /// </summary>
        public GameObject Drone;
        public static Tutorial Instance;
        /// <summary>
        /// True from the start of a tutorial until Home: its drone steers and reports its first
        /// drag, and its beaks and red enemy report here instead of spending a life.
        /// </summary>
        public static bool isOn;

        void Awake()
        {
            Instance = this;
        }

        public GameObject backGround;
        public Sprite alpha;

        /// <summary>
        /// Half-extents of the spawn area and the minimum enemy distance; all are zero until
        /// SetHeightAndWidthOnLevelStart runs.
        /// </summary>
        float height;
        float width;
        float nearDistance;
        float farDistance;

        GameObject drone;

        IEnumerator StartTutorial()
        {
            // The drone is spawned at the origin after the first wait, and each popup follows
            // another drone-spawning wait.
            yield return Config.GetWaitForOneSecond();
            drone = Instantiate(Drone, Utility.GetZeroVector(), Quaternion.identity);
            yield return Config.GetWaitForDroneSpawning();
            UIManager.Instance.popupPanel.GetPopUp("Somehow, we are trapped by the evil aliens inside this drone. Managed to get our beaks out somehow. No food since many days.", alpha, false);
            yield return Config.GetWaitForDroneSpawning();
            UIManager.Instance.popupPanel.GetPopUp("Swipe in any direction to move the drone inside the map. The drone rotation is hacked by the evil aliens and out of your control. \nAlways rotating !", alpha, false);
            yield return Config.GetWaitForDroneSpawning();
            yield return 0;
        }

        public void ClickOnStartTutorial()
        {
            // The object is activated first because the coroutine started by OnStartTutorial needs
            // an active GameObject.
            gameObject.SetActive(true);
            OnStartTutorial();
            UIManager.Instance.homeView.HideView();
            UIManager.Instance.headerView.HideView();
        }

        public void DisplayTiles()
        {
            // A round before leaves its rim and enemies live: the tutorial's map starts clear.
            PoolManager.Instance.DespawnAll();
            SoundManager.Instance.PlayGamePlay();
            GridGenerator.Instance.DrawMap(MapType.FULLMAP);
            // This greeting appears before the popups of StartTutorial, which come only after its
            // waits.
            UIManager.Instance.popupPanel.GetPopUp("Hello there!\nWe will guide you in the quest to feed us and eliminate the alien enemies. Hope you are as determined as us!", alpha, false);
        }

        IEnumerator WaitForClick()
        {
            // A message shown before this one stops scaled time until it is closed.
            yield return new WaitForSeconds(0.001f);
            // Like the previous message, this one holds the red enemy's spawn until it is closed.
            UIManager.Instance.popupPanel.GetPopUp("The birds can eat only the same colored enemy. Wrong colored enemy will destory the bird - Stay away!\nFor e.g Red Bird can eat only Red Enemy. \nNow eat the red colored enemy.", alpha, false);
            yield return new WaitForSeconds(0.001f);
            SpawnRedEnemy();
        }

        public void DroneMovementDone()
        {
            UIManager.Instance.popupPanel.GetPopUp("Touching the Border Pushes the drone, so be careful ", alpha, false);
            StartCoroutine(WaitForClick());
        }

        public void GoodEnemyCollided()
        {
            UIManager.Instance.tutorialPopup.GetPopUp("Good Job! You've got the hang of it now. \nAs the game progresses the rotation of the drone increases, enemies get crazy and much more. Enjoy!", true);
            UIManager.Instance.tutorialPopup.ShowView();
        }

        public void BadEnemyCollided()
        {
            UIManager.Instance.tutorialPopup.GetPopUp("Oh no! You've hit the wrong beak. Match the color of the beak with the color of the enemy", false);
            UIManager.Instance.tutorialPopup.ShowView();
        }

        public void TimeUp()
        {
            UIManager.Instance.tutorialPopup.GetPopUp("Time Up Better Luck next time", false);
            UIManager.Instance.tutorialPopup.ShowView();
        }

        public void OnRetry()
        {
            UIManager.Instance.tutorialPopup.HideView();
            // Stopped so that none of this component's older coroutines spawns a second enemy
            // alongside the new one.
            StopAllCoroutines();
            StartCoroutine(WaitForClick());
        }

        public void OnHome()
        {
            // Cleared first so the drone and beaks stop reporting to the tutorial; stopping
            // coroutines keeps a pending popup or spawn from firing after leaving, and the zero
            // scale hides the background.
            isOn = false;
            UIManager.Instance.tutorialPopup.HideView();
            Destroy(drone);
            StopAllCoroutines();
            PoolManager.Instance.DespawnAll();
            UIManager.Instance.homeView.ShowView();
            UIManager.Instance.headerView.ShowView();
            backGround.transform.localScale = Utility.GetZeroVector();
            gameObject.SetActive(false);
        }

        public void OnStartTutorial()
        {
            isOn = true;
            StartCoroutine(StartTutorial());
            DisplayTiles();
        }

        public Vector3 GetLocation()
        {
            // Draws random points until one is at least nearDistance from the drone. Example: a
            // grid width of 11 gives width 10 and nearDistance 5, so points within 5 units are
            // drawn again.
            while (true)
            {
                var randomVector = GetRandomVector();
                var distance = Vector3.Distance(drone.transform.position, randomVector);
                if (distance >= nearDistance)
                    return randomVector;
            }
        }

        void SetHeightAndWidthOnLevelStart()
        {
            width = GridGenerator.Instance.GetWidth() - 1;
            height = GridGenerator.Instance.GetHeight() - 1;
            nearDistance = width * 0.5f;
            farDistance = width * 0.66f;
        }

        Vector3 GetRandomVector()
        {
            // Points fall in the square from -width to width and -height to height, so the spawn
            // area is centered on the origin.
            float x = Random.Range(-width, width);
            float y = Random.Range(-height, height);

            return Utility.GetAndSetVector(x, y);
        }

        void SpawnRedEnemy()
        {
            SetHeightAndWidthOnLevelStart();
            EnemyManager.Instance.SpawnEnemyForTutorial(MyColor.RED, GetLocation());
        }
    }
}
