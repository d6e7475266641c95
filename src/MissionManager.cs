/*
 * Advances saved mission progress from game events and lights a notification icon when some
 * mission is complete but unclaimed. Start loads the saved progress list and the definition
 * collection from the DataService, and resets daily missions when SaveData reports a new day. Each
 * handler walks the saved records, finds each record's definition by ID, and increments progress
 * for matching kinds up to the definition's target. Start must run before any event reaches the
 * handlers, since they read the lists it loads.
 */
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour, MMEventListener<MMFinishMergeCatEvent>, MMEventListener<WatchAdsEvent>, MMEventListener<MMOpenEggEvent> {

    public GameObject notifyIcon;
    List<Mission> mergeMissions;
    List<Mission> unlockCatMissions;
    List<Mission> watchAdMissions;
    MissionDataList missionData;
    MissionCollection missionCollection;
    // Start is called before the first frame update
    void Start() {
        missionData = this.gameObject.GetService<DataService>().GetSingleData<MissionDataList>("MISSION_DATA");
        missionCollection = this.gameObject.GetService<DataService>().GetSingleData<MissionCollection>("MiSSION_COLLECTION");

        mergeMissions = missionCollection.list.FindAll(mission => mission is MergeMission);

        if (SaveData.IsDifferenceDay()) {
            // Only Daily records are reset, with process set to 0 and isClaimed set to false.
            List<MissionData> dailyMission = missionData.list.FindAll(x => x.missionType == MissionType.Daily);
            dailyMission.ForEach(x => {
                ResetMission(x);
            });
        }
    }

    private void ResetMission(MissionData data) {
        data.process = 0;
        data.isClaimed = false;
    }
    public void OnMMEvent(MMFinishMergeCatEvent eventType) {
        MergeMissionCheck();
        CreatedCatMissionCheck(eventType.newCat);
        NotifyCheck();
    }

    public void OnMMEvent(WatchAdsEvent eventType) {
        WatchAdMissionCheck();
        NotifyCheck();
    }

    public void OnMMEvent(MMOpenEggEvent eventType) {
        CreatedCatMissionCheck(eventType.cat);
        NotifyCheck();
    }

    /***************************
     *          CHECKER
     * *************************/
    private void MergeMissionCheck() {
        for (int i = 0; i < missionData.list.Count; i++) {
            // The ID lookup is linear for every record. An ID with no definition yields null,
            // which the type check below rejects.
            Mission mission = missionCollection.list.Find(x => x.ID == missionData.list[i].missionID);
            // Progress stops at the target: with target 5 and process 5, another merge leaves it
            // at 5.
            if (mission is MergeMission && missionData.list[i].process < mission.target) {
                missionData.list[i].process++;
            }
        }
    }  
    
    private void WatchAdMissionCheck() {
        for (int i = 0; i < missionData.list.Count; i++) {
            Mission mission = missionCollection.list.Find(x => x.ID == missionData.list[i].missionID);
            if (mission is WatchAdMission && missionData.list[i].process < mission.target) {
                missionData.list[i].process++;
            }
        }
    }

    private void CreatedCatMissionCheck(Cat _cat) {
        for (int i = 0; i < missionData.list.Count; i++) {
            Mission mission = missionCollection.list.Find(x => x.ID == missionData.list[i].missionID);
            // The pattern match filters the kind and exposes catLevel; only cats whose level
            // equals it add progress.
            if (mission is CreatedCatMission missionCat) {
                if(_cat.GetLevel() == missionCat.catLevel && missionData.list[i].process < mission.target) {
                    missionData.list[i].process ++;
                }
            }
        }
    }

    public void NotifyCheck() {
        // The icon is hidden first and shown again if any record is unclaimed with process at or
        // above target, so it reflects the current state after each event.
        notifyIcon.SetActive(false);
        for (int i = 0; i < missionData.list.Count; i++) {
            Mission mission = missionCollection.list.Find(x => x.ID == missionData.list[i].missionID);
            if (!missionData.list[i].isClaimed && missionData.list[i].process >= mission.target) {
                notifyIcon.SetActive(true);
            }
        }
    }

    private void OnDisable() {
        this.MMEventStopListening<MMFinishMergeCatEvent>();
        this.MMEventStopListening<WatchAdsEvent>();
        this.MMEventStopListening<MMOpenEggEvent>();
    }

    void OnEnable() {
        this.MMEventStartListening<MMFinishMergeCatEvent>();
        this.MMEventStartListening<WatchAdsEvent>();
        this.MMEventStartListening<MMOpenEggEvent>();
    }
}
