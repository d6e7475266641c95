// Stand-in for the Facebook SDK for Unity (Facebook.Unity): link sharing and app events. There is
// no network here: both calls only write to the log.
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IShareResult
    {
    }

    public delegate void FacebookDelegate<T>(T result);

    public static class FB
    {
        /// <summary>Logs the share; nothing is shared, so the callback is never called.</summary>
        public static void ShareLink(Uri contentURL, string contentTitle = "", string contentDescription = "",
            Uri photoURL = null, FacebookDelegate<IShareResult> callback = null)
        {
            Debug.Log("FB.ShareLink " + contentURL + " \"" + contentTitle + "\" \"" + contentDescription + "\"");
        }

        public static void LogAppEvent(string logEvent)
        {
            Debug.Log("FB.LogAppEvent " + logEvent);
        }
    }
}
