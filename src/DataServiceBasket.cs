/*
 * Holder classes that pair a key with a value, or with a type and paths, for loading.
 */
using Newtonsoft.Json;
using UnityEngine;
using Sirenix.Serialization;

public class SOForLoad
{
    public object data;
    public string key;
}

public class IntForLoad
{
    public int value;
    public string key;
}

public class JsonForLoad
{
    public System.Type _type;
    public string key;
    public string defaultPath;
    public string storedPath;
}
