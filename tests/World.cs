using System;
using System.IO;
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
    }

    /// <summary>What finished tutorials 1 and 2 leave behind, so the game starts past them.</summary>
    public World PastTutorials(params int[] more)
    {
        PlayerPrefs.SetInt("Tutorial_1", 1);
        PlayerPrefs.SetInt("Tutorial_2", 1);
        PlayerPrefs.SetInt("FirstBuy", 2);
        foreach (int id in more) PlayerPrefs.SetInt("Tutorial_" + id, 1);
        return this;
    }

    /// <summary>A DataGame file as the game saves it, e.g. ("PData", "{\"Gold\":500,\"level\":3}").</summary>
    public World Saved(string file, string json)
    {
        Directory.CreateDirectory(Path.Combine(data, "DataGame"));
        File.WriteAllText(Path.Combine(data, "DataGame", file + ".json"), json);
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
