/*
 * Grants level-up rewards. On each level-up event it reads the row for the new level and applies
 * its gems, gold, central slot and fish slot. Each applied reward is also listed, and the list is
 * handed to the reward popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardSystem : MonoBehaviour, MMEventListener<MMLevelUpEvent>
{
    public EXPAndRewards levelArchiverment;
    public RewardPopup rewardPopup;
    private SpotManager spotManager;
    private PlayerData playerData;

    private void Start()
    {
        spotManager = FindObjectOfType<SpotManager>();
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        // Replaces any asset set in the inspector with the shared data entry.
        levelArchiverment = gameObject.GetService<DataService>().GetSingleData<EXPAndRewards>("LEVEL_ARCHIVERMENT");
    }

    public void OnMMEvent(MMLevelUpEvent eventType)
    {
        // Indexed directly by the new level, so the table needs a row for each level reached.
        var rewardRequire = levelArchiverment.dataArray[eventType.level];
        List<RewardData> rewards = new List<RewardData>();

        // A null row gives no reward and no popup.
        if(rewardRequire != null)
        {
            if (rewardRequire.Diamond > 0)
            {
                playerData.Gem += rewardRequire.Diamond;
                // Listeners receive the new total, not the amount added.
                MMEventManager.TriggerEvent(new MMGemChangeEvent(playerData.Gem));
                rewards.Add(new RewardData(RewardItem.Gem, rewardRequire.Diamond));
            }
            
            // Gold is stored as text; "x" or empty means none, and other text must parse as a
            // number, since double.Parse throws otherwise.
            if(!rewardRequire.Gold.Equals("x") && !rewardRequire.Gold.Equals(string.Empty))
            {
                double gold = double.Parse(rewardRequire.Gold);
                if(gold > 0)
                {
                    GoldController.Instance.AddGold((double)gold);
                    // The popup amount is truncated to an int, so 1500.7 shows as 1500.
                    rewards.Add(new RewardData(RewardItem.Gold, (int)gold));
                }
            }

            if(rewardRequire.Centralslot > 0)
            {
                // One slot is unlocked per level-up whatever the count, while the popup shows the
                // count.
                spotManager.UnlockNormalSpot();
                rewards.Add(new RewardData(RewardItem.NormalSpot, rewardRequire.Centralslot));
            }

            if (rewardRequire.Fishslot > 0)
            {
                spotManager.UnlockFishingSpot();
                // Fish slots are listed under the GemSpot item.
                rewards.Add(new RewardData(RewardItem.GemSpot, rewardRequire.Fishslot));
            }

            // The popup opens even when the list is empty.
            rewardPopup.gameObject.SetActive(true);
            rewardPopup.SetReward(rewards, eventType.level);
        }
    }

    #region startListen

    private void OnEnable()
    {
        this.MMEventStartListening<MMLevelUpEvent>();
    }

    private void OnDisable()
    {
        this.MMEventStopListening<MMLevelUpEvent>();
    }

    #endregion
}
