using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game world for a test: a fresh GAME_DATA folder, the start's scenes, and the player's
/// commands as the start runs them (half a second of game time after a tap, drag or away).
/// </summary>
public sealed class World : IDisposable
{
    public readonly string data = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public World()
    {
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Host.Reset();
        // The free cat offer after a merge draws from Random: the same draws in every test.
        UnityEngine.Random.InitState(1);
    }

    /// <summary>What finished tutorials 1 and 2 leave behind (their merge unlocked cat level 2), so the game starts past them; more tutorial IDs as done too.</summary>
    public World PastTutorials(params int[] more)
    {
        PlayerPrefs.SetInt("Tutorial_1", 1);
        PlayerPrefs.SetInt("Tutorial_2", 1);
        PlayerPrefs.SetInt("FirstBuy", 2);
        PlayerPrefs.SetInt("HighestLevelCat", 2);
        foreach (int id in more) PlayerPrefs.SetInt("Tutorial_" + id, 1);
        return this;
    }

    /// <summary>A DataGame file as the game saves it, e.g. ("PData", "{\"Gold\":500,\"level\":3}").</summary>
    public World Saved(string file, string json)
    {
        Directory.CreateDirectory(Path.Combine(data, "DataGame"));
        System.IO.File.WriteAllText(Path.Combine(data, "DataGame", file + ".json"), json);
        return this;
    }

    public World Start()
    {
        Scenes.Register();
        Host.LoadScene("Loading");
        Host.Wait(2.5f);
        return this;
    }

    public void Tap(string name)
    {
        Assert.Null(Host.Tap(name));
        Host.Wait(0.5f);
    }

    public void Drag(string name, string target)
    {
        Assert.Null(Host.Drag(name, target));
        Host.Wait(0.5f);
    }

    public void Away(float seconds)
    {
        Host.Away(seconds);
        Host.Wait(0.5f);
    }

    /// <summary>A PlayerPrefs key as the game leaves it (int or string).</summary>
    public World Pref(string key, object value)
    {
        if (value is int i) PlayerPrefs.SetInt(key, i);
        else PlayerPrefs.SetString(key, value.ToString());
        return this;
    }

    /// <summary>Cats saved on spots: pairs of spot ID and level, a negative level is an egg of that level.</summary>
    public World Cats(params int[] spotAndLevel)
    {
        string[] cats = new string[spotAndLevel.Length / 2];
        for (int i = 0; i < cats.Length; i++)
        {
            int level = spotAndLevel[2 * i + 1];
            cats[i] = "{\"id\":" + spotAndLevel[2 * i] + ",\"isEgg\":" + (level < 0 ? "true" : "false") + ",\"catLevel\":" + Math.Abs(level) + "}";
        }
        return Saved("SpotData", "{\"list\":[" + string.Join(",", cats) + "]}");
    }

    /// <summary>The player quits and starts the game again on the same saved data.</summary>
    public void Restart()
    {
        Host.Quit();
        Host.Reset();
        Start();
    }

    public void Wait(float seconds) { Host.Wait(seconds); }

    /// <summary>A saved DataGame file, or "prefs" for the PlayerPrefs file.</summary>
    public JObject File(string name)
    {
        string path = name == "prefs" ? Path.Combine(data, "prefs.json") : Path.Combine(data, "DataGame", name + ".json");
        return JObject.Parse(System.IO.File.ReadAllText(path));
    }

    /// <summary>The screen's lines of an object and of what is shown below it, trimmed, one a line.</summary>
    public string Under(string name)
    {
        string[] lines = Screen.Split('\n');
        int at = Array.FindIndex(lines, l => l.TrimStart().StartsWith(name + ":"));
        if (at < 0) return "";
        Func<string, int> depth = l => l.Length - l.TrimStart().Length;
        return string.Join("\n", lines.Skip(at).TakeWhile((l, i) => i == 0 || depth(l) > depth(lines[at])).Select(l => l.Trim()));
    }

    /// <summary>The cat a spot shows: its number and sprite ("2 cat_2", "1 egg"), "" when empty.</summary>
    public string Cat(string spot)
    {
        string block = Under(spot);
        Match cat = Regex.Match(block, @"Cat\(Clone\): \[(\w+)\]");
        return cat.Success ? Regex.Match(block, "Number: \"(\\d+)\"").Groups[1].Value + " " + cat.Groups[1].Value : "";
    }

    /// <summary>Whether the object is there and active, so on screen.</summary>
    public bool Shows(string name) { return Find(name) != null; }

    /// <summary>The text a Text shows.</summary>
    public string Text(string name) { return Get<UnityEngine.UI.Text>(name).text; }

    public string Screen { get { return Host.Screen(); } }

    public GameObject Find(string name)
    {
        string problem;
        return Host.Find(name, out problem);
    }

    public T Get<T>(string name) { return Find(name).GetComponent<T>(); }

    public T Data<T>(string key)
    {
        return UnityEngine.Object.FindObjectOfType<ServiceCenter>().GetService<DataService>().GetSingleData<T>(key);
    }

    public PlayerData Player { get { return Data<PlayerData>(DataKey.PLAYER_DATA); } }

    public void Dispose()
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("GAME_DATA", null);
        if (Directory.Exists(data)) Directory.Delete(data, true);
    }
}
