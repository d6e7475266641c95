// Stand-in for Unity Ads (UnityEngine.Advertisements). Unity Ads is not supported on this
// platform: nothing initializes, no placement is ever ready, and a Show reports Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool isSupported => false;

        public static bool isInitialized => false;

        public static bool isShowing => false;

        public static void Initialize(string gameId, bool testMode)
        {
            Debug.Log("Unity Ads is not supported here; Initialize(" + gameId + ") ignored");
        }

        public static bool IsReady() => false;

        public static bool IsReady(string placementId) => false;

        public static void Show(string placementId, ShowOptions options)
        {
            options?.resultCallback?.Invoke(ShowResult.Failed);
        }
    }
}
