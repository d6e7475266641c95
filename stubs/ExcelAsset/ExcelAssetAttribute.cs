// Stand-in for the Unity-QuickSheet / ExcelImporter attribute that marks a ScriptableObject as
// filled from a spreadsheet at AssetPath. Editor-time only, so it carries the path and nothing else.
using System;

[AttributeUsage(AttributeTargets.Class)]
public class ExcelAssetAttribute : Attribute
{
    public string AssetPath { get; set; }
}
