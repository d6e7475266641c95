/*
 * Drives one row of a booster shop: Setup fills the name, description, icon and price from a
 * Booster and wires the buy button, and CheckState chooses between the owned, buyable and locked
 * displays from the shared PlayerData. Buying raises the player's fishing-earning or shop-discount
 * level by one, records the booster ID as unlocked, spends its cost and notifies listeners through
 * OnBuyItem and a BuyBoosterEvent. Boosters of one type open in sequence, since a booster is
 * offered only when its level is at most one above the player's current level of that type.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class BoosterItem : MonoBehaviour
{
    public Text boosterName;
    public Text boosterDescription;
    public Button buyButton;
    public Image boosterIcon;
    public GameObject ownedIcon;
    public GameObject lockedIcon;
    public Text priceText;
    [HideInInspector] public Booster booster;
    private PlayerData playerData;
    private TemplateList templateList;

    public Action OnBuyItem;

    private void OnEnable()
    {
        // playerData is assigned only here, and CheckState and BuyBooster read it, so the row
        // needs to have been enabled before those run.
        if (playerData == null)
        {
            playerData = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<PlayerData>("PLAYER_DATA");
        }

        CheckState();
    }

    public void Setup(Booster _booster)
    {
        templateList = ServiceExtension.GetService<DataService>(gameObject).GetSingleData<TemplateList>("TEMPLATE");
        booster = _booster;
        boosterName.text = booster.boosterName;
        boosterDescription.text = booster.description;
        boosterIcon.sprite = _booster.image;

        if (booster.cost != 0)
        {
            priceText.text = templateList.ParseToString(booster.cost);
        }
        else
        {
            priceText.text = "FREE";
        }

        boosterIcon.SetNativeSize();
        buyButton.onClick.AddListener(BuyBooster);
        CheckState();
    }

    public void CheckState()
    {
        if (booster == null)
            return;

        var checkHas = playerData.boostersUnlocked.Contains(booster.ID);

        if (!checkHas)
        {
            ownedIcon.SetActive(false);

            // && binds tighter than ||, so this reads as (fishing type and level gate) or
            // (discount type and level gate). Example: fishingEarnLevel 1 makes a level-2 fishing
            // booster buyable and leaves a level-3 one locked.
            if (booster.boosterType == BoosterType.FishingEarning 
                && (playerData.fishingEarnLevel + 1) >= booster.level 
                || booster.boosterType == BoosterType.ShopDiscount 
                && (playerData.discountShopLevel +1) >= booster.level)
            {
                buyButton.gameObject.SetActive(true);
                lockedIcon.SetActive(false);
                // When gold is short the button stays visible but disabled; a zero cost is always
                // allowed.
                if (booster.cost <= playerData.Gold || booster.cost == 0)
                {
                    buyButton.interactable = true;
                }
                else
                {
                    buyButton.interactable = false;
                }
            }
            else
            {
                buyButton.gameObject.SetActive(false);
                lockedIcon.SetActive(true);
            }
        }
        else
        {
            ownedIcon.SetActive(true);
            buyButton.gameObject.SetActive(false);
            lockedIcon.SetActive(false);
        }
    }

    public void BuyBooster()
    {
        if (booster.boosterType == BoosterType.FishingEarning)
        {
            playerData.fishingEarnLevel += 1;
        }
        else
        {
            playerData.discountShopLevel += 1;
        }

        MMEventManager.TriggerEvent(new BuyBoosterEvent());
        playerData.boostersUnlocked.Add(booster.ID);
        // Each purchase appends a dash and the booster ID to the stored NewBooster string, so it
        // accumulates a dash-separated list of bought IDs.
        PlayerPrefs.SetString("NewBooster", PlayerPrefs.GetString("NewBooster") + "-" + booster.ID);
        Singleton<GoldController>.Instance.SpendGold(booster.cost);
        ownedIcon.SetActive(true);
        buyButton.gameObject.SetActive(false);
        buyButton.transform.localScale = Vector3.one;
        OnBuyItem?.Invoke();
        Singleton<GoldController>.Instance.UpdateGoldInfo();
    }

    /// <summary>
    /// Uses the same ownership and level gate as CheckState, but gold is not considered.
    /// </summary>
    public bool isCanBuy()
    {
        var checkHas = playerData.boostersUnlocked.Contains(booster.ID);

        if (!checkHas)
        {
            if (booster.boosterType == BoosterType.FishingEarning
                && (playerData.fishingEarnLevel + 1) >= booster.level
                || booster.boosterType == BoosterType.ShopDiscount
                && (playerData.discountShopLevel + 1) >= booster.level)
            {
                return true;
            }
        }

        return false;
    }
}
