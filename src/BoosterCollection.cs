/*
 * Booster list asset; FishingSpotEconomy finds entries by type and level.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
public class BoosterCollection : ScriptableObject {
    public List<Booster> list;
}
