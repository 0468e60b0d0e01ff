// Stand-in for the leaderboard service (UnityEngine.Social): plain. It keeps the reported score per
// board in memory and answers success.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Social
    {
        public static readonly Dictionary<string, long> reportedScores = new Dictionary<string, long>();

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            reportedScores[board] = score;
            callback(true);
        }
    }
}
