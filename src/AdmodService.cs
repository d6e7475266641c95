/*
 * Satisfies the ads service contract, but showing or hiding banners and interstitials does nothing
 * here.
 */
using UnityEngine;

public class AdmodService : AdsService
{
    public override void HideBanner()
    {
    }

    public override void HideInterstitial()
    {
    }

    public override void ShowBanner()
    {
    }

    public override void ShowInterstitial()
    {
    }
}
