/*
 * Stores game data in two key maps and persists part of it as JSON under the DataGame folder; Init
 * must run first to create that folder. The load methods fill persistenceData from files, seeding
 * any missing file from a new instance or from Resources text. AddSingleData puts unsaved objects
 * in temporaryData. Getters search persistenceData before temporaryData, and SaveAll writes back
 * only the keys loaded through LoadSingleData.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class DataProviderService : DataService
{
    /// <summary>
    /// Objects read from JSON; SaveAll serializes the live objects, so edits made to them reach
    /// disk on the next save.
    /// </summary>
    public Dictionary<string, object> persistenceData = new Dictionary<string, object>();
    /// <summary>
    /// In-memory entries, such as those DataLoadSupport adds; SaveAll never writes them.
    /// </summary>
    public Dictionary<string, object> temporaryData = new Dictionary<string, object>();

    /// <summary>
    /// One entry per LoadSingleData call, in call order; LoadMultipleData adds none.
    /// </summary>
    [SerializeField]
    private List<DataMapping> mappingList = new List<DataMapping>();

    public override void Init()
    {
        var settings = new JsonSerializerSettings();
        settings.PreserveReferencesHandling = PreserveReferencesHandling.Objects;

        if (mappingList == null)
        {
            mappingList = new List<DataMapping>();
        }

        CreateStoredFolder();
    }

    void CreateStoredFolder()
    {
        string path = string.Empty;
        path = Application.persistentDataPath + "/DataGame";
        if (!File.Exists(path))
        {
            // CreateDirectory also builds missing parent folders and raises no error when the
            // folder already exists.
            Directory.CreateDirectory(path);
        }
    }
    public override void AddSingleData(string key, object value)
    {
        // Dictionary.Add throws ArgumentException when the key is already in temporaryData.
        temporaryData.Add(key, value);
    }
    /// <summary>
    /// Replaces values only under existing keys: a key in both maps is replaced in both, and a key
    /// in neither is ignored.
    /// </summary>
    public void SetSingleData(string key, object value)
    {
        if (persistenceData.ContainsKey(key))
        {
            persistenceData[key] = value; 
        }
        if (temporaryData.ContainsKey(key))
        {
            temporaryData[key] = value;
        }
    }

    /// <summary>
    /// Returns the first entry whose key matches and whose value is a T. Asking with the wrong type
    /// acts like a missing key, and either case returns default, which is null for classes.
    /// </summary>
    public override T GetSingleData<T>(string key)
    {
        foreach (var VARIABLE in persistenceData)
        {
            if (string.Equals(key, VARIABLE.Key))
            {
                if (VARIABLE.Value is T)
                {
                    return (T)VARIABLE.Value;
                }
            }
        }
        foreach (var VARIABLE in temporaryData)
        {
            if (string.Equals(key, VARIABLE.Key))
            {
                if (VARIABLE.Value is T)
                {
                    return (T)VARIABLE.Value;
                }
            }
        }
        return default(T);
    }

    public override void LoadSingleData<T>(DataMapping mapping)
    {
        string myJsonString = string.Empty;
        // For storedPath "PData" this resolves to persistentDataPath/DataGame/PData.json.
        var path = mapping.storedPath.GetPath() + ".json";

        Debug.Log(path);
        //json exist
        if (!File.Exists(path))
        {
            Debug.Log("file not exist");
            // A default path of "-" seeds the file with the JSON of new T(), which needs a
            // parameterless constructor; any other value names a Resources TextAsset.
            if (mapping.defaultPath.Equals("-"))
            {
                myJsonString = JsonConvert.SerializeObject(Activator.CreateInstance<T>()); //string của data 
            }
            else
            {
                myJsonString = Resources.Load<TextAsset>(mapping.defaultPath).text; //resources
            }
            using (StreamWriter outputFile = new StreamWriter(path))
            {
                outputFile.Write(myJsonString);
            }
        }
        else
        {
            Debug.Log("file exist");
            //read file and set data
            using (StreamReader outputFile = new StreamReader(path))
            {
                myJsonString = outputFile.ReadToEnd();
            }
        }
        var addData = JsonConvert.DeserializeObject<T>(myJsonString);
        // Loading the same key twice throws here, after the file has already been written.
        persistenceData.Add(mapping.key, addData);
        mappingList.Add(mapping);
    }

    /// <summary>
    /// Looks only in persistenceData and returns null when no List&lt;T&gt; is stored under the
    /// key.
    /// </summary>
    public override List<T> GetDataArray<T>(string key, List<T> def = null)
    {
        foreach (var VARIABLE in persistenceData)
        {
            if (string.Equals(key, VARIABLE.Key))
            {
                if (VARIABLE.Value is List<T>)
                {
                    return (List<T>)VARIABLE.Value;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Treats storedPath as a folder. If the folder is absent, each TextAsset under the Resources
    /// defaultPath is copied to its own .json file and parsed; otherwise every .json file already
    /// there is parsed. The list is stored without a mapping, so SaveAll never writes it.
    /// </summary>
    public override void LoadMultipleData<T>(DataMapping mapping)
    {
        string path = mapping.storedPath.GetPath();

        List<T> result = new List<T>();
        if (!Directory.Exists(path))
        {
            TextAsset[] textAssets = Resources.LoadAll<TextAsset>(mapping.defaultPath);

            Directory.CreateDirectory(path);
            //Create file
            for (int i = 0; i < textAssets.Length; i++)
            {
                using (StreamWriter outputFile = new StreamWriter(path + "/" + textAssets[i].name + ".json"))
                {
                    outputFile.Write(textAssets[i].text);
                }
                var addData = JsonConvert.DeserializeObject<T>(textAssets[i].text);
                result.Add(addData);
            }
        }
        else
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            //File exist
            FileInfo[] files = dir.GetFiles("*.json");
            for (int i = 0; i < files.Length; i++)
            {
                using (StreamReader outputFile = new StreamReader(files[i].FullName))
                {
                    var myJsonString = outputFile.ReadToEnd();
                    var addData = JsonConvert.DeserializeObject<T>(myJsonString);
                    result.Add(addData);
                }
            }
        }

        persistenceData.Add(mapping.key, result);
    }

    /// <summary>
    /// Overwrites each recorded file with the current object under its key, in load order.
    /// </summary>
    public override void SaveAll()
    {
        for (int i = 0; i < mappingList.Count; i++)
        {
            var obj = persistenceData[mappingList[i].key];
            string myJsonString = JsonConvert.SerializeObject(obj);
            var path = mappingList[i].storedPath.GetPath() + ".json";

            using (StreamWriter outputFile = new StreamWriter(path))
            {
                outputFile.Write(myJsonString);
            }
            if (!File.Exists(path))
            {
                myJsonString = JsonConvert.SerializeObject(obj);
                using (StreamWriter outputFile = new StreamWriter(path))
                {
                    outputFile.Write(myJsonString);
                }
            }
        }
    }
}
