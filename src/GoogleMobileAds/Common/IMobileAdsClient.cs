#if UNITY_IPHONE || UNITY_ANDROID
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Google Mobile Ads Unity plugin partially implements the MobileAds class on IOS and Android via the
    /// MobileAdsClient interface class.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK. This method should be called before making any ad
        /// request.
        /// </summary>
        /// <param name="appId">AdMob app ID</param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the app volume.Valid input range of the volume is from 0.0 to 1.0f.
        /// Other invalid input value is ignored. The input format is owner-decided.
        /// </summary>
        /// <param name="volume">Volume</param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// States the app has been muted or not.
        ///The input format is owner-decided.
        /// </summary>
        /// <param name="muted">Whether app is muted</param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Informs the iOS mobile ads SDK whether the app pauses when it goes into the background.
        /// </summary>
        /// <param name="pause"><c>true</c> indicates the app pauses in the background.</param>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
#endif
