/*
 * Turns each finished merge into experience and level-ups: the merged cat's level picks an amount,
 * which is added to the saved player data and checked against the next level's requirement.
 */
using UnityEngine;

public class LevelSystem : MonoBehaviour, MMEventListener<MMFinishMergeCatEvent> {
    private EXPAndRewards EXPAndRewards;
    private MergeEXP mergeExp;
    private PlayerData playerData;

    /// <summary>
    /// All three data objects must be loaded before a merge event arrives, because the handlers use
    /// them directly.
    /// </summary>
    void Start() {
        playerData = gameObject.GetService<DataService>().GetSingleData<PlayerData>("PLAYER_DATA");
        EXPAndRewards = gameObject.GetService<DataService>().GetSingleData<EXPAndRewards>("LEVEL_ARCHIVERMENT");
        mergeExp = gameObject.GetService<DataService>().GetSingleData<MergeEXP>("MERGE_EXP");
    }

    public void OnMMEvent(MMFinishMergeCatEvent eventType) {
        int level = eventType.newCat.GetLevel();
        // Index is level - 2, so a cat that has just become level 2 reads entry 0; MergeSystem
        // sends this event after the upgrade.
        int expEarned = mergeExp.dataArray[level - 2].Expearned;
        GainExp(expEarned);
    }

    public void GainExp(int exp) {
        playerData.currentExp += exp;
        // The requirement is read from the row for level + 1.
        double expRequire = EXPAndRewards.dataArray[playerData.level + 1].Expreq;

        if (playerData.currentExp >= expRequire) {
            // Any surplus is dropped: with 90 of 100 and a gain of 30, experience becomes 0, not
            // 20, and at most one level is gained per call.
            playerData.currentExp = 0;
            playerData.level++;
            MMEventManager.TriggerEvent(new MMLevelUpEvent(playerData.level));
        }
    }

    private void OnEnable() {
        this.MMEventStartListening<MMFinishMergeCatEvent>();
    }

    private void OnDisable() {
        this.MMEventStopListening<MMFinishMergeCatEvent>();
    }
}
