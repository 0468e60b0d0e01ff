/*
 * Runs the game headless in one of two ways. With "demo" it runs the board scene for one step.
 * Otherwise it loads the built scene and presses the home view's purchase button. It then steers
 * with simulated drags until the game leaves gameplay or 120 s pass, and drives the give-up and
 * coin-collect buttons before printing totals. The exit code is 0 only when the host recorded no
 * errors.
 */
using System;
using System.Linq;
using tag.product_name;
using UnityEngine;

namespace Example
{
    /// <summary>
    /// The host: loads the scene on the engine stand-in and plays it as a player would, or with
    /// "demo" loads demo.First's scene alone.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "demo")
            {
                Host.Load(DemoScene.Build());
                Host.Step();
                Console.WriteLine("demo.First laid " + DemoScene.CountCells() + " cells");
                return 0;
            }

            Host.Load(SceneBuilder.Build());
            Host.Run(2f);
            Console.WriteLine("Home: world " + (EnvironmentType)ScrollScriptHomeView.currentRoomCounter + ", " + HomeViewDataManager.Instance.price.text);
            HomeViewDataManager.Instance.ClickOnPurchase();

            float roundTime = 0f;
            // Steer sets the pointer before each step, and roundTime sums the host's frame time,
            // so the 120 s cap counts simulated time.
            while (GameManager.Instance.gameState == GameState.GAMEPLAY && roundTime < 120f)
            {
                Steer(roundTime);
                Host.Step();
                roundTime += Host.FrameTime;
            }
            // Still in gameplay means the cap ended the loop, so game over is raised by hand
            // before the give-up flow below.
            if (GameManager.Instance.gameState == GameState.GAMEPLAY)
            {
                Console.WriteLine("Time is up after " + roundTime.ToString("F0") + " s");
                DroneManager.Instance.RaiseGameOver();
            }
            // Releases the pointer first, since Steer may have left it pressed.
            Host.SetPointer(540f, 960f, false);
            UIManager.Instance.revivepanel.OnGiveUp();
            Host.Run(4f);
            UIManager.Instance.gameOverViewFirst.ClickOnCollectMoney();
            Host.Run(3f);
            Host.Quit();

            Console.WriteLine("Round over after " + roundTime.ToString("F0") + " s");
            Console.WriteLine("Kills: " + GameManager.Instance.numberOfEnemyKilled);
            Console.WriteLine("Coins of the round: " + GameManager.Instance.numberOfCoinsCollected);
            Console.WriteLine("Coin balance: " + DataManager.Instance.Coin);
            Console.WriteLine("High score: " + DataManager.Instance.HighScore);
            return Host.Errors.Count == 0 ? 0 : 1;
        }

        /// <summary>A drag every half second from the screen's centre, back toward the arena's centre.</summary>
        static void Steer(float time)
        {
            // Each 0.5 s cycle presses at the centre for 0.05 s, drags until 0.4 s, then releases.
            // For a drone at (3, 4), normalized gives (0.6, 0.8), back is (-180, -240) and the
            // drag point is (360, 720). At the origin, back is zero and the pointer stays centred.
            float phase = time % 0.5f;
            Vector3 back = -DroneManager.Instance.transform.position.normalized * 300f;
            if (phase < 0.05f) Host.SetPointer(540f, 960f, true);
            else if (phase < 0.4f) Host.SetPointer(540f + back.x, 960f + back.y, true);
            else Host.SetPointer(540f, 960f, false);
        }
    }
}
