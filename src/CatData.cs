using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// One cat level. goldCapacity is the gold one catch brings and fishingTime the seconds a catch
/// takes.
/// </summary>
[Serializable]
public class CatData {
    public int level;
    public string catName;
    public Sprite catIcon;
    public string gifURL;
    public SkeletonDataAsset OnSpotAnim;
    public double goldCapacity;
    public float fishingTime;

    public double GetGoldCapacity() {
        return goldCapacity;
    }
}
