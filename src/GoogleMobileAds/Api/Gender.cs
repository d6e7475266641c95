#if UNITY_IPHONE || UNITY_ANDROID

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the gender enum defined in IOS and Android.
    /// </summary>
    public enum Gender {
      Unknown = 0,
      Male = 1,
      Female = 2
    };
}
#endif
