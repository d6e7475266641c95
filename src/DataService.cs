/*
 * Declares the data service contract and its path helpers. GetPath places a name under the
 * DataGame folder in persistentDataPath; for example, "PData" becomes
 * persistentDataPath/DataGame/PData. DataMapping pairs a data key with a default source and a
 * stored file name.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class DataService : IGameService
{
    public abstract void LoadMultipleData<T>(DataMapping mapping);
    public abstract void LoadSingleData<T>(DataMapping mapping);

    public abstract T GetSingleData<T>(string key);
    public abstract void AddSingleData(string key, object value);
    public abstract List<T> GetDataArray<T>(string Key, List<T> def = null);
    public abstract void SaveAll();
    public abstract void Init();

}
public static class FileExtension
{
    public static string GetPath(this string path)
    {
        string result = string.Empty;
        result = Application.persistentDataPath + "/DataGame/" + path;
        return result;
    }
}

public struct DataMapping
{
    public string key;
    /// <summary>
    /// DataProviderService reads "-" here as "build from a new instance" and any other value as a
    /// Resources path.
    /// </summary>
    public string defaultPath;
    public string storedPath;

    public DataMapping(string key, string defaultPath, string storedPath)
    {
        this.key = key;
        this.defaultPath = defaultPath;
        this.storedPath = storedPath;
    }
}
