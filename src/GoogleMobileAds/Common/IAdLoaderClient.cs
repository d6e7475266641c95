#if UNITY_IPHONE || UNITY_ANDROID
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Google Mobile Ads Unity plugin partially implements the AdLoader class on IOS and Android via the
    /// AdLoader client interface class.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Occurs when the ad loader fails to load an ad.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Occurs when a CustomNativeTemplateAd is received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request"> The request used to load the ad. </param>
        void LoadAd(AdRequest request);
    }
}
#endif
