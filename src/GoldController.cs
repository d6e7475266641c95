using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Owns the player's gold, the x2 and x5 boosts, the combined fishing income and the offline
/// earnings.
/// </summary>
public class GoldController : Singleton<GoldController>, MMEventListener<BuyBoosterEvent> {
    public GoldOfflinePopup goldOfflinePopup;

    public Action OnX2Gold;
    public Action<double> OnChangeGoldAvg;

    private PlayerData playerData;
    private GoldX2Data goldX2Data;
    private GoldX5Data goldX5Data;
    private bool lostFocus;
    private float lostFocusTime;

    private void Awake() {
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
        goldX2Data = gameObject.GetService<DataService>().GetSingleData<GoldX2Data>(DataKey.X2DATA);
        goldX5Data = gameObject.GetService<DataService>().GetSingleData<GoldX5Data>(DataKey.X5DATA);
    }

    /// <summary>
    /// Restores the x2 time kept by ServiceCenter.Save. The start values go out one frame later,
    /// once MainGameUI has subscribed in its Start.
    /// </summary>
    private IEnumerator Start() {
        if (playerData.timeX2 > 0) {
            goldX2Data.SetTime(playerData.timeX2);
        }
        yield return null;
        OnBoostChange();
    }

    private void Update() {
        if (goldX2Data.isX2Active) {
            goldX2Data.currentCoolDown -= Time.deltaTime;
            if (goldX2Data.currentCoolDown <= 0) {
                goldX2Data.Reset();
                OnBoostChange();
            }
        }

        if (goldX5Data.isX5Active) {
            goldX5Data.currentCoolDown -= Time.deltaTime;
            if (goldX5Data.currentCoolDown <= 0) {
                goldX5Data.Reset();
                OnBoostChange();
            }
        }
    }

    public double GetGold() {
        return playerData.Gold;
    }

    public void AddGold(double gold) {
        playerData.Gold += gold;
        UpdateGoldInfo();
    }

    public void SpendGold(double gold) {
        playerData.Gold -= gold;
        UpdateGoldInfo();
    }

    public void UpdateGoldInfo() {
        MMEventManager.TriggerEvent(new MMGoldChangeEvent(playerData.Gold));
    }

    public void EnableX2Gold() {
        goldX2Data.AddTime();
        OnBoostChange();
    }

    public void EnableX5Gold() {
        goldX5Data.AddTime();
        OnBoostChange();
    }

    /// <summary>
    /// x5 wins over x2.
    /// </summary>
    public int GetGoldMultiplier() {
        if (goldX5Data.isX5Active) return 5;
        if (goldX2Data.isX2Active) return 2;
        return 1;
    }

    /// <summary>
    /// Sends the gold per second of all fishing spots together.
    /// </summary>
    public void UpdateGoldAvg() {
        if (OnChangeGoldAvg != null) {
            OnChangeGoldAvg(GetGoldPerSecond());
        }
    }

    private double GetGoldPerSecond() {
        double gold = 0;
        FishingSpotEconomy[] economies = FindObjectsOfType<FishingSpotEconomy>();
        for (int i = 0; i < economies.Length; i++) {
            gold += economies[i].GetGoldPerSecond();
        }
        return gold;
    }

    private void OnBoostChange() {
        if (OnX2Gold != null) {
            OnX2Gold();
        }
        UpdateGoldAvg();
    }

    public void OnMMEvent(BuyBoosterEvent eventType) {
        UpdateGoldAvg();
    }

    /// <summary>
    /// Coming back after losing focus earns the current income for the time away.
    /// </summary>
    private void OnApplicationFocus(bool hasFocus) {
        if (!hasFocus) {
            lostFocus = true;
            lostFocusTime = Time.realtimeSinceStartup;
            return;
        }
        if (!lostFocus) return;
        lostFocus = false;

        double gold = GetGoldPerSecond() * (Time.realtimeSinceStartup - lostFocusTime);
        if (gold > 0) {
            goldOfflinePopup.gameObject.SetActive(true);
            goldOfflinePopup.Setup(gold);
        }
    }

    private void OnEnable() {
        this.MMEventStartListening<BuyBoosterEvent>();
    }

    private void OnDisable() {
        this.MMEventStopListening<BuyBoosterEvent>();
    }
}
