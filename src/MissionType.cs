/*
 * Mission categories; DataLoadSupport copies each mission's type into its MissionData entry.
 */
using UnityEngine;

using System;
[Serializable]
public enum MissionType
{
    Daily,
    Achievement
}
