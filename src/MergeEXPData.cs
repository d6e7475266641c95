/*
 * Serializable, so each MergeEXP row is stored within that asset.
 */
using System;

[Serializable]
public class MergeEXPData {
    public int Expearned;
}
