using System.Linq;
using tag.product_name;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class TutorialTests : GameTest
    {
        static void CloseThePopup()
        {
            Assert.True(UIManager.Instance.popupPanel.gameObject.activeSelf);
            UIManager.Instance.popupPanel.OnClose();
        }

        static int RedEnemies()
        {
            return Host.SceneObjects.Count(go => go.activeSelf && go.GetComponent<BaseEnemy>() != null && go.GetComponent<BaseEnemy>().enemyColor == MyColor.RED);
        }

        [Fact]
        public void TheTutorialWalksThroughItsStepsRetriesAndGoesHome()
        {
            Launch();
            Tutorial.Instance.ClickOnStartTutorial();
            Assert.False(UIManager.Instance.headerView.gameObject.activeSelf);
            Assert.StartsWith("Hello there!", UIManager.Instance.popupPanel.description.text);
            Host.Run(2f);
            Assert.Equal(0f, Time.timeScale);
            CloseThePopup();
            Host.Run(1.1f);
            GameObject drone = Host.SceneObjects.First(go => go.name == "TutorialDrone(Clone)");
            Assert.True(ActiveTagged(Utility.tile) > 20);
            Host.Run(2f);
            Assert.StartsWith("Somehow", UIManager.Instance.popupPanel.description.text);
            CloseThePopup();
            Host.Run(2.1f);
            Assert.StartsWith("Swipe in any direction", UIManager.Instance.popupPanel.description.text);
            CloseThePopup();

            Tutorial.Instance.DroneMovementDone();
            Assert.StartsWith("The birds can eat only", UIManager.Instance.popupPanel.description.text);
            Assert.Equal(0, RedEnemies());
            CloseThePopup();
            Host.Run(0.1f);
            Assert.Equal(1, RedEnemies());

            Tutorial.Instance.GoodEnemyCollided();
            Assert.StartsWith("Good Job!", UIManager.Instance.tutorialPopup.message.text);
            Assert.False(UIManager.Instance.tutorialPopup.retryButton.activeSelf);
            Tutorial.Instance.BadEnemyCollided();
            Assert.StartsWith("Oh no!", UIManager.Instance.tutorialPopup.message.text);
            Assert.True(UIManager.Instance.tutorialPopup.retryButton.activeSelf);
            Tutorial.Instance.TimeUp();
            Assert.Equal("Time Up Better Luck next time", UIManager.Instance.tutorialPopup.message.text);

            Tutorial.Instance.OnRetry();
            CloseThePopup();
            Host.Run(0.1f);
            Assert.Equal(2, RedEnemies());

            Tutorial.Instance.OnHome();
            Assert.False(drone.activeSelf);
            Assert.Equal(0, RedEnemies());
            Assert.True(UIManager.Instance.homeView.gameObject.activeSelf);
            Assert.True(UIManager.Instance.headerView.gameObject.activeSelf);
            Assert.False(Tutorial.Instance.gameObject.activeSelf);
        }

        [Fact]
        public void TheDemoMapLaysTheRimAndGrowsCorridorsInward()
        {
            UnityEngine.Random.InitState(1);
            Host.Load(Example.DemoScene.Build());
            Host.Step();
            var cells = Host.SceneObjects.Where(go => go.name == "Cell(Clone)").Select(go => go.transform.position).ToList();
            Assert.Equal(Example.DemoScene.CountCells(), cells.Count);
            Assert.Contains(new Vector3(-8f, -5f), cells);
            Assert.Contains(cells, c => c.x == 8f);
            Assert.Contains(cells, c => c.y == 5f);
            Assert.Contains(cells, c => c.x == -8f && c.y > -5f);
            Assert.Contains(cells, c => Mathf.Abs(c.x) < 7 && Mathf.Abs(c.y) < 4);
            Assert.All(cells, c => Assert.True(Mathf.Abs(c.x) <= 8 && Mathf.Abs(c.y) <= 5));
        }
    }
}
