// Stand-in for the Unity Ads service, which is not rebuilt here: it prints the placement it would
// show and, where options are given, reports Skipped, so no reward is given unless a test's own
// call sets result to Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Skipped;

        public static void Show(string placementId, ShowOptions options = null)
        {
            Console.WriteLine("ad " + placementId);
            options?.resultCallback(result);
        }
    }
}
