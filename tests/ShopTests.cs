/*
 * Two shop tests drive a World through taps and drags and check what the screen and saved data
 * show afterwards. The first buys a cat with saved gold and checks the price, the spot and the
 * gold left. The second merges two cats under a fixed Random seed so the free offer appears, then
 * claims it through the ad button.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 3 and 4: the cat shop and its free cat offer.</summary>
public class ShopTests
{
    [Fact]
    public void Job03_ShopSellsACatForGold()
    {
        // Saved PData starts the player at 1000 gold, so one 100 gold buy leaves 900.
        using (World world = new World().PastTutorials().Saved("PData", "{\"Gold\":1000,\"level\":2}").Start())
        {
            world.Tap("ShopButton");
            Assert.Equal("100", world.Text("ShopItem#1/BuyButton/Price"));
            Assert.False(world.Shows("ShopItem#1/GemButton"));
            world.Tap("ShopItem#1/BuyButton");
            Assert.Equal("1 egg", world.Cat("Spot1"));
            Assert.Equal("108", world.Text("ShopItem#1/BuyButton/Price"));
            Assert.Equal("GoldText: \"900\"", world.Under("GoldText"));
        }
    }

    [Fact]
    public void Job04_FreeCatOfferAfterAMergeIsPaidByARewardedAd()
    {
        // Cats(1, 1, 2, 1) saves level 1 cats on spots 1 and 2; dragging spot 1 onto spot 2
        // empties spot 1, where the free level 2 egg is then expected.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 2).Cats(1, 1, 2, 1).Saved("PData", "{\"level\":2}").Start())
        {
            // A seed whose first draw falls in the offer's 11 in 100.
            Random.InitState(Enumerable.Range(0, 100).First(seed => new System.Random(seed).Next(0, 100) <= 10));
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1);
            Assert.Equal("ShopButton: (button)\nFreeText: \"FREE\"", world.Under("ShopButton"));
            world.Tap("ShopButton");
            world.Tap("ShopItem#2/AdsButton");
            Assert.Equal("NewCatName: \"Whiskers\"", world.Under("NewCatName"));
            Assert.Equal("NewCatLevel: \"Lv.2\"", world.Under("NewCatLevel"));
            Assert.Equal("2 egg", world.Cat("Spot1"));
            world.Tap("NewCatClose");
            Assert.True(world.Shows("ShopItem#1/BuyButton"));
        }
    }
}
