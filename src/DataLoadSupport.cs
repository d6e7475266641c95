/*
 * Prepares the data service at startup. It initializes the service and registers in-memory
 * entries: the GoldX2Data and GoldX5Data objects plus several Resources assets. It then loads the
 * player, spot and mission files and fills in mission entries when none are stored. ShopUI and
 * ServiceCenter later read these same entries by their DataKey keys.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using UnityEngine;

public class DataLoadSupport : MonoBehaviour
{
    [OdinSerialize] public List<SOForLoad> soForLoads;
    [OdinSerialize] public List<JsonForLoad> jsonForLoads;

    public ServiceCenter serviceCenter;
    void Awake()
    {
        DataService dataService = serviceCenter.GetService<DataService>();
        // Init comes first because the loads below write into the DataGame folder that Init
        // creates.
        dataService.Init();
        dataService.AddSingleData(DataKey.X2DATA, new GoldX2Data(3,150, false, 0, 30 * 60));
		dataService.AddSingleData(DataKey.X5DATA, new GoldX5Data(3,60, false, 0));
        // Resources.Load returns an untyped object, and a missing asset is stored as null;
        // GetSingleData hands an entry back only to callers asking for its real type.
        dataService.AddSingleData(DataKey.CAT_DATA_COLLECTION, Resources.Load("Cat Data Collection"));
        dataService.AddSingleData(DataKey.CAT_PRICE, Resources.Load("CatPrice"));
        dataService.AddSingleData(DataKey.MERGE_EXP, Resources.Load("MergeEXP"));
        dataService.AddSingleData(DataKey.LEVEL_ARCHIVERMENT, Resources.Load("EXPAndRewards"));
        dataService.AddSingleData(DataKey.TEMPLATE, Resources.Load("Template List"));
        dataService.AddSingleData(DataKey.MiSSION_COLLECTION, Resources.Load("Mission Collection"));
        dataService.AddSingleData(DataKey.BOOSTER_COLLECTION, Resources.Load("Booster Collection"));
        dataService.LoadSingleData<PlayerData>(new DataMapping(DataKey.PLAYER_DATA, "-", "PData"));
        dataService.LoadSingleData<SpotDataSave>(new DataMapping(DataKey.SLOT_DATA, "-", "SpotData"));
        dataService.LoadSingleData<MissionDataList>(new DataMapping(DataKey.MISSION_DATA, "-", "MissionData"));

        MissionDataList missionData = dataService.GetSingleData<MissionDataList>(DataKey.MISSION_DATA);
        // A new or empty mission file gets one MissionData per mission in the collection, with 0
        // as the last value. The list is set on the object the service holds, so the next SaveAll
        // writes it.
        if (missionData.list == null || missionData.list.Count == 0)
        {
            Debug.Log("Assign data");
            missionData.list = new List<MissionData>();
            List<Mission> missions = dataService.GetSingleData<MissionCollection>(DataKey.MiSSION_COLLECTION).list;
            missions.ForEach(mission =>
            {
                missionData.list.Add(new MissionData(mission.missionType, mission.ID , 0));
            });
        }

    }
}
