using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using tag.product_name;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test is a fresh install: its own PlayerPrefs folder, the game's statics as at launch, a
    /// fixed random seed, and the scene as the example builds it.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        protected readonly string prefsFolder = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", prefsFolder);
            Environment.SetEnvironmentVariable("REMOTE_SETTINGS_FILE", null);
            Advertisement.SetResultForTest(ShowResult.Finished);
            StoreController.SetPaidForTest(false);
            UnityEngine.Random.InitState(7);
        }

        /// <summary>Launches the game and runs until the starting page has handed over to home.</summary>
        protected static void Launch(float seconds = 1.5f)
        {
            foreach (Type type in typeof(GameManager).Assembly.GetTypes())
                foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (!field.IsInitOnly && !field.IsLiteral && !type.IsGenericTypeDefinition)
                        field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
            Host.Load(SceneBuilder.Build());
            Host.Run(seconds);
        }

        /// <summary>Home's Play button, then the spawn delay.</summary>
        protected static void PlayRound(float seconds = 3f)
        {
            HomeViewDataManager.Instance.ClickOnPurchase();
            Host.Run(seconds);
        }

        /// <summary>A finger pressed at one screen point, moved to another and lifted.</summary>
        protected static void Swipe(float fromX, float toX)
        {
            Host.SetPointer(fromX, 960f, true);
            Host.Step();
            Host.SetPointer(toX, 960f, true);
            Host.Step();
            Host.SetPointer(toX, 960f, false);
            Host.Step();
            Host.Run(0.6f);
        }

        protected static T Find<T>() where T : Component
        {
            return Host.SceneObjects.Select(go => go.GetComponent<T>()).First(c => c != null);
        }

        protected static int ActiveTagged(string tag)
        {
            return Host.SceneObjects.Count(go => go.activeInHierarchy && go.CompareTag(tag));
        }

        /// <summary>An enemy of this colour spawned, as the tutorial spawns one, just outside a beak's tip.</summary>
        protected static BaseEnemy EnemyOnBeak(MyColor enemyColor, Bird beak)
        {
            Vector3 centre = DroneManager.Instance.transform.position;
            Vector3 at = beak.transform.position + (beak.transform.position - centre).normalized * 0.25f;
            EnemyManager.Instance.SpawnEnemyForTutorial(enemyColor, at);
            return Host.SceneObjects.Select(go => go.GetComponent<BaseEnemy>())
                .Last(e => e != null && e.gameObject.activeInHierarchy && e.transform.position == at);
        }

        /// <summary>A round of this many kills, then a wrong colour breaks the last life and the player gives up.</summary>
        protected static void PlayToGameOver(int kills)
        {
            PlayRound();
            Bird beak = DroneManager.Instance.birds[0];
            for (int i = 0; i < kills; i++)
            {
                EnemyOnBeak(beak.birdColor, beak);
                Host.Run(0.04f);
            }
            EnemyOnBeak(MyColor.YELLOW, beak);
            Host.Run(0.04f);
            UIManager.Instance.revivepanel.OnGiveUp();
        }

        public void Dispose()
        {
            foreach (var e in Host.Errors) System.Console.WriteLine("ERR " + e);
            Assert.Empty(Host.Errors);
            if (Directory.Exists(prefsFolder)) Directory.Delete(prefsFolder, true);
        }
    }
}
