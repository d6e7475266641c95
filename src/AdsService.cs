using UnityEngine;

/// <summary>
/// Ad back end. ShowBanner, HideBanner, ShowInterstitial and HideInterstitial are left to
/// subclasses.
/// </summary>
public abstract class AdsService : IGameService
{
    /// <summary>
    /// Show the banner ads. 
    /// </summary>
    public abstract void ShowBanner();
    /// <summary>
    /// Hide the banner ads.
    /// </summary>
    public abstract void HideBanner();
    /// <summary>
    /// Show the interstitial ads.
    /// </summary>
    public abstract void ShowInterstitial();
    /// <summary>
    /// Hide the interstitial ads.
    /// </summary>
    public abstract void HideInterstitial();
    /// <summary>
    /// Empty, so the ServiceCenter init pass does nothing for ad services.
    /// </summary>
    public void Init()
    {

    }
}
