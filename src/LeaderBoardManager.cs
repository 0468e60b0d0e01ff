/*
 * Sends a score to the given leaderboard id through Unity's Social API. It only logs whether the
 * report succeeded.
 */
using UnityEngine;

namespace tag.product_name
{
    public class LeaderBoardManager : MonoBehaviour
    {
        public static LeaderBoardManager Instance;

        void Awake()
        {
            Instance = this;
        }

        public void OnAddScoreToLeaderBorad(int score, string board)
        {
            Social.ReportScore(score, board, success => Debug.Log("Score " + score + " to " + board + ": " + success));
        }
    }
}
