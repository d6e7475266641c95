#if UNITY_IPHONE || UNITY_ANDROID

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the ad positions enum defined in IOS and Android.
    /// Note: The order is consistent in both platforms. Make sure it maintains that way if changes are made.
    /// </summary>
    public enum AdPosition
    {
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    };
}
#endif
