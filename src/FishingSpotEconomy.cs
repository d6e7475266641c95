using System;
using UnityEngine;

/// <summary>
/// Income of one fishing spot: while a cat sits there, every fishingTime seconds of its level one
/// catch of gold goes into the basket.
/// </summary>
public class FishingSpotEconomy : MonoBehaviour {
    public Basket basket;
    public Cat cat;

    public Action<double> OnCoinChange;

    private double coin;
    private float fishingTimer;
    private PlayerData playerData;
    private BoosterCollection boosterCollection;

    private void Awake() {
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
        boosterCollection = gameObject.GetService<DataService>().GetSingleData<BoosterCollection>(DataKey.BOOSTER_COLLECTION);
        Spot spot = GetComponent<Spot>();
        spot.CatIn += CatIn;
        spot.CatOut += CatOut;
    }

    private void Update() {
        if (cat == null) return;
        fishingTimer += Time.deltaTime;
        if (fishingTimer >= cat.GetData().fishingTime) {
            fishingTimer = 0;
            coin += GetGoldPerCatch();
            if (OnCoinChange != null) {
                OnCoinChange(coin);
            }
            cat.GetComponent<SpinePlayInFrame>().PlayCatchFish();
        }
    }

    private void CatIn(Cat _cat) {
        cat = _cat;
        Singleton<GoldController>.Instance.UpdateGoldAvg();
    }

    private void CatOut(Cat _cat) {
        cat = null;
        Singleton<GoldController>.Instance.UpdateGoldAvg();
    }

    public double GetGoldPerSecond() {
        if (cat == null) return 0;
        return GetGoldPerCatch() / cat.GetData().fishingTime;
    }

    /// <summary>
    /// Empties the basket and returns what was in it.
    /// </summary>
    public double TakeCoin() {
        double taken = coin;
        coin = 0;
        if (OnCoinChange != null) {
            OnCoinChange(coin);
        }
        return taken;
    }

    private double GetGoldPerCatch() {
        return cat.GetData().GetGoldCapacity() * (1 + GetFishingBooster()) * Singleton<GoldController>.Instance.GetGoldMultiplier();
    }

    /// <summary>
    /// Value of the FishingEarning booster at the player's level; level 0 means none.
    /// </summary>
    private float GetFishingBooster() {
        if (playerData.fishingEarnLevel == 0) return 0;
        return boosterCollection.list.Find(x => x.boosterType == BoosterType.FishingEarning && x.level == playerData.fishingEarnLevel).value;
    }
}
