/*
 * Odin-serialized asset holding the polymorphic list of mission definitions.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;

[CreateAssetMenu]
public class MissionCollection : SerializedScriptableObject
{
    public List<Mission> list = new List<Mission>();
}
