using System;
using UnityEngine;

/// <summary>
/// The basket of a fishing spot. A tap moves its coins into the player's gold.
/// </summary>
public class Basket : MonoBehaviour {
    public Action collectGold;

    private FishingSpotEconomy economy;

    private void Awake() {
        economy = GetComponentInParent<FishingSpotEconomy>();
    }

    private void OnMouseDown() {
        Singleton<GoldController>.Instance.AddGold(economy.TakeCoin());
        if (collectGold != null) {
            collectGold();
        }
    }
}
