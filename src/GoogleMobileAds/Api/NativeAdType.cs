#if UNITY_IPHONE || UNITY_ANDROID

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the native ad type defined in IOS and Android.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate = 0
    };
}
#endif
