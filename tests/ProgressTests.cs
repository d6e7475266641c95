/*
 * Covers player progress through a scene: merges earn experience and open the level reward popup,
 * missions count progress and pay gold, a restart brings back saved state, and settings can cheat
 * gems or reset the save. The last test builds the level table, level rewards, ValueCustom and
 * GoldX5Data directly, with no scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 10, 14, 20, 21 and 30: levels, missions, saving, reset and the level tables.</summary>
public class ProgressTests
{
    [Fact]
    public void Job10_MergeExperienceLevelsUpAndTheRewardPopupGrantsTheRow()
    {
        // Cats takes spot and level pairs, so spots 1 and 2 each hold a level 2 cat and the drag
        // merges them.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Cats(1, 2, 2, 2).Saved("PData", "{\"level\":1,\"currentExp\":5}").Start())
        {
            // The shop button is hidden at level 1 and appears only after the reward popup closes.
            Assert.False(world.Shows("ShopButton"));
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1);
            Assert.Equal("LevelText: \"2\"", world.Under("LevelText"));
            Assert.Equal("RewardLevel: \"2\"", world.Under("RewardLevel"));
            Assert.Equal("GoldRewardValue: \"+ 1K\"", world.Under("GoldRewardValue"));
            Assert.Equal("SpotRewardValue: \"+ 1\"", world.Under("SpotRewardValue"));
            Assert.False(world.Shows("GemRewardValue"));
            // The row's spot reward unlocks Spot7.
            Assert.True(world.Shows("Spot7"));
            Assert.Equal("GemBar: [gem_bar 29%]", world.Under("GemBar"));
            world.Tap("RewardClose");
            Assert.True(world.Shows("ShopButton"));
            // Gold is checked after the popup closes, once the row's gold has been granted.
            Assert.Equal(3000, world.Player.Gold);
        }
        // Level 4's row grants gold and a fishing spot, each in its own panel.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Cats(1, 2, 2, 2).Saved("PData", "{\"level\":3,\"currentExp\":29}").Start())
        {
            // With 29 of the 30 experience needed for level 4, one merge is enough to level up.
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1);
            Assert.Equal("GoldRewardValue: \"+ 2K\"", world.Under("GoldRewardValue"));
            Assert.Equal("FishingSpotRewardValue: \"+ 1\"", world.Under("FishingSpotRewardValue"));
            Assert.False(world.Shows("SpotRewardValue"));
        }
    }

    [Fact]
    public void Job14_MissionsProgressNotifyAndAreClaimed()
    {
        // The two level 9 cats merge into a level 10, which completes the level 10 cat mission.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 9).Cats(1, 9, 2, 9).Saved("PData", "{\"Gold\":0,\"level\":5}").Start())
        {
            Assert.False(world.Shows("MissionNotify"));
            world.Drag("Spot1/Cat", "Spot2");
            // The mission notice appears only after the merge has settled, so the wait is 1.5 s.
            world.Wait(1.5f);
            Assert.True(world.Shows("MissionNotify"));
            world.Tap("FusionClose");
            world.Tap("MissionButton");
            Assert.Equal("1/20", world.Text("MissionPanel#1/Progress"));
            Assert.Equal("Get a level 10 cat", world.Text("MissionPanel#4/Description"));
            Assert.Equal("20K", world.Text("MissionPanel#4/Reward"));
            world.Tap("MissionPanel#4/ClaimButton");
            world.Wait(1);
            // The saved gold starts at 0, so the 20K reward is all the gold shown.
            Assert.Equal("GoldText: \"20K\"", world.Under("GoldText"));
            Assert.True(world.Shows("MissionPanel#4/Complete"));
            Assert.False(world.Shows("MissionPanel#4/ClaimButton"));
        }
    }

    [Fact]
    public void Job20_ARestartBringsBackGoldGemsLevelSpotsAndCats()
    {
        // Spot 101 is FishingSpot1, as the last check shows. Spot 3's -1 entry reads back as a
        // level 1 egg.
        using (World world = new World().PastTutorials().Cats(1, 2, 3, -1, 101, 1).Saved("PData", "{\"Gold\":5000,\"Gem\":7,\"level\":3,\"spotsUnlocked\":[7]}").Start())
        {
            // Dragging onto the empty Spot4 moves the cat, and the restart keeps that move.
            world.Drag("Spot1/Cat", "Spot4");
            world.Restart();
            Assert.Equal("GoldText: \"5K\"", world.Under("GoldText"));
            Assert.Equal("GemText: \"7\"", world.Under("GemText"));
            Assert.Equal("LevelText: \"3\"", world.Under("LevelText"));
            Assert.True(world.Shows("Spot7"));
            // An empty string means the spot holds no cat.
            Assert.Equal("", world.Cat("Spot1"));
            Assert.Equal("2 cat_2", world.Cat("Spot4"));
            Assert.Equal("1 egg", world.Cat("Spot3"));
            Assert.Equal("1 cat_1", world.Cat("FishingSpot1"));
        }
    }

    [Fact]
    public void Job21_TheGemCheatAddsGemsAndResetStartsTheStoryAgain()
    {
        using (World world = new World().PastTutorials().Start())
        {
            world.Tap("SettingButton");
            world.Tap("GemCheatButton");
            Assert.Equal("GemText: \"1000\"", world.Under("GemText"));
            world.Tap("ResetButton");
            // Reset empties the prefs file, so the restart begins the story again.
            Assert.Empty(world.File("prefs"));
            world.Restart();
            Assert.True(world.Shows("StoryLine1Text"));
        }
    }

    [Fact]
    public void Job30_LevelTablesAndBoostValues()
    {
        // Level 1 reads the second row. With requirement 5, n 2 and multiplier 3, the result is
        // pinned at 17.
        LevelData levels = new LevelData { currentLevel = 1, levelMultiply = 3, levels = new List<Level> { new Level(), new Level { levelRequirement = 5, n = 2 } } };
        Assert.Equal(17, levels.GetLevelRequire());
        LevelArchiverment archiverment = new LevelArchiverment();
        GameReward reward = new UnlockSlotReward();
        archiverment.rewards[4] = reward;
        Assert.Same(reward, archiverment.GetLevelReward(4));
        // A level with no reward set gives null.
        Assert.Null(archiverment.GetLevelReward(5));
        ValueCustom<int> value = new ValueCustom<int>();
        List<int> seen = new List<int>();
        value.OnChangeValue += v => seen.Add(v);
        value.SetValue(3);
        // Setting the same value again still fires OnChangeValue.
        value.SetValue(3);
        Assert.Equal(new[] { 3, 3 }, seen);
        GoldX5Data x5 = new GoldX5Data(3, 60, false, 0);
        x5.AddTime();
        x5.AddTime();
        // Each AddTime adds 60 here, so two calls from 0 give 120 and switch x5 on.
        Assert.Equal(120, x5.currentCoolDown);
        Assert.True(x5.isX5Active);
        x5.Reset();
        Assert.False(x5.isX5Active);
    }
}
