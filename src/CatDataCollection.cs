using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All cat levels, indexed by level.
/// </summary>
[CreateAssetMenu]
public class CatDataCollection : ScriptableObject {
    public List<CatData> list;
}
