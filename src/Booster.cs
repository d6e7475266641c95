using System;
using UnityEngine;

/// <summary>
/// A room booster. value is a fraction (0.25 = 25%) and ID matches a room object's name.
/// </summary>
[Serializable]
public class Booster {
    public string ID;
    public string boosterName;
    public string description;
    public Sprite image;
    public double cost;
    public int level;
    public float value;
    public BoosterType boosterType;
}
