// Stand-in for Unity Ads (UnityEngine.Advertisements). No network: Initialize makes it initialized,
// a placement is ready once initialized and while no ad is showing, and Show plays the ad: it is
// showing until the next frame, then the result callback reports Finished.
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
        public static bool isSupported => true;

        public static bool isInitialized { get; private set; }

        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady() => isInitialized && !isShowing;

        public static bool IsReady(string placementId) => IsReady();

        public static void Show(string placementId, ShowOptions options)
        {
            isShowing = true;
            Host.Later(() =>
            {
                isShowing = false;
                options.resultCallback(ShowResult.Finished);
            });
        }

        /// <summary>Forgets the state (the host calls it between worlds).</summary>
        internal static void Reset() => isInitialized = isShowing = false;
    }
}
