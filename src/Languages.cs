/*
 * Asset holding the translation rows that LanguageManager searches.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu]
[ExcelAsset(AssetPath = "Resources/LanguageData")]
public class Languages : ScriptableObject
{
    public List<LanguageEntity> Language;
}
