/*
 * Drives the main screen HUD: gold, gems, income per second, speed badge, level bar, feature
 * buttons and story-line popups. Start loads data from DataService, subscribes to GoldController
 * callbacks and five MM events, and after a short delay shows or hides buttons by player level and
 * tutorial flags. Each gold change restarts a coroutine that counts the shown value up to the
 * saved total, while gem, level and unlock events refresh their own widgets. Story and room-notice
 * popups are gated by PlayerPrefs flags shared with TutorialManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MainGameUI : Singleton<MainGameUI>, MMEventListener<MMFinishMergeCatEvent>,
MMEventListener<MMGemChangeEvent>, MMEventListener<MMGoldChangeEvent>, MMEventListener<SlideCameraEvent>
, MMEventListener<MMUnlockCatEvent>
{
    public Text goldText;
    public Text gemText;
    public Text goldAvgText;
    public Text levelText;
    public Text x2Text;
    public Image levelProgress;
    public GameObject topBar;

    public InfoPopup infoPopup;

    public GameObject shopBtn;
    public GameObject homeBtn;
    public GameObject x2Btn;
    public GameObject missionBtn;

    public GameObject quickShopbtn;
    public GameObject goldIcon;

    public GameObject noVideoPopup;

    public GameObject storyLine1;
    public GameObject storyLine2;
    public GameObject storyLine3;

    public RectTransform topPanel;

    public GameObject notifyRoom;

    private TemplateList templateList;
    private GoldController goldController;
    private PlayerData playerData;
    private EXPAndRewards EXPAndRewards;
    private GoldX2Data goldX2Data;
    private GoldX5Data goldX5Data;
    /// <summary>
    /// Gold value currently shown; it trails playerData.Gold while the count-up runs.
    /// </summary>
    private double animateGold;
    private IEnumerator goldIncreaseAnimate;

    void OnEnable()
    {
        CameraSetup();
    }

    /// <summary>
    /// Anchors the top panel by screen shape. Screens no taller than 16:9 keep it on the top edge,
    /// 20 units up, and taller ones anchor it to the vertical middle.
    /// </summary>
    void CameraSetup()
    {
        // Height over width: 1080x1920 gives 1.78, equal to the target, and takes the first
        // branch; 1125x2436 gives 2.17 and takes the second.
        float ratio = 1f / Camera.main.aspect;
        float targetRatio = 16f / 9f;

        Debug.Log("device ratio : " + ratio);
        Debug.Log("targetRatio : " + targetRatio);
        if (ratio <= targetRatio)
        {
            Debug.Log("--------Ipad");
            topPanel.anchorMin = new Vector2(0, 1);
            topPanel.anchorMax = new Vector2(1, 1);
            topPanel.anchoredPosition = new Vector2(0, 20);
        }
        else
        {
            Debug.Log("-------IPhone");
            topPanel.anchorMin = new Vector2(0, 0.5f);
            topPanel.anchorMax = new Vector2(1, 0.5f);
        }
    }

    public void UpdateUI()
    {
        // Re-shows the top bar when it was hidden; each gold change calls this first.
        if (!topBar.activeSelf)
        {
            topBar.SetActive(true);
            topBar.SetActive(true);
        }

    }

    /// <summary>
    /// As a coroutine, it sets up data, listeners and the gold count-up at once and sets button
    /// visibility 0.1 s later.
    /// </summary>
    private IEnumerator Start()
    {
        templateList = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<TemplateList>("TEMPLATE");
        goldX2Data = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<GoldX2Data>("X2_DATA");
        goldX5Data = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<GoldX5Data>("X5_DATA");
        goldController = FindObjectOfType<GoldController>();
        goldController.OnChangeGoldAvg += UpdateGoldAvgText;
        goldController.OnX2Gold += UpdateX2Text;

        playerData = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<PlayerData>("PLAYER_DATA");
        this.EXPAndRewards = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<EXPAndRewards>("LEVEL_ARCHIVERMENT");

        UpdateGemText();
        EventRegister.MMEventStartListening<MMFinishMergeCatEvent>(this);
        EventRegister.MMEventStartListening<MMGemChangeEvent>(this);
        EventRegister.MMEventStartListening<MMGoldChangeEvent>(this);
        EventRegister.MMEventStartListening<SlideCameraEvent>(this);
        EventRegister.MMEventStartListening<MMUnlockCatEvent>(this);
        // With animateGold equal to Gold, the first run skips the loop and just writes the total.
        animateGold = playerData.Gold;
        UpdatePlayerLevel();
        goldIncreaseAnimate = GoldIncreaseByTime();
        StartCoroutine(goldIncreaseAnimate);

        yield return new WaitForSeconds(0.1f);

        // Before tutorial 2 is finished the quick shop button is hidden; after it, the first story
        // line is hidden.
        if (Singleton<TutorialManager>.Instance.isFinish(2))
        {
            storyLine1.SetActive(false);
        }
        else
        {
            quickShopbtn.SetActive(false);
        }

        // Feature buttons unlock by level: shop at 2, speed boost at 3, missions at 4.
        if (playerData.level < 2)
        {
            shopBtn.SetActive(false);
        }
        else
        {
            shopBtn.SetActive(true);
        }

        if (playerData.level < 3)
        {
            x2Btn.SetActive(false);
        }
        else
        {
            x2Btn.SetActive(true);
        }

        if (playerData.level < 4)
        {
            missionBtn.SetActive(false);
        }
        else
        {
            missionBtn.SetActive(true);
        }

        if (Singleton<TutorialManager>.Instance.isFinish(3))
        {
            homeBtn.SetActive(true);
        }
        else
        {
            homeBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Counts the shown gold toward playerData.Gold in ten steps of 0.1 s, about one second, while
    /// the icon and text scale to 1.3 and back.
    /// </summary>
    IEnumerator GoldIncreaseByTime()
    {
        // A drop or no change snaps the shown value to the total, so goldAdd is zero and the loop
        // is skipped.
        if (playerData.Gold <= animateGold)
        {
            animateGold = playerData.Gold;
        }
        WaitForSeconds wait = new WaitForSeconds(0.1f);
        // Example: shown 1000 and saved 1500 give steps of 50, reaching 1500 after ten ticks.
        double goldAdd = (playerData.Gold - animateGold) / 10;
        goldIcon.transform.DOScale(new Vector2(1.3f, 1.3f), 0.25f);
        goldText.transform.DOScale(new Vector2(1.3f, 1.3f), 0.25f);
        while (animateGold < playerData.Gold)
        {
            yield return wait;
            animateGold += goldAdd;
            goldText.text = "" + templateList.ParseToString(animateGold);
        }
        goldIcon.transform.DOScale(new Vector2(1f, 1f), 0.25f);
        goldText.transform.DOScale(new Vector2(1f, 1f), 0.25f);
        // Writes the exact total at the end, covering any overshoot from the last step.
        goldText.text = "" + templateList.ParseToString(playerData.Gold);
    }

    public void UpdateGemText()
    {
        gemText.text = "" + playerData.Gem;
    }

    public void UpdateX2Text()
    {
        // The badge is hidden unless a boost is active; X5 is checked first and wins when both are
        // active.
        x2Text.transform.parent.gameObject.SetActive(false);

        if (goldX5Data.isX5Active)
        {
            x2Text.transform.parent.gameObject.SetActive(true);
            x2Text.text = "SPEED X" + 5;
        }
        else if (goldX2Data.isX2Active)
        {
            x2Text.transform.parent.gameObject.SetActive(true);
            x2Text.text = "SPEED X" + 2;
        }

    }

    public void UpdateGoldAvgText(double goldAvg)
    {
        goldAvgText.text = templateList.ParseToString(goldAvg) + "<color=orange><size=28>/Sec</size></color>";
    }

    public void ClearData()
    {
        // Deletes every PlayerPrefs key, including the tutorial and story flags this game reads.
        PlayerPrefs.DeleteAll();
    }

    public void ShowInfoPopup(CatData catData)
    {
        infoPopup.Setup(catData);
        infoPopup.gameObject.SetActive(true);
    }

    private void UpdatePlayerLevel()
    {
        levelText.text = "" + playerData.level;
        // The fill uses the Expreq of the table entry at level + 1.
        levelProgress.fillAmount = playerData.currentExp / this.EXPAndRewards.dataArray[playerData.level + 1].Expreq;
    }

    #region Event Handle 
    public void OnMMEvent(MMFinishMergeCatEvent eventType)
    {
        UpdatePlayerLevel();
    }

    public void OnMMEvent(MMGemChangeEvent eventType)
    {
        gemText.text = "" + playerData.Gem;
    }

    public void OnMMEvent(MMGoldChangeEvent eventType)
    {
        UpdateUI();
        // Restarts the count-up by name, so each gold change animates from the currently shown
        // value to the new total.
        StopCoroutine("GoldIncreaseByTime");
        StartCoroutine("GoldIncreaseByTime");
    }

    public void OnMMEvent(SlideCameraEvent eventType)
    {
        Debug.Log("slide camera");
        if (Singleton<TutorialManager>.Instance.isFinish(3) && !Singleton<TutorialManager>.Instance.isFinish(4))
        {
            storyLine2.SetActive(true);
            PlayerPrefs.SetInt("Tutorial_" + 4, 1);
            Destroy(Singleton<TutorialManager>.Instance);
        }
        Debug.Log("HighestCatUnlock : " + SaveData.HighestCatUnlock());
        Debug.Log("story 3" + PlayerPrefs.GetInt("Story3"));
        // Story line 3 plays once, on a camera slide after cat 14 is the highest unlocked, tracked
        // by the "Story3" key; after it, slides are no longer listened to.
        if(SaveData.HighestCatUnlock() == 14 && PlayerPrefs.GetInt("Story3") == 0)
        {
            storyLine3.SetActive(true);
            PlayerPrefs.SetInt("Story3", 1);
            EventRegister.MMEventStopListening<SlideCameraEvent>(this);
        }

    }

    public void OnMMEvent(MMUnlockCatEvent eventType)
    {
        if(eventType.newLevel == 14 && PlayerPrefs.GetInt("Story3") == 0)
        {
            notifyRoom.SetActive(true);
        }
    }

    public void CheckRoomBtn()
    {
    }

    #endregion 

    /// <summary>
    /// Adds 1000 gems and raises MMGemChangeEvent, which refreshes gemText through the handler
    /// above.
    /// </summary>
    public void AddGem()
    {
        playerData.Gem += 1000;
        MMEventManager.TriggerEvent(new MMGemChangeEvent());
    }

    public void PlayCatHandSound()
    {
        SoundManager.PlaySFX("Cat_Hand");
    }

    /// <summary>
    /// Unregisters all five listeners that Start registered.
    /// </summary>
    private void OnDisable()
    {
        EventRegister.MMEventStopListening<MMFinishMergeCatEvent>(this);
        EventRegister.MMEventStopListening<SlideCameraEvent>(this);
        EventRegister.MMEventStopListening<MMGemChangeEvent>(this);
        EventRegister.MMEventStopListening<MMGoldChangeEvent>(this);
        EventRegister.MMEventStopListening<MMUnlockCatEvent>(this);
    }
}
