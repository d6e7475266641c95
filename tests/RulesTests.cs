using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

/// <summary>The game's rules that need no scene.</summary>
public class RulesTests
{
    [Fact]
    public void GoldX2TimeIsClampedAtMaxTimeAndSetTimeReplacesIt()
    {
        GoldX2Data data = new GoldX2Data(3, 300, false, 400, 600);
        data.AddTime();
        Assert.Equal(600, data.currentCoolDown);
        Assert.True(data.isX2Active);
        data.SetTime(100);
        Assert.Equal(100, data.currentCoolDown);
        data.SetTime(5000);
        Assert.Equal(600, data.currentCoolDown);
        data.Reset();
        Assert.False(data.isX2Active);
    }

    [Fact]
    public void DataProviderServiceWritesAFirstRunDefaultThenReadsTheSavedFile()
    {
        using (World world = new World())
        {
            DataProviderService first = new DataProviderService();
            first.Init();
            first.LoadSingleData<PlayerData>(new DataMapping(DataKey.PLAYER_DATA, "-", "PData"));
            PlayerData player = first.GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
            Assert.Equal(2000, player.Gold);
            Assert.True(File.Exists(Path.Combine(world.data, "DataGame", "PData.json")));
            player.Gold = 1234;
            player.level = 7;
            first.SaveAll();

            DataProviderService second = new DataProviderService();
            second.Init();
            second.LoadSingleData<PlayerData>(new DataMapping(DataKey.PLAYER_DATA, "-", "PData"));
            Assert.Equal(1234, second.GetSingleData<PlayerData>(DataKey.PLAYER_DATA).Gold);
            Assert.Equal(7, second.GetSingleData<PlayerData>(DataKey.PLAYER_DATA).level);
        }
    }
}
