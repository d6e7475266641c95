using UnityEngine;

/// <summary>
/// Player level table: experience required and the rewards granted on reaching each level.
/// </summary>
public class EXPAndRewards : ScriptableObject {
    public EXPAndRewardsData[] dataArray;
}
