/*
 * Runs a popup that starts or extends the double-gold boost, either through a rewarded ad or by
 * paying 3 gems, and shows its remaining time. Both paths call GoldController.EnableX2Gold, redraw
 * the bar from the GoldX2Data and set isWatchedAd, which Openx2Effect checks to decide whether to
 * show the success popup. The gem button is dimmed and disabled below 3 gems, and the ad button
 * works only while an ad is available.
 */
using System;
using System.Security;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class X2GoldPopup : MonoBehaviour
{
    public Text timeText;
    public ProcessBarCustom processBarCustom;
    public Button gemButton;

    public Button x2Button;

    private GoldX2Data goldX2Data;
    private GoldController goldController;
    private PlayerData playerData;

    public GameObject successPopup;

    public Image x2Image;
    public Sprite x2Sprite;
    private bool isWatchedAd;

    private void OnEnable()
    {
        // The boost data is fetched once and kept for the timer and progress bar, which are
        // redrawn every frame.
        if (goldX2Data == null)
            goldX2Data = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<GoldX2Data>("X2_DATA");

        if (playerData == null)
            playerData = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<PlayerData>("PLAYER_DATA");

        if (playerData.Gem < 3)
        {
            gemButton.GetComponent<CanvasGroup>().alpha = 0.6f;
            gemButton.interactable = false;
        }
        else
        {
            gemButton.GetComponent<CanvasGroup>().alpha = 1f;
            gemButton.interactable = true;
        }

        // Reset on each opening, so the success popup follows only a boost granted during this
        // opening.
        isWatchedAd = false;

        SetProgress();
        if (!Singleton<GoogleMobileAdsBehaviour>.Instance.IsHasAd())
        {
            x2Button.interactable = false;
        }
        else
        {
            x2Button.interactable = true;
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        // goldController is found only here, so the ad and gem actions need Start to have run.
        goldController = FindObjectOfType<GoldController>();
        playerData = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<PlayerData>("PLAYER_DATA");
    }

    /// <summary>
    /// In the editor the boost is granted directly, without an ad.
    /// </summary>
    public void WatchAds()
    {
        Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.GOLD2_TAP);
        if (Application.isEditor)
        {
            goldController.EnableX2Gold();
            processBarCustom.SetCurrentProcess(goldX2Data.currentCoolDown / goldX2Data.maxTime);
            MMEventManager.TriggerEvent(new WatchAdsEvent());
            x2Image.sprite = x2Sprite;
            isWatchedAd = true;
            return;
        }

        // Nothing changes if the ad reports no reward.
        Singleton<GoogleMobileAdsBehaviour>.Instance.ShowAdmobReward(x =>
        {
            if (x)
            {
                //Rewarded
                goldController.EnableX2Gold();
                processBarCustom.SetCurrentProcess(goldX2Data.currentCoolDown / goldX2Data.maxTime);
                MMEventManager.TriggerEvent(new WatchAdsEvent());
                x2Image.sprite = x2Sprite;
                isWatchedAd = true;
                Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.AD2_DONE);
            }
            else
            {
            }
        });
    }

    public void UseDiamond()
    {
        // Three gems is the fixed price; the boost is granted before the gems are taken.
        if (playerData.Gem >= 3)
        {
            goldController.EnableX2Gold();
            processBarCustom.SetCurrentProcess(goldX2Data.currentCoolDown / goldX2Data.maxTime);
            playerData.Gem -= 3;
            MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
            x2Image.sprite = x2Sprite;
            isWatchedAd = true;
        }

        // Re-evaluated after paying, so the button disables once fewer than 3 gems remain.
        if (playerData.Gem < 3)
        {
            gemButton.interactable = false;
        }
        else
        {
            gemButton.interactable = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        SetProgress();
    }

    private void SetProgress()
    {
        // Fractions of a second are dropped, so 125.7 seconds shows as 02:05; the mm format shows
        // only the minutes part, so hours are not displayed.
        int sec = (int)goldX2Data.currentCoolDown;
        TimeSpan t = TimeSpan.FromSeconds(sec);
        timeText.text = t.ToString(@"mm\:ss");
        // Example: 450 of 900 seconds fills the bar to 0.5.
        processBarCustom.SetCurrentProcess(goldX2Data.currentCoolDown / goldX2Data.maxTime);
    }

    public void Openx2Effect()
    {
        if (isWatchedAd)
        {
            successPopup.gameObject.SetActive(true);
            SoundManager.PlaySFX("Bonus_Gold");
        }
    }
}
