/*
 * Defines missions with a base class whose progress, target and reset hooks return defaults, and
 * three subclasses, one per kind. Saved progress is kept in separate records that point to a
 * definition by its ID.
 */
using System;
using System.Collections.Generic;

public class Mission 
{
    public string ID;
    public string description;
    public MissionType missionType;
    public RewardType rewardType;
    public int rewardValue;
    public int target;

    public virtual int GetProgress() {
        return 0;
    }
    public virtual int GetTarget() {
        return 0;
    }

    public virtual void ResetMission() {

    }
}

public class MissionDataList {
    public List<MissionData> list = new List<MissionData>();
}

public class MissionData {
    public MissionType missionType;
    public string missionID;
    /// <summary>
    /// A progress count that MissionManager compares against the definition's target field.
    /// </summary>
    public int process;
    public bool isClaimed;

    /// <summary>
    /// isClaimed is left false, so a new record starts unclaimed.
    /// </summary>
    public MissionData(MissionType missionType, string missionID, int process ) {
        this.missionType = missionType;
        this.missionID = missionID;
        this.process = process;
    }
}

[Serializable]
public class MergeMission : Mission {

}

[Serializable]
public class CreatedCatMission : Mission {
    public int catLevel;

    public override int GetProgress() {
        return 0;
    }
}

[Serializable]
public class WatchAdMission : Mission {

    public override int GetProgress() {
        return 0;
    }
}
