/*
 * Credits gems for a purchased product ID. Each of the four known IDs adds its fixed amount to the
 * player data and then announces the new total through a gem-change event. Any other ID changes
 * nothing and sends no event.
 */
using System;
using UnityEngine;

public class IAPSupport : MonoBehaviour
{
    PlayerData playerData;
    public void BuyPackage(string ID) {
        // The player data is fetched from the DataService once and cached for later purchases.
        if (playerData == null) {
            playerData  = this.gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        }

        if (ID.Equals("diamond.30")) {
            playerData.Gem += 30;
            MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        }
        else if (ID.Equals("diamond.180")) {
            playerData.Gem += 180;
            MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        }
        else if (ID.Equals("diamond.420")) {
            playerData.Gem += 420;
            MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        }
        else if (ID.Equals("diamond.960")) {
            playerData.Gem += 960;
            MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
        }
    }
}
