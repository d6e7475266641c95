/*
 * Guides the player through buying a booster in the shop as tutorial 3. Start sets this up only
 * when tutorial 3 is unfinished and the highest unlocked cat is at least 6. It then locks the
 * shop, close and diamond buttons and scrolling, and shows the first hand pointer. Step2 moves the
 * pointer to the second hand, and a BuyBoosterEvent shows the third, unlocks the controls and
 * finishes tutorial 3.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class TutorialShop : MonoBehaviour, MMEventListener<BuyBoosterEvent>
{
    private PlayerData playerData;

    public Button shopButton;
    public Button closeButton;
    public Button diamondBtn;
    public ScrollRect scrollRect;
    public GameObject hand1;
    public GameObject hand2;
    public GameObject hand3;

    void Start()
    {
        if (Singleton<TutorialManager>.Instance.isFinish(3) || SaveData.HighestCatUnlock() < 6)
        {
            return;
        }
        playerData = ServiceExtension.GetService<DataService>(this.gameObject).GetSingleData<PlayerData>("PLAYER_DATA");

        shopButton.interactable = false;
        closeButton.interactable = false;
        diamondBtn.interactable = false;
        scrollRect.enabled = false;
        hand1.SetActive(true);

        EventRegister.MMEventStartListening<BuyBoosterEvent>(this);
    }

    public void Step2()
    {
        if (Singleton<TutorialManager>.Instance.isFinish(3))
        {
            return;
        }
        Debug.Log("this");
        hand1.gameObject.SetActive(false);
        hand2.gameObject.SetActive(true);
    }

    public void OnMMEvent(BuyBoosterEvent eventType)
    {
        Debug.Log("Buy booster");
        hand1.gameObject.SetActive(false);
        hand2.gameObject.SetActive(false);
        hand3.gameObject.SetActive(true);
        shopButton.interactable = true;
        closeButton.interactable = true;
        diamondBtn.interactable = true;
        scrollRect.enabled = true;
        Tutorial tutorial = Singleton<TutorialManager>.Instance.tutorials.Find(x => x.ID == 3);
        // Finishing directly saves the Tutorial_3 flag and hides the tutorial's current step.
        tutorial.FinishTutorial();
        Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.TU2_DONE);
        EventRegister.MMEventStopListening<BuyBoosterEvent>(this);
    }

    /// <summary>
    /// Runs on every disable, even when Start returned early. The first time, tracked by the
    /// UnlockRoom key, it also unlocks the room through FeatureHighlight.
    /// </summary>
    private void OnDisable()
    {
        hand3.gameObject.SetActive(false);
        EventRegister.MMEventStopListening<BuyBoosterEvent>(this);
        if ( PlayerPrefs.GetInt("UnlockRoom", 0) == 0)
        {
            FindObjectOfType<FeatureHighlight>().UnlockRoom();
            PlayerPrefs.SetInt("UnlockRoom", 1);
        }

    }

}
