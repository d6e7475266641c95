/*
 * Runs a popup that grants the five-times gold boost for a rewarded ad; the ad button is usable
 * only while an ad is available. On reward it enables the boost, raises WatchAdsEvent, resets the
 * character movement, swaps the icon sprite, shows the success popup and closes itself; a declined
 * ad also resets the movement and closes the popup.
 */
using System.Security;
using UnityEngine;
using UnityEngine.UI;

public class X5GoldPopup : MonoBehaviour
{
    public CharacterMovement characterMovement;

    public GameObject successPopup;
    public Button x5Button;
    public Image x5Image;
    public Sprite x5Sprite;

    private void OnEnable()
    {
        if (!Singleton<GoogleMobileAdsBehaviour>.Instance.IsHasAd())
        {
            x5Button.interactable = false;
        }
        else
        {
            x5Button.interactable = true;
        }
    }

    public void X5GoldWatchAds()
    {
        Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.GOLD5_TAP);
        // In the editor the boost is granted at once, without an ad.
        if (Application.isEditor)
        {
            Singleton<GoldController>.Instance.EnableX5Gold();
            MMEventManager.TriggerEvent(new WatchAdsEvent());
            characterMovement.Reset();
            x5Image.sprite = x5Sprite;
            successPopup.SetActive(true);
            this.gameObject.SetActive(false);
            return;
        }

        Singleton<GoogleMobileAdsBehaviour>.Instance.ShowAdmobReward(x =>
        {
            if (x)
            {
                //Rewarded
                Singleton<GoldController>.Instance.EnableX5Gold();
                MMEventManager.TriggerEvent(new WatchAdsEvent());
                characterMovement.Reset();
                x5Image.sprite = x5Sprite;
                successPopup.SetActive(true);
                this.gameObject.SetActive(false);
                Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.AD5_DONE);
                SoundManager.PlaySFX("Bonus_Gold");
            }
            else
            {
                // The movement is reset and the popup closed whether or not the reward was earned.
                characterMovement.Reset();
                this.gameObject.SetActive(false);
            }
        });
    }
}
