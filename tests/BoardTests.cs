/*
 * Plays the board through a World helper: each test seeds prefs, saved cats and files, starts the
 * game, then drags, taps or lets game time pass, and checks both what the spots show and what was
 * written to disk. Cats takes pairs of spot and level, so Cats(1, 1, 2, 2) puts a level 1 cat in
 * Spot1 and a level 2 cat in Spot2, and Cat(spot) reads back as "level sprite", or "" for an empty
 * spot. A negative level seeds an egg instead: Cats(1, -5) reads back as "5 egg".
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

/// <summary>Jobs 5 to 8, 18, 19 and 27: the cats on the board.</summary>
public class BoardTests
{
    [Fact]
    public void Job05_DragMovesACatToAnEmptySpotAndATapOpensItsInfo()
    {
        using (World world = new World().PastTutorials().Cats(1, 1, 2, 2).Start())
        {
            world.Drag("Spot1/Cat", "Spot4");
            Assert.Equal("", world.Cat("Spot1"));
            Assert.Equal("1 cat_1", world.Cat("Spot4"));
            world.Tap("Spot2/Cat");
            Assert.Equal("InfoName: \"Whiskers\"", world.Under("InfoName"));
            Assert.Equal("2 cat_2", world.Cat("Spot2"));
        }
    }

    [Fact]
    public void Job06_MergingTwoCatsOfALevelMakesTheNextAndUnlocksIt()
    {
        // Two level 3 cats, with level 3 as the highest unlocked, so the merge must raise
        // HighestLevelCat from 3 to 4.
        using (World world = new World().PastTutorials().Pref("HighestLevelCat", 3).Cats(1, 3, 2, 3).Saved("PData", "{\"level\":2}").Start())
        {
            world.Drag("Spot1/Cat", "Spot2");
            world.Wait(1.5f);
            Assert.Equal("", world.Cat("Spot1"));
            Assert.Equal("4 cat_4", world.Cat("Spot2"));
            Assert.Equal("FusionName: \"Ginger\"", world.Under("FusionName"));
            Assert.True(world.Shows("FusionShare"));
            Assert.Equal(4, (int)world.File("prefs")["HighestLevelCat"]);
            world.Tap("FusionClose");
            world.Tap("ShopButton");
            // A white image marks level 4 as unlocked in the shop, and level 3 now offers a gem
            // button.
            Assert.Equal(Color.white, world.Get<UnityEngine.UI.Image>("ShopItem#4/CatImage").color);
            Assert.True(world.Shows("ShopItem#3/GemButton"));
        }
    }

    [Fact]
    public void Job07_ACatDroppedOnTheBinLeavesItsSpot()
    {
        using (World world = new World().PastTutorials().Cats(1, 1).Start())
        {
            world.Drag("Spot1/Cat", "Recycle");
            Assert.Equal("", world.Cat("Spot1"));
            // The bin's removal has to reach the saved SpotData as well as the screen.
            world.Away(1);
            Assert.Empty(world.File("SpotData")["list"]);
        }
    }

    [Fact]
    public void Job08_TappingAnEggHatchesIt()
    {
        using (World world = new World().PastTutorials().Cats(1, -5).Start())
        {
            Assert.Equal("5 egg", world.Cat("Spot1"));
            world.Tap("Spot1/Cat");
            Assert.Equal("5 cat_5", world.Cat("Spot1"));
            Assert.False(world.Shows("InfoName"));
            world.Away(1);
            // Hatching the egg raises the progress of the second saved mission entry to 1.
            Assert.Equal(1, (int)world.File("MissionData")["list"][1]["process"]);
        }
    }

    [Fact]
    public void Job18_AnEggDropsIntoAnEmptySpotEveryMinute()
    {
        using (World world = new World().PastTutorials().Cats(1, 1).Start())
        {
            // At 55 seconds Spot2, the first empty spot, is still empty; by 60 seconds a level 1
            // egg has dropped into it.
            world.Wait(55);
            Assert.Equal("", world.Cat("Spot2"));
            world.Wait(5);
            Assert.Equal("1 egg", world.Cat("Spot2"));
        }
    }

    [Fact]
    public void Job19_AHintPointsFromAnIdleCatToAnEmptyFishingSpot()
    {
        using (World world = new World().PastTutorials().Cats(1, 1).Start())
        {
            Assert.False(world.Shows("Hint"));
            world.Wait(10);
            Assert.Equal("Hint: [hint_hand]", world.Under("Hint"));
            // The next hint's tween replaces the last one's.
            world.Wait(10);
            // After two hints only one tween is left on the hand, so DOKill reports exactly 1.
            Assert.Equal(1, world.Find("Hint").transform.DOKill());
            world.Drag("Spot1/Cat", "FishingSpot1");
            Assert.False(world.Shows("Hint"));
        }
    }

    [Fact]
    public void Job27_ARecycledCatGoesBackToThePoolAndComesOutAgain()
    {
        // Six saved cats take all six pooled ones.
        using (World world = new World().PastTutorials().Cats(1, 1, 2, 1, 3, 1, 4, 1, 5, 1, 6, 1).Start())
        {
            GameObject cat = world.Find("Spot1/Cat");
            world.Drag("Spot1/Cat", "Recycle");
            world.Tap("QuickBuyButton");
            Assert.Equal("1 egg", world.Cat("Spot1"));
            // Assert.Same shows that the new egg reuses the recycled cat's object rather than a
            // fresh one.
            Assert.Same(cat, world.Find("Spot1/Cat"));
        }
    }
}
