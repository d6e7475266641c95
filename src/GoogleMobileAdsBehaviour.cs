/*
 * Wraps AdMob banners, interstitials and rewarded videos, with Unity Ads as a second rewarded
 * source. IDs for iOS or Android are picked from the running platform. OnEnable initializes both
 * SDKs, hooks the rewarded-video events, and starts loading an interstitial and a reward video.
 * Reward results go back to callers through stored callbacks: AdMob's reward and close events feed
 * rewardAdmobCallback, and the Unity Ads show result feeds unityCallback.
 */
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using System;
using UnityEngine.SceneManagement;

public class GoogleMobileAdsBehaviour : Singleton<GoogleMobileAdsBehaviour> {
    public string android_app_id = "";
    public string ios_app_id = "";
    public string android_banner_id = "";
    public string ios_banner_id = "";
    public string android_interstitial_id = "";
    public string ios_interstitial_id = "";
    public string android_reward_id = "";
    public string ios_reward_id = "";
    /// <summary>
    /// OnEnable replaces this with a per-platform value before Unity Ads is initialized.
    /// </summary>
    string gameId = "YOUR_UNITY_GAME_ID";
    BannerView bannerView;
    InterstitialAd interstitial;
    RewardBasedVideoAd admobVideo;
    /// <summary>
    /// Set when an AdMob reward video is shown and cleared after the first reward or close result,
    /// so each show reports to its caller at most once.
    /// </summary>
    Action<bool> rewardAdmobCallback;
    /// <summary>
    /// Set on each ShowUnityAd call and read by AdCallbackhandler; it is not cleared after use.
    /// </summary>
    Action<bool> unityCallback;

    public void OnEnable() {
        string appid = Application.platform == RuntimePlatform.IPhonePlayer ? ios_app_id : android_app_id;
        gameId = Application.platform == RuntimePlatform.IPhonePlayer ? "YOUR_UNITY_IOS_GAME_ID" : "YOUR_UNITY_ANDROID_GAME_ID";
        MobileAds.Initialize(appid);
        admobVideo = RewardBasedVideoAd.Instance;
        // The handlers attach to the shared RewardBasedVideoAd instance, so OnDisable detaches the
        // same two to avoid duplicate calls after a re-enable.
        admobVideo.OnAdRewarded += AdmobRewardHandle;
        admobVideo.OnAdClosed += AdmobFailedHandle;
        // Unity Ads is initialized only where it is supported and not yet initialized; the false
        // argument turns its test mode off.
        if (Advertisement.isSupported && !Advertisement.isInitialized) {
            Advertisement.Initialize(gameId, false);
        }
        admobVideo.LoadAd(new AdRequest.Builder().Build(), Application.platform == RuntimePlatform.IPhonePlayer ? ios_reward_id : android_reward_id);
        RequestInterstitial();
        RequestAdmobVideo();
    }

    public void OnDisable() {
        admobVideo.OnAdRewarded -= AdmobRewardHandle;
        admobVideo.OnAdClosed -= AdmobFailedHandle;
    }

    public void RequestBanner() {
        string id = Application.platform == RuntimePlatform.IPhonePlayer ? ios_banner_id : android_banner_id;
        // Any existing banner is destroyed first, so repeated calls keep a single banner view on
        // screen.
        HideBanner();
        bannerView = new BannerView(id, AdSize.SmartBanner, AdPosition.Bottom);
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
        ShowBanner();
    }

    public void RequestInterstitial() {
        string id = Application.platform == RuntimePlatform.IPhonePlayer ? ios_interstitial_id : android_interstitial_id;
        // The previous interstitial is destroyed before a new one is created, and the new one gets
        // freshly attached handlers.
        if (interstitial != null) {
            interstitial.Destroy();
        }
        MobileAds.Initialize(Application.platform == RuntimePlatform.IPhonePlayer ? ios_app_id : android_app_id);
        interstitial = new InterstitialAd(id);

        interstitial.OnAdLoaded += HandleOnAdLoaded;
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        interstitial.OnAdClosed += HandleOnClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
        RequestAdmobVideo();
    }

    //Show
    public void ShowBanner() {
        bannerView.Show();
    }

    public void HideBanner() {
        if (bannerView != null) {
            bannerView.Destroy();
        }
    }

    /// <summary>
    /// If the interstitial is loaded, it is shown and func, when given, runs on its close event.
    /// Otherwise a new one is requested and func never runs.
    /// </summary>
    public void ShowInterstitial(EventHandler<EventArgs> func = null) {
        if (interstitial.IsLoaded()) {
            interstitial.Show();
            if (func != null) {
                interstitial.OnAdClosed += func;
            }
        }
        else {
            RequestInterstitial();
        }
    }

    public void ShowUnityAd(Action<bool> callback, string zone = "") {
         unityCallback = callback;
        // An empty zone becomes null, which the Unity Ads calls take as the default placement.
        if (string.Equals(zone, string.Empty)) {
            zone = null;
        }
        ShowOptions options = new ShowOptions();

        // Assign a member function to the options.resultCallback variable.
        // You must use System.Action as the data format.
        options.resultCallback = AdCallbackhandler;
        // When no ad is ready, nothing is shown and the callback is not invoked.
        if (Advertisement.IsReady(zone)) {
            Advertisement.Show(zone,options);
        }
    }
    /// <summary>
    /// Tries AdMob first, then Unity Ads. Returns true when either starts a video, and false after
    /// showing the no-video popup and starting a new AdMob load.
    /// </summary>
    public bool ShowAdmobReward(Action<bool> callback) {
        if (admobVideo.IsLoaded()) {
            admobVideo.Show();
            rewardAdmobCallback = callback;
            Debug.Log("Showing admob reward ...");
            return true;
        }
        else if (Advertisement.IsReady()) {
            Debug.Log("Showing unity reward ...");
            ShowUnityAd(callback);
            return true;
        }
        else {
            Singleton<MainGameUI>.Instance.noVideoPopup.SetActive(true);
            RequestAdmobVideo();
            return false;
        }
    }

    public void testcallback(Action<bool> callback) {
        callback(true);
    }

    /// <summary>
    /// Re-reads the shared instance and starts a load with the platform's reward unit ID.
    /// </summary>
    void RequestAdmobVideo() {
        admobVideo = RewardBasedVideoAd.Instance;
        admobVideo.LoadAd(new AdRequest.Builder().Build(), Application.platform == RuntimePlatform.IPhonePlayer ? ios_reward_id : android_reward_id);
    }
    //    Handle
    private void AdmobRewardHandle(object sender, Reward args) {
        Debug.Log("Admob reward call back: " + args.ToString() + " - " + sender.ToString());
        if (rewardAdmobCallback != null) {
            rewardAdmobCallback(true);
            rewardAdmobCallback = null;
        }
    }

    /// <summary>
    /// Runs on every close of the reward video. If the reward handler already ran, the callback is
    /// null by now and only a reload happens; a user who closed early gets false.
    /// </summary>
    private void AdmobFailedHandle(object sender, EventArgs args) {
        Debug.Log("Admob reward call back failed ");
        if (rewardAdmobCallback != null) {
            rewardAdmobCallback(false);
            rewardAdmobCallback = null;
        }
        RequestAdmobVideo();
    }
    /*============Ads Callback================ */
    private void HandleOnAdLoaded(object sender, EventArgs args) {
        Debug.Log("Interstitial HandleAdLoaded event received");
    }

    private void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
        Debug.Log("Interstitial HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    /// <summary>
    /// Each closed interstitial is destroyed and replaced, so a new ad starts loading for the next
    /// ShowInterstitial.
    /// </summary>
    private void HandleOnClosed(object sender, EventArgs args) {
        interstitial.Destroy();
        RequestInterstitial();
    }

    private IEnumerator WaitForAd() {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;
        yield return null;

        while (Advertisement.isShowing) {
            yield return null;
        }
        Time.timeScale = currentTimeScale;
    }

    /// <summary>
    /// Finished maps to true; Skipped and Failed both map to false.
    /// </summary>
    private void AdCallbackhandler(ShowResult result) {
        switch (result) {
            case ShowResult.Finished:
                // Reward the user for watching the ad to completion.
                if (unityCallback != null) {
                    unityCallback(true);
                }
                break;
            case ShowResult.Skipped:
                // Do not reward the user for skipping the ad.
                if (unityCallback != null) {
                    unityCallback(false);
                }
                break;
            case ShowResult.Failed:
                if (unityCallback != null) {
                    unityCallback(false);
                }
                break;
        }
    }

    /// <summary>
    /// True when either rewarded source is ready, matching the two sources ShowAdmobReward tries.
    /// </summary>
    public bool IsHasAd() {
        if (admobVideo.IsLoaded()|| Advertisement.IsReady()) {
            return true;
        }
        return false;
    }
}
