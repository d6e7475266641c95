/*
 * Each test builds a World with saved prefs, cats and JSON save data, starts the scene, then
 * drives it with taps, waits and clock jumps. It checks the text under named objects or the live
 * data objects. The tests cover fishing gold, the gold x2 and x5 boosts, offline gold, boosters,
 * gem packs, number formatting and ads. Every World sits in a using block and is disposed at its
 * end. Within a test, Restart is used to check which state survives a reload.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Jobs 9, 11 to 13, 15, 22, 25 and 29: gold, gems, boosts, boosters and ads.</summary>
public class EconomyTests
{
    /// <summary>
    /// Markup that follows the per-second figure. It ends with the closing quote of the Under
    /// format, so the expected text is just the label, an opening quote, the number and this
    /// suffix.
    /// </summary>
    const string PerSecond = "<color=orange><size=28>/Sec</size></color>\"";

    [Fact]
    public void Job09_AFishingCatFillsTheBasketAndATapCollectsIt()
    {
        // 10 gold a catch every 5 s, +25% from the fishing booster, x2 on: 25 a catch.
        using (World world = new World().PastTutorials().Cats(101, 1).Saved("PData", "{\"Gold\":0,\"level\":3,\"fishingEarnLevel\":1,\"timeX2\":100}").Start())
        {
            // 25 gold per 5 s catch reads as 5 a second.
            Assert.Equal("GoldPerSecond: \"5" + PerSecond, world.Under("GoldPerSecond"));
            // Four seconds here plus the one after the tap make one full 5 s catch, so by the gold
            // check exactly one catch of 25 is expected.
            world.Wait(4);
            world.Tap("FishingSpot1/Basket");
            world.Wait(1);
            Assert.Equal("GoldText: \"25\"", world.Under("GoldText"));
            // A second tap one second later finds nothing new, and gold stays at 25: each catch is
            // collected only once.
            world.Tap("FishingSpot1/Basket");
            world.Wait(1);
            Assert.Equal("GoldText: \"25\"", world.Under("GoldText"));
        }
    }

    [Fact]
    public void Job11_GoldX2ForThreeGemsCountsDownAndOutlivesARestart()
    {
        // Five saved gems are enough for one 3 gem purchase.
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":3,\"Gem\":5}").Start())
        {
            world.Tap("X2Button");
            Assert.Equal("X2Time: \"00:00\"", world.Under("X2Time"));
            // Paying 3 of the 5 gems starts the timer at 02:29 and leaves 2 gems, and the gem
            // button then reads as disabled.
            world.Tap("X2GemButton");
            Assert.Equal("X2Time: \"02:29\"", world.Under("X2Time"));
            Assert.Equal("GemText: \"2\"", world.Under("GemText"));
            Assert.Equal("X2GemButton: (button, disabled)", world.Under("X2GemButton"));
            world.Tap("X2Close");
            Assert.True(world.Shows("X2SuccessText"));
            Assert.Equal("SpeedText: \"SPEED X2\"", world.Under("SpeedText"));
            // After the restart the boost is still on. Only the 02:2 prefix is checked because
            // seconds may pass during the reload.
            world.Restart();
            Assert.Equal("SpeedText: \"SPEED X2\"", world.Under("SpeedText"));
            world.Tap("X2Button");
            Assert.StartsWith("X2Time: \"02:2", world.Under("X2Time"));
        }
    }

    [Fact]
    public void Job12_TheTravellerOffersGoldX5ForARewardedAd()
    {
        using (World world = new World().PastTutorials().Start())
        {
            world.Tap("Character");
            world.Tap("X5AdButton");
            Assert.True(world.Shows("X5SuccessText"));
            Assert.Equal("SpeedText: \"SPEED X5\"", world.Under("SpeedText"));
            // After the ad, the traveller is back at its start position.
            Assert.Equal(world.Find("CharacterStart").transform.position, world.Find("Character").transform.position);
            // A second ad in the session.
            world.Tap("X5SuccessClose");
            // The cooldown after the first ad is kept so the second ad can be shown to extend it.
            double boost = world.Data<GoldX5Data>(DataKey.X5DATA).currentCoolDown;
            world.Tap("Character");
            world.Tap("X5AdButton");
            Assert.True(world.Shows("X5SuccessText"));
            Assert.True(world.Data<GoldX5Data>(DataKey.X5DATA).currentCoolDown > boost);
        }
    }

    [Fact]
    public void Job13_OfflineGoldIsClaimedOnceDoubledByAdOrTripledForGems()
    {
        // A level 1 cat fishes 2 gold a second.
        using (World world = new World().PastTutorials().Cats(101, 1).Saved("PData", "{\"Gold\":0,\"Gem\":3}").Start())
        {
            // 100 s away at 2 gold a second offers 200.
            world.Away(100);
            Assert.Equal("OfflineValue: \"200\"", world.Under("OfflineValue"));
            world.Tap("OfflineClaim");
            world.Wait(1);
            Assert.Equal("GoldText: \"200\"", world.Under("GoldText"));
            // Doubled by an ad twice in a session.
            world.Away(100);
            // Each x2 claim doubles 200 to 400, so two claims add 800 to the 200 already held:
            // 1000, shown as 1K.
            world.Tap("OfflineX2");
            world.Away(100);
            world.Tap("OfflineX2");
            world.Wait(1);
            Assert.Equal("GoldText: \"1K\"", world.Under("GoldText"));
            Assert.False(world.Shows("NoVideoText"));
            world.Away(100);
            // Tripling 200 adds 600, giving 1600 (shown as 1.6K), and it spends all 3 saved gems.
            world.Tap("OfflineX3");
            world.Wait(1);
            Assert.Equal("GoldText: \"1.6K\"", world.Under("GoldText"));
            Assert.Equal("GemText: \"0\"", world.Under("GemText"));
        }
    }

    [Fact]
    public void Job15_BoughtBoostersRaiseTheBonusAndShowInTheRoom()
    {
        // 5000 gold covers the booster's price.
        using (World world = new World().PastTutorials(3).Pref("HighestLevelCat", 6).Saved("PData", "{\"Gold\":5000,\"level\":2}").Start())
        {
            world.Tap("ShopButton");
            world.Tap("OtherButton");
            Assert.Equal("FishingEarningText: \"- NO FISHING EARNINGS BONUS\"", world.Under("FishingEarningText"));
            Assert.Equal("Lucky Hook", world.Text("BoosterItem#2/Name"));
            // Buying marks the item as owned at once, but the bonus text changes only after the
            // list is reopened.
            world.Tap("BoosterItem#2/BuyButton");
            Assert.True(world.Shows("BoosterItem#2/Owned"));
            // The bonus texts are filled when the booster list opens.
            world.Tap("CatsTab");
            world.Tap("OtherButton");
            Assert.Equal("FishingEarningText: \"- FISHING EARNINGS INCREASE 25%\"", world.Under("FishingEarningText"));
            // The purchase raises the player's fishingEarnLevel to 1.
            Assert.Equal(1, world.Player.fishingEarnLevel);
            world.Tap("ShopClose");
            world.Tap("HomeButton");
            // In the room, the fishing_1 object opens that booster's info and shows its sprite.
            world.Tap("fishing_1");
            Assert.Equal("BoosterInfoName: \"Lucky Hook\"", world.Under("BoosterInfoName"));
            Assert.Equal("fishing_1: [booster_fishing_1]", world.Under("fishing_1"));
        }
    }

    [Fact]
    public void Job22_ADiamondPackCreditsItsGems()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":2}").Start())
        {
            world.Tap("ShopButton");
            world.Tap("DiamondTab");
            Assert.True(world.Shows("DiamondPacks"));
            // Packs are bought straight through IAPSupport, with no store UI. The gem text ends at
            // 30, so only the diamond.30 id is expected to credit gems.
            world.Get<IAPSupport>("DiamondView").BuyPackage("diamond.30");
            world.Get<IAPSupport>("DiamondView").BuyPackage("diamond.5000");
            Assert.Equal("GemText: \"30\"", world.Under("GemText"));
        }
    }

    [Fact]
    public void Job25_NumbersShowAndReadWithTheTemplateList()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"Gold\":1234567}").Start())
        {
            // 1234567 is shown with two decimals and a suffix, as 1.23M.
            Assert.Equal("GoldText: \"1.23M\"", world.Under("GoldText"));
            TemplateList templates = world.Data<TemplateList>(DataKey.TEMPLATE);
            // A number and a suffix are read with a space between them: 1.5 K is 1.5 x 1000.
            Assert.Equal(1500, templates.ParseToNumber("1.5 K"));
            // Past a float's range and precision.
            Assert.Equal("1ii", templates.ParseToString(1e39));
            // The large value is compared after dividing by 1e39, to six places, because doubles
            // of this size are not exact.
            Assert.Equal(1.5, templates.ParseToNumber("1.5 ii") / 1e39, 6);
            // A plain number with no suffix keeps its decimals.
            Assert.Equal(1234567.89, templates.ParseToNumber("1234567.89"));
        }
    }

    [Fact]
    public void Job29_RewardedAndInterstitialAdsPlayAndReport()
    {
        using (World world = new World().PastTutorials().Saved("PData", "{\"level\":3}").Start())
        {
            world.Tap("X2Button");
            world.Tap("X2AdButton");
            // One watched ad starts the x2 timer at 02:29.
            Assert.Equal("X2Time: \"02:29\"", world.Under("X2Time"));
            // The mission at index 2 counts watched ads.
            Assert.Equal(1, world.Data<MissionDataList>(DataKey.MISSION_DATA).list[2].process);
            // The closed ad loaded the next one.
            Assert.True(GoogleMobileAds.Api.RewardBasedVideoAd.Instance.IsLoaded());
            world.Tap("X2Close");
            world.Tap("X2SuccessClose");
            world.Tap("X2Button");
            world.Tap("X2AdButton");
            // The second ad stacks on the remaining time rather than replacing it.
            Assert.Equal("X2Time: \"04:57\"", world.Under("X2Time"));
            Assert.Equal(2, world.Data<MissionDataList>(DataKey.MISSION_DATA).list[2].process);
            int closed = 0;
            GoogleMobileAdsBehaviour ads = Singleton<GoogleMobileAdsBehaviour>.Instance;
            // A watched ad is reported once, as rewarded.
            List<bool> results = new List<bool>();
            // results.Add is the callback, so each report of the ad appends whether it was
            // rewarded.
            ads.ShowAdmobReward(results.Add);
            world.Wait(0.1f);
            Assert.Equal(new[] { true }, results);
            // Each interstitial's close callback bumps the counter; two shows must give two
            // closes.
            ads.ShowInterstitial((s, e) => closed++);
            world.Wait(0.1f);
            ads.ShowInterstitial((s, e) => closed++);
            world.Wait(0.1f);
            Assert.Equal(2, closed);
            // Requesting a banner must leave Host.errors empty.
            ads.RequestBanner();
            Assert.Empty(Host.errors);
        }
    }
}
