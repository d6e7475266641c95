/*
 * Runs one cat entry in the shop. Setup binds it to a cat level, loads how often that cat was
 * bought with gold from PlayerPrefs, and computes a price that grows geometrically with each
 * purchase, reduced by the active shop-discount booster. CheckUnlock decides which of the gold,
 * gem, ad and lock buttons show, from the highest unlocked cat and the purchase count of the level
 * below. GenerateCat, GenerateFreeCat and WatchAd place a cat from the pool on the first empty
 * spot and announce it by events; gold and gem purchases are charged only after a spot is found.
 * Awake must run before Setup, since Setup reads the cat data it loads.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Animation = UnityEngine.Animation;
using Random = UnityEngine.Random;

public class ShopItem : MonoBehaviour
{
    public int levelCat;
    private CatDataCollection catData;
    public Image itemImage;
    public Text priceText;
    public Text levelText;
    public Text nameText;
    public Text discountText;
    public Button buyButton;
    public Button gemButton;
    public Button infomation;

    public Button lockButton;
    public Button adsButton;

    public ShopUI shopUI;

    public float ratioPrice;
    public double originValue;
    /// <summary>
    /// Number of gold purchases of this cat, persisted under Shopping_ plus the cat name; it is the
    /// exponent in the price formula.
    /// </summary>
    public int shoppingTimes;
    public double shoppingPrice;

    public bool canBuyByGold;

    private TemplateList templateList;
    private PlayerData playerData;
    private BoosterCollection boosterCollection;
    private int level;
    private bool hasAd;
    private int diamondPrice;

    private void Awake()
    {
        templateList = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<TemplateList>("TEMPLATE");
        catData = ServiceExtension.GetService<DataService>(gameObject)
            .GetSingleData<CatDataCollection>("CAT_DATA_COLLECTION");
        playerData = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<PlayerData>("PLAYER_DATA");
        boosterCollection = ServiceExtension.GetService<DataService>(gameObject)
            .GetSingleData<BoosterCollection>("BOOSTER_COLLECTION");
    }

    private void OnEnable()
    {
        // Recomputes the price and discount label on each enable, so a discount level raised by a
        // booster purchase shows up.
        UpdatePrice();
        priceText.text = string.Empty + templateList.ParseToString(GetPriceWithDiscount());
        SetDiscountText();
    }

    public void Setup(int _level, float _ratioPrice, double _originValue, int _diamonPrice)
    {
        level = _level;
        levelCat = level;
        diamondPrice = _diamonPrice;
        itemImage.sprite = catData.list[level].catIcon;
        itemImage.SetNativeSize();
        ratioPrice = _ratioPrice;
        originValue = _originValue;
        // PlayerPrefs.GetInt returns 0 for a missing key, so a cat never bought starts at
        // originValue.
        shoppingTimes = PlayerPrefs.GetInt($"Shopping_{catData.list[level].catName}");
        UpdatePrice();
        priceText.text = string.Empty + templateList.ParseToString(GetPriceWithDiscount());
        levelText.text = string.Empty + levelCat;
        nameText.text = string.Empty + catData.list[level].catName;
        gemButton.GetComponentInChildren<Text>().text = string.Empty + diamondPrice;
        SetDiscountText();
        
        CheckUnlock();
    }

    private void SetDiscountText()
    {
        var discount = GetDiscount();

        if (discount > 0)
        {
            // The discount is a fraction: 0.25 shows as 25% OFF, and the cast truncates, so 0.333
            // shows as 33.
            discountText.text = "<b><size=30>" + (int)(discount * 100) + "%</size></b><size=20>\nOFF</size>";
            discountText.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            discountText.transform.parent.gameObject.SetActive(false);
        }
      
    }

    public void CheckGoldChange(double gold)
    {
        // Compares against the discounted price, so the button enables as soon as gold covers it.
        if (gold < GetPriceWithDiscount())
        {
            buyButton.interactable = false;
        }
        else
        {
            buyButton.interactable = true;
        }
    }

    public void CheckUnlock()
    {
        // An offered ad takes precedence over every other button; WatchAd clears hasAd and calls
        // back here.
        if (hasAd)
        {
            adsButton.gameObject.SetActive(true);
            return;
        }
        
        adsButton.gameObject.SetActive(false);
        
        // Cats at or above the highest unlocked level are shown as locked.
        if (levelCat >= SaveData.HighestCatUnlock())
        {
            gemButton.gameObject.SetActive(false);
            buyButton.gameObject.SetActive(false);
            lockButton.gameObject.SetActive(true);
        }
        else
        {
            if(adsButton.gameObject.activeInHierarchy == true)
            {
                gemButton.gameObject.SetActive(false);
                buyButton.gameObject.SetActive(false);
                return;
            }
            
            lockButton.gameObject.SetActive(false);
            
            if (levelCat <= SaveData.HighestCatUnlock())
            {
                if (levelCat == 1)
                {
                    buyButton.gameObject.SetActive(true);
                    gemButton.gameObject.SetActive(false);
                }
                else
                {
                    // Gold buying of a level opens only after the level below was bought 8 times
                    // with gold; until then it costs gems. Example: levelCat 4, with level 3
                    // bought 5 times, shows the gem button; at 8 it shows the gold button. BuyCat
                    // writes this count.
                    if (PlayerPrefs.GetInt($"Shopping_{catData.list[levelCat - 1].catName}") < 8)
                    {
                        gemButton.gameObject.SetActive(true);
                        buyButton.gameObject.SetActive(false);
                    }
                    else
                    {
                        buyButton.gameObject.SetActive(true);
                        gemButton.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                buyButton.gameObject.SetActive(false);
                gemButton.gameObject.SetActive(false);
            }
            
            // The gem button stays visible but disabled while gems are short.
            if(playerData.Gem < diamondPrice)
            {
                gemButton.interactable = false;
            }
            else
            {
                gemButton.interactable = true;
            }
        }
    }

    public void EnableAds()
    {
        buyButton.gameObject.SetActive(false);
        gemButton.gameObject.SetActive(false);
        adsButton.gameObject.SetActive(true);
        hasAd = true;
    }

    public void GenerateCat(bool useGem)
    {
        // Affordability is checked before anything spawns, so a failed check leaves no cat behind.
        if (!useGem && Singleton<GoldController>.Instance.GetGold() < GetPriceWithDiscount())
        {
            return;
        }
        
        if (useGem && playerData.Gem < diamondPrice)
        {
            return;
        }
        
        var emptySpots = Singleton<SpotManager>.Instance.FindEmptySpots();

        // FindEmptySpots may return null or an empty list; in either case the full-slot popup
        // shows and nothing is charged.
        if (emptySpots != null && emptySpots.Count > 0)
        {
            var cat = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();

            cat.isEgg = true;
            cat.isFishing = false;
            cat.SetLevel(levelCat);
            cat.transform.position = emptySpots[0].transform.position + new Vector3(0, 2.5f);

            // The assign and buy events are raised before the charge is made.
            MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(cat, emptySpots[0]));
            MMEventManager.TriggerEvent(new MMBuyCatEvent(cat));

            if (!useGem)
            {
                BuyCat();
            }
            else
            {
                BuyCatBuyGem();
            }
        }
        else
        {
            shopUI.fullSlotPopup.SetActive(true);
        }

        // Quick-buy and button states are refreshed even when no spot was free.
        shopUI.CheckQuickBuy();
        shopUI.CheckALlButton();
    }

    public void GenerateFreeCat()
    {
        var emptySpots = Singleton<SpotManager>.Instance.FindEmptySpots();

        if (emptySpots != null && emptySpots.Count > 0)
        {
            var cat = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();

            cat.SetLevel(levelCat);
            cat.transform.position = emptySpots[0].transform.position + new Vector3(0, 2.5f);

            MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(cat, emptySpots[0]));
            MMEventManager.TriggerEvent(new MMBuyCatEvent(cat));
        }
        else
        {
            // The popup is only activated if it is not already open.
            if (!shopUI.fullSlotPopup.activeSelf)
            {
                shopUI.fullSlotPopup.SetActive(true);
            }
        }
    }

    private void BuyCat()
    {
        Singleton<GoldController>.Instance.SpendGold(GetPriceWithDiscount());
        shoppingTimes++;

        // Only the exact eighth gold purchase sets quick buy to the next level, which matches the
        // 8-purchase threshold in CheckUnlock, where the next row reads this row's count.
        if (shoppingTimes == 8)
        {
            SaveData.SetQuickBuy(levelCat + 1);
        }

        playerData.AddShoppingTimes(level);
        // Stored under this cat's name, which is the key the next level's row reads in
        // CheckUnlock.
        PlayerPrefs.SetInt($"Shopping_{catData.list[levelCat].catName}", shoppingTimes);
        UpdatePrice();
        priceText.text = string.Empty + templateList.ParseToString(GetPriceWithDiscount());
        PlayEffectBuy();
    }

    private void BuyCatBuyGem()
    {
        // Gem purchases leave shoppingTimes and the gold price unchanged.
        playerData.Gem -= diamondPrice;
        PlayEffectBuy();
        MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
    }

    private void PlayEffectBuy()
    {
        // The effect plays only while the shop view is visible; its parent is moved to this row's
        // buy button and its Play state restarted with no transition.
        if (shopUI.ShopView.activeSelf)
        {
            shopUI.buildEffect.gameObject.transform.parent.position = buyButton.transform.position;
            shopUI.buildEffect.gameObject.SetActive(true);
            shopUI.buildEffect.CrossFade("Play", 0, 0);
        }
    }

    public void WatchAd()
    {
        // In the editor a cat is granted directly, without an ad.
        if (Application.isEditor)
        {
            var emptySpots = Singleton<SpotManager>.Instance.FindEmptySpots();

            if (emptySpots != null && emptySpots.Count > 0)
            {
                var cat = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();

                cat.isEgg = true;
                cat.isFishing = false;
                cat.SetLevel(levelCat);
                cat.transform.position = emptySpots[0].transform.position + new Vector3(0, 2.5f);

                MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(cat, emptySpots[0]));
                MMEventManager.TriggerEvent(new MMBuyCatEvent(cat));
                hasAd = false;
                CheckUnlock();
                shopUI.ShowNewcatPopup(level);
                PlayEffectBuy();
            }
            else
            {
                shopUI.fullSlotPopup.SetActive(true);
            }
        }

        var emptySpots1 = Singleton<SpotManager>.Instance.FindEmptySpots();

        // The spot list is taken before the ad is shown, and its first entry is used inside the
        // reward callback.
        if (emptySpots1 != null && emptySpots1.Count > 0)
        {
            Singleton<GoogleMobileAdsBehaviour>.Instance.ShowAdmobReward(x =>
            {
                // A cat is created only when the ad reports a reward.
                if (x)
                {
                    var cat = Singleton<PoolingSystem>.Instance.CreateNewObjectInPool(PoolID.Cat).GetComponent<Cat>();

                    cat.isEgg = true;
                    cat.isFishing = false;
                    cat.SetLevel(levelCat);
                    cat.transform.position = emptySpots1[0].transform.position + new Vector3(0, 2.5f);

                    MMEventManager.TriggerEvent(new MMAssignCatToSpotEvent(cat, emptySpots1[0]));
                    MMEventManager.TriggerEvent(new MMBuyCatEvent(cat));
                    hasAd = false;
                    CheckUnlock();
                    shopUI.ShowNewcatPopup(level);
                    PlayEffectBuy();
                    Singleton<FacebookTracking>.Instance.SendFbEvent(FacebookTracking.FREECAT_TAP);
                }
            });
        }
        else
        {
            shopUI.fullSlotPopup.SetActive(true);
        }
    }

    public void OpenCatInfomation()
    {
        Singleton<MainGameUI>.Instance.ShowInfoPopup(catData.list[level]);
    }

    private void UpdatePrice()
    {
        // Example: originValue 100, ratioPrice 1.1 and shoppingTimes 2 give 100 × 1.21 = 121.
        shoppingPrice = originValue * Mathf.Pow(ratioPrice, shoppingTimes);
    }

    public double GetPriceWithDiscount()
    {
        // With a discount of 0.2, the 121 above becomes 96.8.
        return shoppingPrice * (1 - GetDiscount());
    }

    public float GetDiscount()
    {
        var maxLeveldiscountEarn = playerData.discountShopLevel;

        if (maxLeveldiscountEarn == 0)
        {
            return 0;
        }

        // discountShopLevel, raised by BuyBooster, selects the discount booster of exactly that
        // level; its value is the fraction taken off the price.
        var findBooster = boosterCollection.list.Find(x =>
            x.boosterType == BoosterType.ShopDiscount && x.level == maxLeveldiscountEarn);

        return findBooster.value;
    }

    private void OnDisable()
    {
    }
}
