/*
 * Runs the shop screen. It builds one ShopItem per cat level from the price table, tints each item
 * by unlock state, and drives a quick-buy button aimed at the cheapest discounted item. OnEnable
 * fetches player data and subscribes to unlock, gold-change and merge events; these refresh the
 * items, the quick-buy button and a chance-based free offer, and OnDisable unsubscribes. Start
 * reads the price, cat and template data that SetupShopView and CheckQuickBuy need.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShopUI : MonoBehaviour, MMEventListener<MMUnlockCatEvent>, MMEventListener<MMGoldChangeEvent>, MMEventListener<MMFinishMergeCatEvent>
{
    public GameObject ShopView;
    public Transform shopContainer;
    public ShopItem shopItem;
    public GameObject fullSlotPopup;
    public Button quickBuyButton;
    public Button otherButton;
    public GameObject shopTutorial;
    public GameObject freeText;
    public NewCatPopup newCatPopup;
    private CatPrice catPrice;
    private CatDataCollection catDataCollection;
    private PlayerData playerData;
    public Image quickBuyIcon;
    public Text quickBuyPrice;
    public TemplateList templateList;
    public Animator buildEffect;
    private bool isNewFree;
    /// <summary>
    /// Filled in level order, so index i holds the item for level i+1.
    /// </summary>
    private List<ShopItem> itemsList = new List<ShopItem>();
    /// <summary>
    /// Reused across raycasts so that each call avoids allocating a new list.
    /// </summary>
    private List<RaycastResult> results = new List<RaycastResult>();

    void Start()
    {
        catPrice = gameObject.GetService<DataService>().GetSingleData<CatPrice>(DataKey.CAT_PRICE);
        catDataCollection = gameObject.GetService<DataService>().GetSingleData<CatDataCollection>(DataKey.CAT_DATA_COLLECTION);
        templateList = gameObject.GetService<DataService>().GetSingleData<TemplateList>(DataKey.TEMPLATE);
        SetupShopView();
        UpdateViewState();
        CheckQuickBuy();
        if (Singleton<TutorialManager>.Instance.isFinish(3))
        {
            otherButton.interactable = true;
            otherButton.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void SetupShopView()
    {
        // Starts at level 1 and stops before Count. A collection of 10 cats yields items for
        // levels 1 to 9, using price rows 0 to 8.
        for (int level = 1; level < catDataCollection.list.Count; level++)
        {
            ShopItem item = Instantiate(shopItem);
            var priceRow = catPrice.dataArray[level - 1];
            item.Setup(level, priceRow.Rate, priceRow.Price, priceRow.Diamondprice);
            item.transform.SetParent(shopContainer);
            item.shopUI = this;
            RectTransform rectTransform = item.GetComponent<RectTransform>();
            // SetParent keeps the world transform by default, so position and scale are reset here
            // to fit the container.
            rectTransform.localPosition = Vector3.zero;
            rectTransform.anchoredPosition = Vector2.zero;
            rectTransform.localScale = Vector3.one;
            itemsList.Add(item);
        }
    }

    public void UpdateViewState()
    {
        int highestLevel = SaveData.HighestCatUnlock();
        foreach (ShopItem item in itemsList)
        {
            // Levels up to the highest unlocked show white and higher levels show black; for
            // example, with highest level 4, the level 5 item is black.
            item.itemImage.color = item.levelCat <= highestLevel ? Color.white : Color.black;
        }
    }

    public void QuickBuy()
    {
        int quickBuyLevel = FindQuickBuyCat();
        foreach (ShopItem item in itemsList)
        {
            if (item.levelCat != quickBuyLevel)
                continue;

            if (SaveData.isTutorialBuy())
            {
                item.GenerateFreeCat();
                SaveData.AddFirstBuy();
            }
            else
            {
                item.GenerateCat(false);
            }
        }
        // Refreshes the button so its label and price match the state after the purchase.
        CheckQuickBuy();
    }

    public void CheckQuickBuy()
    {
        // During the tutorial purchase, the button reads Free and stays usable regardless of gold.
        if (SaveData.isTutorialBuy())
        {
            quickBuyButton.GetComponentInChildren<Text>().text = "Free";
            quickBuyButton.interactable = true;
            return;
        }

        int quickBuyLevel = FindQuickBuyCat();
        CatData catData = catDataCollection.list.Find(x => x.level == quickBuyLevel);
        ShopItem item = itemsList.Find(x => x.levelCat == quickBuyLevel);

        // The button is usable only when gold covers the discounted price; for example, a price of
        // 120 with 100 gold disables it. This needs playerData, which OnEnable sets because Unity
        // runs OnEnable before Start.
        quickBuyButton.interactable = item.GetPriceWithDiscount() <= playerData.Gold;
        quickBuyPrice.text = string.Empty + templateList.ParseToString(item.GetPriceWithDiscount());
        quickBuyIcon.sprite = catData.catIcon;
        quickBuyIcon.SetNativeSize();
    }

    public void OpenShopView()
    {
        // Clearing the flag lets a later merge offer a new free item.
        isNewFree = false;
        Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.SHOP_TAP);
    }

    public void CheckALlButton()
    {
        itemsList.ForEach(x => x.CheckUnlock());
    }

    public void OnMMEvent(MMUnlockCatEvent eventType)
    {
        UpdateViewState();
        CheckUnlockOtherShop(eventType.newLevel);
    }

    public void OnMMEvent(MMGoldChangeEvent eventType)
    {
        foreach (ShopItem item in itemsList)
        {
            item.CheckUnlock();
            item.CheckGoldChange(eventType.newGold);
        }
        CheckQuickBuy();
    }

    /// <summary>
    /// Offers at most one free cat at a time, and only when an ad is available.
    /// </summary>
    public void OnMMEvent(MMFinishMergeCatEvent eventType)
    {
        Debug.Log("is new free : " + isNewFree);
        if (isNewFree)
            return;
        if (!Singleton<GoogleMobileAdsBehaviour>.Instance.IsHasAd())
            return;

        foreach (ShopItem item in itemsList)
        {
            item.CheckUnlock();
        }

        int chance = Random.Range(0, 100);
        // Random.Range with ints excludes 100, so values 0 to 10 pass: 11 of 100 values, about 11
        // percent.
        if (chance <= 10)
        {
            freeText.SetActive(true);
            // Skips index 0 and picks the first item whose cat PlayerPrefs records as bought fewer
            // than 8 times.
            for (int i = 1; i < itemsList.Count; i++)
            {
                int boughtCount = PlayerPrefs.GetInt("Shopping_" + catDataCollection.list[i].catName);
                if (boughtCount < 8)
                {
                    itemsList[i].EnableAds();
                    isNewFree = true;
                    break;
                }
            }
        }
    }

    int FindQuickBuyCat()
    {
        // OrderBy is stable, so on equal prices the lowest level wins; First throws when there are
        // no items.
        ShopItem cheapest = itemsList.OrderBy(x => x.GetPriceWithDiscount()).First();
        return cheapest.levelCat;
    }

    public void ShowNewcatPopup(int level)
    {
        Debug.Log("Show New Popup");
        newCatPopup.Setup(level);
        newCatPopup.gameObject.SetActive(true);
        ShopView.SetActive(false);
    }

    void OnEnable()
    {
        if (playerData == null)
        {
            playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
        }
        EventRegister.MMEventStartListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStartListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStartListening<MMGoldChangeEvent>(this);
        EventRegister.MMEventStartListening<MMFinishMergeCatEvent>(this);
        CheckUnlockOtherShop(SaveData.HighestCatUnlock());
    }

    void OnDisable()
    {
        EventRegister.MMEventStopListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStopListening<MMUnlockCatEvent>(this);
        EventRegister.MMEventStopListening<MMGoldChangeEvent>(this);
        EventRegister.MMEventStopListening<MMFinishMergeCatEvent>(this);
    }

    void CheckUnlockOtherShop(int catLevel)
    {
        Debug.Log("cat level : " + catLevel);
        // From cat level 6, the other shop unlocks and its tutorial shows until tutorial step 3 is
        // finished. Below level 6, the button is left unchanged and the tutorial is hidden.
        if (catLevel >= 6)
        {
            otherButton.interactable = true;
            otherButton.transform.GetChild(0).gameObject.SetActive(false);
        }

        bool showTutorial = catLevel >= 6 && !Singleton<TutorialManager>.Instance.isFinish(3);
        shopTutorial.SetActive(showTutorial);
    }

    /// <summary>
    /// True when any UI raycaster hits something under the mouse position.
    /// </summary>
    bool IsPointerOverObject()
    {
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        results.Clear();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
