/*
 * Lists every booster from the shared booster collection as a spawned item row and shows which
 * fishing and shop bonuses the player currently has. The collection is loaded in Start, which
 * builds one item per entry and subscribes to each item's purchase event. OnEnable reads the
 * player's saved booster levels into the two summary texts and re-sorts the rows. Sorting only
 * reorders sibling positions under the container, so rows that can be bought rise to the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoosterPopup : MonoBehaviour
{
    public BoosterCollection boosterCollection;

    public BoosterItem boosterItemPrefab;

    public RectTransform container;

    public GameObject notify;
    
    public Text fishingEarningText;

    public Text discountText;

    /// <summary>
    /// Filled once in SetupPopup, in the same order as boosterCollection.list; GetFirst and Sort
    /// both read it.
    /// </summary>
    List<BoosterItem> boosters = new List<BoosterItem>();

    /// <summary>
    /// Loaded lazily on the first OnEnable and reused afterwards.
    /// </summary>
    PlayerData playerData;
    // Start is called before the first frame update
    void Start()
    {
        boosterCollection = gameObject.GetService<DataService>().GetSingleData<BoosterCollection>("BOOSTER_COLLECTION");
        SetupPopup();
    }
    private void SetupPopup()
    {
        // Each row is parented, reset in position and scale, and only then given its data, so
        // Setup runs on an item already in the layout.
        for (int i = 0; i < boosterCollection.list.Count; i++)
        {
            var item = Instantiate(boosterItemPrefab);
            boosters.Add(item);
            item.transform.SetParent(container);
            // Any purchase on any row reveals the notify marker; nothing here hides it again.
            item.OnBuyItem += UpdateNotify;
            var rect = item.GetComponent<RectTransform>();
            rect.localPosition = Vector3.zero;
            rect.anchoredPosition = Vector3.zero;
            rect.localScale = Vector3.one;
            item.Setup(boosterCollection.list[i]);
        }
        Sort();
    }
    private void OnEnable()
    {
        // OnEnable can run before Start, so the player data is fetched here rather than relying on
        // Start.
        if(playerData == null)
        {
            playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        }
        if(playerData.fishingEarnLevel > 0)
        {
            // Picks the entry whose level equals the saved level and whose type matches, then
            // shows value as a whole percent: a value of 0.25 is shown as 25%.
            var booster = boosterCollection.list.Find(x => x.level == playerData.fishingEarnLevel && x.boosterType == BoosterType.FishingEarning);
            fishingEarningText.text = "- FISHING EARNINGS INCREASE " + ((int)(booster.value * 100)) + "%";
        }
        else
        {
            fishingEarningText.text = "- NO FISHING EARNINGS BONUS";
        }
        if(playerData.discountShopLevel > 0)
        {
            var booster = boosterCollection.list.Find(x => x.level == playerData.discountShopLevel && x.boosterType == BoosterType.ShopDiscount);
            discountText.text = "- ALL CATS " + ((int)(booster.value * 100)) + "% OFF";
        }
        else
        {
            discountText.text = "- NO DISCOUNT IN SHOP";
        }
        
        // Rows exist only after Start, so on the first enable there is nothing to sort yet.
        if(boosters != null && boosters.Count > 0)
        {
            Sort();
        }
    }
    
    private void UpdateNotify()
    {
        notify.SetActive(true);
    }

    /// <summary>
    /// Each buyable row is moved to the front in list order, so buyable rows end up at the top in
    /// reverse list order: buyable A, B, C show as C, B, A.
    /// </summary>
    private void Sort()
    {
        var canBuy = boosters.FindAll(x => x.isCanBuy());
        for (int i = 0; i < canBuy.Count; i++)
        {
            canBuy[i].transform.SetAsFirstSibling();
        }
    }

    /// <summary>
    /// Returns the first row created, not the first one on screen; it needs at least one booster.
    /// </summary>
    public BoosterItem GetFirst()
    {
        return boosters[0];
    }

}
