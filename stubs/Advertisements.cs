// Stand-in for the Unity Ads service (UnityEngine.Advertisements): plain. No ad is shown; the ad
// "plays" and calls back Finished, unless a test's own call sets another result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static ShowResult result = ShowResult.Finished;

        /// <summary>For tests only: the result the next ads call back with.</summary>
        public static void SetResultForTest(ShowResult value) { result = value; }

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ad " + placementId + ": " + result);
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
