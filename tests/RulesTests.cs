/*
 * Covers the rules behind the jobs: dragging, merging and swapping cats, shop prices, gem gates
 * and discounts, level-up rows, the x2 countdown, mission resets and rewards, and booster states.
 * It also covers number templates, DataService defaults, pooling, ad fallbacks, the GoldX2Data
 * clamp and DataProviderService's first-run files. Scene tests start a World. The template,
 * GoldX2Data and DataProviderService tests use the classes directly, with no started scene.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths the jobs rest on.</summary>
public class RulesTests
{
    /// <summary>
    /// Written with the current culture's DateTime format, so saved prefs show the game a date one
    /// day in the past.
    /// </summary>
    static readonly string Yesterday = DateTime.Now.AddDays(-1).ToString();

    [Fact]
    public void DragsMergeSameLevelsSwapOthersAndSendTheCatHomeOtherwise()
    {
        // Pairs of spot and level: spot 1 level 1, spot 2 level 3, spot 3 an egg, spots 4 and 5
        // level 30, and spot 6 level 1.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 30).Cats(1, 1, 2, 3, 3, -1, 4, 30, 5, 30, 6, 1).Start())
        {
            // An egg dragged onto a cat does not move: both stay where they were.
            world.Drag("Spot3/Cat", "Spot4");
            Assert.Equal("1 egg", world.Cat("Spot3"));
            Assert.Equal("30 cat_30", world.Cat("Spot4"));
            // An egg, Mom and a spot's number label are not valid targets, so each drag sends the
            // cat back to its home at local (0, -0.2).
            foreach (string target in new[] { "Spot3", "Mom", "Spot6/Number" })
            {
                world.Drag("Spot6/Cat", target);
                Assert.Equal("1 cat_1", world.Cat("Spot6"));
                Vector3 home = world.Find("Spot6/Cat").transform.localPosition;
                Assert.True(Vector2.Distance(new Vector2(home.x, home.y), new Vector2(0, -0.2f)) < 0.01f);
            }
            // Two level 1 cats merge into a level 2 on the target spot and leave Spot6 empty.
            world.Drag("Spot6/Cat", "Spot1");
            world.Wait(1);
            Assert.Equal("", world.Cat("Spot6"));
            Assert.Equal("2 cat_2", world.Cat("Spot1"));

            // Two level 30 cats do not merge: they swap, as cats of different levels do.
            GameObject four = world.Find("Spot4/Cat"), five = world.Find("Spot5/Cat");
            world.Drag("Spot4/Cat", "Spot5");
            Assert.Equal("30 cat_30", world.Cat("Spot4"));
            Assert.Equal("30 cat_30", world.Cat("Spot5"));
            Assert.Same(five, world.Find("Spot4/Cat"));
            Assert.Same(four, world.Find("Spot5/Cat"));
            // A level 2 and a level 3 cat swap spots.
            world.Drag("Spot1/Cat", "Spot2");
            Assert.Equal("3 cat_3", world.Cat("Spot1"));
            Assert.Equal("2 cat_2", world.Cat("Spot2"));
        }
    }

    [Fact]
    public void ShopPricesGrowByRateTheGemGateOpensAtEightBuysAndBuyingNeedsGoldAndASpot()
    {
        // Tabby (level 1) bought 7 times; four cats leave two empty spots.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Pref("Shopping_Tabby", 7).Cats(3, 1, 4, 1, 5, 1, 6, 1)
            .Saved("PData", "{\"Gold\":355,\"Gem\":10,\"level\":2}").Start())
        {
            // Tabby's price is 100 x 1.08^7 = 171.38, shown as 171.
            world.Tap("ShopButton");
            Assert.Equal("171", world.Text("ShopItem#1/BuyButton/Price"));
            // Whiskers can be bought only with gems until Tabby has been bought eight times.
            Assert.False(world.Shows("ShopItem#2/BuyButton"));
            // Level 3 is locked but shown in colour because the highest cat is 3. Level 4 is still
            // black.
            Assert.True(world.Shows("ShopItem#3/LockButton"));
            Assert.Equal(Color.white, world.Get<Image>("ShopItem#3/CatImage").color);
            Assert.Equal(Color.black, world.Get<Image>("ShopItem#4/CatImage").color);
            world.Tap("ShopItem#2/GemButton");
            // The gem purchase places an egg in the first empty spot and takes 4 of the 10 gems.
            Assert.Equal("2 egg", world.Cat("Spot1"));
            Assert.Equal("GemText: \"6\"", world.Under("GemText"));

            // The eighth Tabby purchase costs 171.38, leaving 183.62 (shown as 184), raises the
            // price to 100 x 1.08^8 = 185.09 and closes Whiskers' gem gate.
            world.Tap("ShopItem#1/BuyButton");
            Assert.Equal("1 egg", world.Cat("Spot2"));
            Assert.Equal("185", world.Text("ShopItem#1/BuyButton/Price"));
            Assert.Equal("GoldText: \"184\"", world.Under("GoldText"));
            Assert.False(world.Shows("ShopItem#2/GemButton"));

            // There is gold for Whiskers, but every spot is full, so the purchase is refused. Gold
            // is still 355 less the one Tabby price.
            world.Tap("ShopItem#2/BuyButton");
            Assert.True(world.Shows("FullSlotText"));
            Assert.Equal(355 - 100 * Math.Pow(1.08, 7), world.Player.Gold, 2);
        }
    }

    [Fact]
    public void ShopDiscountLowersEveryPriceAndQuickBuyTakesTheCheapest()
    {
        // Tabby bought 8 times costs 185.09, Whiskers 180; the 10% coupon takes both down.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Pref("Shopping_Tabby", 8).Saved("PData", "{\"level\":2,\"discountShopLevel\":1}").Start())
        {
            // With 10% off, Whiskers' 180 becomes 162 and Tabby's 185.09 becomes 166.58, so quick
            // buy offers Whiskers at 162.
            Assert.Equal("QuickBuyButton: (button)\nQuickBuyPrice: \"162\"\nQuickBuyIcon: [cat_2]", world.Under("QuickBuyButton"));
            world.Tap("ShopButton");
            Assert.Equal("167", world.Text("ShopItem#1/BuyButton/Price"));
            Assert.Equal("<b><size=30>10%</size></b><size=20>\nOFF</size>", world.Text("ShopItem#1/Discount/DiscountText"));
            world.Tap("QuickBuyButton");
            Assert.Equal("2 egg", world.Cat("Spot1"));
            // Gold starts at 2000 here, and quick buy takes exactly 162.
            Assert.Equal(2000 - 162, world.Player.Gold, 2);
            // After that purchase, Tabby's 167 is the cheapest, so quick buy shows it.
            Assert.Equal("167", world.Text("QuickBuyPrice"));
        }
        // Every lower level bought 400 times: quick buy takes level 30, and its purchase is counted.
        World top = new World().PastTutorials().Saved("PData", "{\"Gold\":2e9,\"level\":2}");
        // Sets 400 purchases on each of the 29 collection entries after the first.
        foreach (CatData cat in Resources.Load<CatDataCollection>("Cat Data Collection").list.Skip(1).Take(29)) top.Pref("Shopping_" + cat.catName, 400);
        using (top.Start())
        {
            top.Tap("QuickBuyButton");
            Assert.Equal("30 egg", top.Cat("Spot1"));
            // The quick-buy purchase is recorded in catShoppingTimes under level 30.
            Assert.Equal(1, top.Player.catShoppingTimes[30]);
        }
    }

    [Fact]
    public void LevelUpNeedsTheNextRowsExperienceAndGrantsThatRow()
    {
        // Level 4 needs 30: a level 2 merge gives 5 (25), a level 3 merge 6 more (31).
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Cats(1, 1, 2, 1, 3, 2).Saved("PData", "{\"level\":3,\"currentExp\":20}").Start())
        {
            // 20 + 5 = 25 is still short of 30, so no reward popup opens.
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1);
            Assert.False(world.Shows("RewardLevel"));
            Assert.Equal(25, world.Player.currentExp);
            world.Drag("Spot2/Cat", "Spot3");
            world.Wait(1);
            Assert.Equal("RewardLevel: \"4\"", world.Under("RewardLevel"));
            Assert.Equal("GoldRewardValue: \"+ 2K\"", world.Under("GoldRewardValue"));
            Assert.Equal("FishingSpotRewardValue: \"+ 1\"", world.Under("FishingSpotRewardValue"));
            Assert.False(world.Shows("GemRewardValue"));
            Assert.False(world.Shows("SpotRewardValue"));
            Assert.True(world.Shows("FishingSpot2"));
            // Experience restarts at 0 after the level-up; the extra 1 does not carry over.
            Assert.Equal(0, world.Player.currentExp);
            Assert.Equal(4000, world.Player.Gold);
        }
    }

    [Fact]
    public void GoldX2CountsDownToZeroThenSwitchesOff()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":3,\"timeX2\":3}").Start())
        {
            Assert.Equal("SpeedText: \"SPEED X2\"", world.Under("SpeedText"));
            // Two seconds end a saved 3 s of x2, and the speed label hides.
            world.Wait(2);
            Assert.False(world.Shows("SpeedText"));
            world.Tap("X2Button");
            Assert.Equal("X2Time: \"00:00\"", world.Under("X2Time"));
            Assert.False(world.Data<GoldX2Data>(DataKey.X2DATA).isX2Active);
        }
    }

    [Fact]
    public void DailyMissionsResetOnANewDayOnly()
    {
        // The saved date is yesterday, so on start the daily mission (type 0) is reset while the
        // achievement (type 1) keeps its 5.
        using (World world = new World().PastTutorials().Pref("LastDateGame", Yesterday).Cats(1, 1, 2, 1)
            .Saved("MissionData", "{\"list\":[{\"missionType\":0,\"missionID\":\"daily_merge_20\",\"process\":5,\"isClaimed\":true},{\"missionType\":1,\"missionID\":\"ach_merge_100\",\"process\":5}]}").Start())
        {
            MissionData daily = world.Data<MissionDataList>(DataKey.MISSION_DATA).list[0];
            Assert.Equal(0, daily.process);
            Assert.False(daily.isClaimed);
            Assert.Equal(5, world.Data<MissionDataList>(DataKey.MISSION_DATA).list[1].process);
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1);
            // After the merge and a restart, both counts have risen by one, and the daily is not
            // reset again on the same day.
            world.Restart();
            Assert.Equal(1, world.Data<MissionDataList>(DataKey.MISSION_DATA).list[0].process);
            Assert.Equal(6, world.Data<MissionDataList>(DataKey.MISSION_DATA).list[1].process);
        }
    }

    [Fact]
    public void MissionGoldScalesWithTheDaysHighestCatAndIsAtLeast20000()
    {
        // On a new mission day the highest cat is 10 (690 gold a catch): 20 x 690 is floored to 20000, 100 x 690 is 69000.
        string[] ids = { "daily_merge_20", "daily_cat_5", "daily_ads_3", "ach_merge_100", "ach_merge_1000", "ach_cat_10", "ach_cat_20", "ach_ads_20" };
        // Builds the mission list as JSON. The first three are daily (type 0), daily_merge_20 is
        // at 20 and so claimable, and ach_cat_10 is at 1.
        string missions = string.Join(",", ids.Select((id, i) => "{\"missionType\":" + (i < 3 ? 0 : 1) + ",\"missionID\":\"" + id + "\",\"process\":" + (i == 0 ? 20 : i == 5 ? 1 : 0) + "}"));
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 10).Pref("LastDateGameMission", Yesterday)
            .Saved("MissionData", "{\"list\":[" + missions + "]}").Saved("PData", "{\"Gold\":0,\"level\":5}").Start())
        {
            world.Tap("MissionButton");
            // 20 x 690 = 13800 is raised to the 20000 floor. daily_cat_5 pays 30 x 690 = 20700,
            // shown as 20.7K.
            Assert.Equal("20K", world.Text("MissionPanel#1/Reward"));
            Assert.Equal("20.7K", world.Text("MissionPanel#2/Reward"));
            Assert.Equal("69K", world.Text("MissionPanel#4/Reward"));
            world.Tap("MissionPanel#4/ClaimButton");
            world.Tap("MissionPanel#1/ClaimButton");
            // 69000 + 20000 = 89000 from a start of 0.
            Assert.Equal(89000, world.Player.Gold);
            // The day's highest cat is saved to prefs as TempHighCat.
            Assert.Equal(10, (int)world.File("prefs")["TempHighCat"]);
        }
    }

    /// <summary>
    /// Reports each booster's state in a fixed id order, finding each BoosterItem in the scene by
    /// its booster ID.
    /// </summary>
    static string Boosters()
    {
        return string.Join(" ", new[] { "fishing_1", "fishing_2", "fishing_3", "discount_1", "discount_2", "discount_3" }.Select(id =>
        {
            BoosterItem item = UnityEngine.Object.FindObjectsOfType<BoosterItem>().First(b => b.booster.ID == id);
            // Owned is checked before locked, and locked before buyable. "dear" is an item that is
            // shown and unlocked but whose buy button is not interactable.
            return item.ownedIcon.activeSelf ? "owned" : item.lockedIcon.activeSelf ? "locked" : item.buyButton.interactable ? "buyable" : "dear";
        }));
    }

    [Fact]
    public void BoostersAreOwnedBuyableOrLockedByTheirTracksLevel()
    {
        // fishing_1 is owned and the save holds 20000 gold.
        using (World world = new World().PastTutorials(3).Pref("HighestLevelCat", 6)
            .Saved("PData", "{\"Gold\":20000,\"level\":2,\"fishingEarnLevel\":1,\"boostersUnlocked\":[\"fishing_1\"]}").Start())
        {
            world.Tap("ShopButton");
            world.Tap("OtherButton");
            Assert.Equal("owned dear locked buyable locked locked", Boosters());
            Assert.Equal("Bronze Coupon", world.Text("BoosterItem#1/Name"));
            // The Bronze Coupon costs 10000, and owning it unlocks discount_2 as the next booster
            // on its track.
            world.Tap("BoosterItem#1/BuyButton");
            world.Tap("CatsTab");
            world.Tap("OtherButton");
            Assert.Equal("owned dear locked owned dear locked", Boosters());
            Assert.Equal("DiscountText: \"- ALL CATS 10% OFF\"", world.Under("DiscountText"));
            Assert.Equal(10000, world.Player.Gold);
        }
    }

    [Fact]
    public void TemplateListFormatsReadsBackAndDashMeansNoSuffix()
    {
        // Loaded from Resources, with no scene needed.
        TemplateList templates = Resources.Load<TemplateList>("Template List");
        Assert.Equal("7", templates.ParseToString(7));
        Assert.Equal("999", templates.ParseToString(999));
        Assert.Equal("1K", templates.ParseToString(1000));
        // A dash suffix means no multiplier.
        Assert.Equal(7, templates.ParseToNumber("7 -"));
        Assert.Equal(12, templates.ParseToNumber("12"));
        foreach (double value in new[] { 7, 1500, 2250000, 12500 })
        {
            // Splits each shown string into its number and suffix and rejoins them with a space,
            // as ParseToNumber reads them. For example, 1500 shows as 1.5K, is read back from 1.5
            // K, and gives 1500.
            Match shown = Regex.Match(templates.ParseToString(value), @"^([\d.]+)(\D*)$");
            Assert.Equal(value, templates.ParseToNumber(shown.Groups[1].Value + (shown.Groups[2].Value == "" ? "" : " " + shown.Groups[2].Value)));
        }
    }

    [Fact]
    public void DataServiceAnswersDefaultForAMissingKeyOrAWrongType()
    {
        using (World world = new World().PastTutorials().Start())
        {
            // The HUD object reaches DataService through GetService.
            DataService data = world.Find("HUD").GetService<DataService>();
            Assert.Null(data.GetSingleData<PlayerData>("NO_SUCH_KEY"));
            // Asking for a key under the wrong type gives the default rather than a cast.
            Assert.Null(data.GetSingleData<TemplateList>(DataKey.PLAYER_DATA));
            Assert.Equal(0, data.GetSingleData<int>("NO_SUCH_KEY"));
            Assert.Null(data.GetDataArray<PlayerData>(DataKey.PLAYER_DATA));
            // Adding under a key that already exists throws ArgumentException.
            Assert.Throws<ArgumentException>(() => data.AddSingleData(DataKey.TEMPLATE, null));
        }
    }

    [Fact]
    public void PoolingReusesADeactivatedObjectAndGrowsWhenAllAreOut()
    {
        using (World world = new World().PastTutorials().Start())
        {
            PoolingSystem pool = Singleton<PoolingSystem>.Instance;
            GameObject first = pool.CreateNewObjectInPool(PoolID.UnlockCat);
            // While the first object is still active, the pool creates a second.
            GameObject second = pool.CreateNewObjectInPool(PoolID.UnlockCat);
            Assert.NotSame(first, second);
            Assert.True(first.activeSelf && second.activeSelf);
            // One second later both objects have deactivated themselves.
            world.Wait(1);
            Assert.False(first.activeSelf || second.activeSelf);
            // Inactive objects are handed out again in the order they were created.
            Assert.Same(first, pool.CreateNewObjectInPool(PoolID.UnlockCat));
            Assert.Same(second, pool.CreateNewObjectInPool(PoolID.UnlockCat));
        }
    }

    [Fact]
    public void WithNeitherAdNetworkReadyTheNoVideoPopupShowsAndAnotherAdLoads()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":3}").Start())
        {
            GoogleMobileAdsBehaviour ads = Singleton<GoogleMobileAdsBehaviour>.Instance;
            int rewarded = 0;
            // Three ads asked for in one frame: Google's plays, then Unity's, then neither is ready.
            Assert.True(ads.ShowAdmobReward(x => rewarded += x ? 1 : 0));
            Assert.True(ads.ShowAdmobReward(x => rewarded += x ? 1 : 0));
            Assert.False(ads.ShowAdmobReward(x => rewarded += x ? 1 : 0));
            Assert.Equal("NoVideoText: \"No video available right now\"", world.Under("NoVideoText"));
            Assert.True(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded());
            world.Wait(0.5f);
            // Only the two played ads report a reward.
            Assert.Equal(2, rewarded);
            world.Tap("NoVideoClose");
            world.Tap("X2Button");
            // The x2 ad button is enabled again once a new ad has loaded.
            Assert.Equal("X2AdButton: (button)", world.Under("X2AdButton"));
        }
    }

    [Fact]
    public void GoldX2TimeIsClampedAtMaxTimeAndSetTimeReplacesIt()
    {
        // Starts at 400 with a cap of 600; one 300 step would give 700, and the cap holds it at
        // 600.
        GoldX2Data data = new GoldX2Data(3, 300, false, 400, 600);
        data.AddTime();
        Assert.Equal(600, data.currentCoolDown);
        Assert.True(data.isX2Active);
        data.SetTime(100);
        Assert.Equal(100, data.currentCoolDown);
        // SetTime replaces the time but keeps to the same 600 cap.
        data.SetTime(5000);
        Assert.Equal(600, data.currentCoolDown);
        data.Reset();
        Assert.False(data.isX2Active);
    }

    [Fact]
    public void DataProviderServiceWritesAFirstRunDefaultThenReadsTheSavedFile()
    {
        // The World is never started: it provides only the data folder that the services write to.
        using (World world = new World())
        {
            DataProviderService first = new DataProviderService();
            first.Init();
            // On a first run, the default PData, holding 2000 gold, is written to
            // DataGame/PData.json.
            first.LoadSingleData<PlayerData>(new DataMapping(DataKey.PLAYER_DATA, "-", "PData"));
            PlayerData player = first.GetSingleData<PlayerData>(DataKey.PLAYER_DATA);
            Assert.Equal(2000, player.Gold);
            Assert.True(File.Exists(Path.Combine(world.data, "DataGame", "PData.json")));
            player.Gold = 1234;
            player.level = 7;
            first.SaveAll();

            // A new service reads the values that the first one saved.
            DataProviderService second = new DataProviderService();
            second.Init();
            second.LoadSingleData<PlayerData>(new DataMapping(DataKey.PLAYER_DATA, "-", "PData"));
            Assert.Equal(1234, second.GetSingleData<PlayerData>(DataKey.PLAYER_DATA).Gold);
            Assert.Equal(7, second.GetSingleData<PlayerData>(DataKey.PLAYER_DATA).level);

            // A folder of files: the first run copies each default in, later runs read the folder.
            DataMapping languages = new DataMapping("LANGUAGES", "LanguageData", "Languages");
            first.LoadMultipleData<Languages>(languages);
            Assert.NotEmpty(first.GetDataArray<Languages>("LANGUAGES")[0].Language);
            // Overwrites the copied file so the second read can be shown to come from the folder
            // and not from the default.
            File.WriteAllText(Path.Combine(world.data, "DataGame", "Languages", "Languages.json"), "{\"Language\":[]}");
            second.LoadMultipleData<Languages>(languages);
            Assert.Empty(second.GetDataArray<Languages>("LANGUAGES")[0].Language);
        }
    }
}
