using UnityEngine;

/// <summary>
/// Shop price table; row 0 is cat level 1.
/// </summary>
public class CatPrice : ScriptableObject {
    public CatPriceData[] dataArray;
}
