/*
 * Stores objects under string keys and returns them by key and requested type. GetObject returns
 * default when the key is absent or the stored object is not a T.
 */
using System.Collections.Generic;
using UnityEngine;

public class ObjectReferenceService : IGameService
{
    public Dictionary<string, object> loadedData = new Dictionary<string, object>();
    public void Init()
    {
    }
    public void AddReference<T>(string key, T _object)
    {
        // Dictionary.Add throws on a key already stored, so each key can be added only once.
        loadedData.Add(key, _object);
    }
    public T GetObject<T>(string key)
    {
        foreach (var VARIABLE in loadedData)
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
}
