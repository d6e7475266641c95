using UnityEngine;

/// <summary>
/// Experience per merge; row 0 is a merged cat of level 2.
/// </summary>
public class MergeEXP : ScriptableObject {
    public MergeEXPData[] dataArray;
}
