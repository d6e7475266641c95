using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1 and 2: the start, the story line and the tutorials, as a new player plays them.</summary>
public class StartAndTutorialTests
{
    [Fact]
    public void Job01_StartLoadsDataAndOpensTheGardenWithTheHud()
    {
        using (World world = new World().Start())
        {
            Assert.Empty(Host.errors);
            Assert.Equal("GoldText: \"2K\"", world.Under("GoldText"));
            Assert.Equal("GemText: \"0\"", world.Under("GemText"));
            Assert.Equal("LevelText: \"0\"", world.Under("LevelText"));
            Assert.DoesNotContain("[opening]", world.Screen);
            Assert.Equal(2000, (double)world.File("PData")["Gold"]);
            Assert.Empty(world.File("SpotData")["list"]);
            Assert.NotNull(world.File("MissionData")["list"]);
            Assert.Equal(new[] { "daily_merge_20", "daily_cat_5", "daily_ads_3", "ach_merge_100", "ach_merge_1000", "ach_cat_10", "ach_cat_20", "ach_ads_20" },
                world.Data<MissionDataList>(DataKey.MISSION_DATA).list.Select(m => m.missionID));
        }
        // A saved mission file without a list is seeded the same way.
        using (World world = new World().Saved("MissionData", "{\"list\":null}").Start())
        {
            Assert.Equal(8, world.Data<MissionDataList>(DataKey.MISSION_DATA).list.Count);
        }
    }

    [Fact]
    public void Job02_StoryLineThenTutorialsOneToFour()
    {
        // Story line 1, two free eggs hatched and merged.
        System.Action<World> toMerge = world =>
        {
            Assert.Equal("StoryLine1Text: \"Grandma left you her garden by the lake.\"", world.Under("StoryLine1Text"));
            world.Tap("StoryLine1Next");
            world.Tap("StoryLine1Next");
            world.Tap("StoryLine1Close");
            Assert.True(world.Shows("BuyEggHand1"));
            world.Tap("QuickBuyButton");
            world.Tap("QuickBuyButton");
            Assert.Equal("1 egg", world.Cat("Spot2"));
            Assert.Equal("GoldText: \"2K\"", world.Under("GoldText"));
            world.Tap("Spot1/Cat");
            world.Tap("Spot2/Cat");
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1.5f);
        };
        using (World world = new World().Start())
        {
            toMerge(world);
            world.Tap("FusionClose");
            world.Tap("RewardClose");
            Assert.True(world.Shows("FishingHand"));
            world.Drag("Spot2/Cat", "FishingSpot1");
            Assert.True(world.Shows("WaitFishHand"));
            // Three catches before the basket is tapped: still one random egg a minute after.
            world.Wait(15);
            Assert.True(world.Shows("CollectGoldHand"));
            world.Tap("FishingSpot1/Basket");
            Assert.False(world.Shows("CollectGoldHand"));
            Assert.Equal(1, (int)world.File("prefs")["Tutorial_2"]);
            world.Wait(61);
            Assert.Single(Regex.Matches(world.Screen, @"Cat\(Clone\): \[egg\]"));
        }
        // Tutorial 1 ended at the fishing spot before the fusion popup closed: neither closing it
        // nor hatching an egg in tutorial 2 brings a step of tutorial 1 back.
        using (World world = new World().Start())
        {
            toMerge(world);
            world.Drag("Spot2/Cat", "FishingSpot1");
            world.Tap("FusionClose");
            world.Tap("RewardClose");
            Assert.True(world.Shows("WaitFishHand"));
            Assert.False(world.Shows("FishingHand"));
            world.Tap("QuickBuyButton");
            world.Tap("Spot1/Cat");
            Assert.Equal("1 cat_1", world.Cat("Spot1"));
            Assert.False(world.Shows("FishingHand"));
        }
        // Tutorial 3: a first level 6 cat opens the booster shop with hands until a booster is bought.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 5).Cats(3, 5, 4, 5).Saved("PData", "{\"level\":1}").Start())
        {
            world.Drag("Spot3/Cat", "Spot4");
            world.Wait(1.5f);
            Assert.True(world.Shows("GoToShopHand"));
            world.Tap("FusionClose");
            world.Tap("RewardClose");
            world.Tap("ShopButton");
            Assert.True(world.Shows("ShopHand1"));
            Assert.Contains("ShopClose: (button, disabled)", world.Screen);
            world.Tap("OtherButton");
            Assert.True(world.Shows("ShopHand2"));
            world.Tap("BoosterItem#2/BuyButton");
            Assert.True(world.Shows("ShopHand3"));
            Assert.False(world.Shows("HomeButton"));
            world.Tap("ShopClose");
            Assert.True(world.Shows("HomeButton"));

            // Tutorial 4: story line 2 on the first slide to the room.
            world.Tap("HomeButton");
            Assert.Equal("StoryLine2Text: \"Welcome to the house.\"", world.Under("StoryLine2Text"));
            Assert.Equal(1, (int)world.File("prefs")["Tutorial_4"]);
            // The TutorialManager is gone now; quitting still saves the level the merge reached.
            Host.Quit();
            Assert.Equal(2, (int)world.File("PData")["level"]);
        }
        // Story line 3 on a later slide, once cat 14 is unlocked.
        using (World world = new World().PastTutorials(3).Pref("HighestLevelCat", 13).Cats(3, 13, 4, 13).Start())
        {
            world.Tap("HomeButton");
            Assert.True(world.Shows("StoryLine2Text"));
            world.Tap("YardButton");
            world.Drag("Spot3/Cat", "Spot4");
            world.Wait(1.5f);
            world.Tap("FusionClose");
            world.Tap("HomeButton");
            Assert.Equal("StoryLine3Text: \"A level 14 cat! The whole lake knows your name now.\"", world.Under("StoryLine3Text"));
        }
    }
}
