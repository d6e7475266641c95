#if UNITY_IPHONE || UNITY_ANDROID
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Google Mobile Ads Unity plugin partially implements the CustomNativeTemplateClient class on IOS and Android via the
    /// CustomNativeTemplateClient class.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the templateId.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the byte array for the given key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets the available assests.
        /// </summary>
        /// <returns>The available asset names.</returns>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the text for the given key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Key.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click for the given assetName.
        /// </summary>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName);

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression();
    }
}
#endif
