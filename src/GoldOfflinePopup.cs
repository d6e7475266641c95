/*
 * Offers the gold earned while away and lets the player take it as is, double it by watching a
 * rewarded ad, or triple it for 3 gems. Setup must run first: it stores the amount, loads player
 * data and wires both buttons. Each choice adds gold through GoldController and hides the popup.
 */
using UnityEngine;

public class GoldOfflinePopup : MonoBehaviour
{
    public UnityEngine.UI.Text valueText;
    public UnityEngine.UI.Button x2Btn;
    public UnityEngine.UI.Button x3Btn;

    PlayerData playerData;

    double currentValue;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void Setup(double _value)
    {
        currentValue = _value;
        // The amount is shown through the template list's formatter rather than raw.
        valueText.text = gameObject.GetService<DataService>().GetSingleData<TemplateList>("TEMPLATE").ParseToString(_value);
        if(playerData == null)
        {
            playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        }
        // The triple option is only usable with at least 3 gems; otherwise it is dimmed to 0.6
        // alpha and made non-interactive.
        if(playerData.Gem >= 3)
        {
            x3Btn.GetComponent<CanvasGroup>().alpha = 1;
            x3Btn.interactable = true;
        }
        else
        {
            x3Btn.GetComponent<CanvasGroup>().alpha = 0.6f;
            x3Btn.interactable = false;
        }
        // Listeners are cleared first so repeated Setup calls do not stack handlers and grant gold
        // more than once per click.
        x2Btn.onClick.RemoveAllListeners();
        x3Btn.onClick.RemoveAllListeners();
        x2Btn.onClick.AddListener(()=> {
            WatchAdsToX2();
        });

        x3Btn.onClick.AddListener(()=>{
            SpendDiamondToX3();
        });
    }

    private void WatchAdsToX2()
    {
        // The callback's flag tells whether the ad reward was earned; only then is double gold
        // added, but the popup closes in both cases.
        Singleton<GoogleMobileAdsBehaviour>.Instance.ShowAdmobReward((x)=>{
            if(x)
            {
                Singleton<GoldController>.Instance.AddGold(currentValue*2);
                gameObject.SetActive(false);
            }
            else
            {
                gameObject.SetActive(false);
            }
        });
    }

    private void SpendDiamondToX3() {
        // Deducts 3 gems and broadcasts the new total so gem displays update.
        playerData.Gem -= 3;
        MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        Singleton<GoldController>.Instance.AddGold(currentValue*3);
        gameObject.SetActive(false);
    }

    public void AddGoldClose()
    {
        Singleton<GoldController>.Instance.AddGold(currentValue);
        gameObject.SetActive(false);
    }
}
