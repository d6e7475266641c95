/*
 * Holds the player's gold, gems, level, upgrade levels and unlocks, with Gold starting at 2000.
 */
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
public class PlayerData
{
    public double Gold = 2000;

	public int level;
    public int currentExp;
    public int Gem;
    public List<int> spotsUnlocked;

    public int timeX2;
    public int fishingEarnLevel;
    public int discountShopLevel;

    /// <summary>
    /// The capacity of 31 only reserves space, and Count stays 0 until AddShoppingTimes fills the
    /// list.
    /// </summary>
    public List<int> catShoppingTimes = new List<int>(31);

    public List<string> boostersUnlocked = new List<string>();

    public void AddShoppingTimes(int level)
    {
        // Filled with 31 zeros on first use, one per cat level 0 to 30.
        if (catShoppingTimes.Count == 0)
        {
            for (int i = 0; i < 31; i++)
            {
                catShoppingTimes.Add(0);
            }
        }
        // level must be within 0 to 30, or the indexing throws.
        catShoppingTimes[level]++;
    }
}
