/*
 * Static wrappers over PlayerPrefs for unlock progress, tutorial and quick-buy state, once-per-day
 * checks and mute flags.
 */
using System;
using UnityEngine;

public class SaveData
{
	public static int HighestCatUnlock()
	{
        // Defaults to 1, so the first UnlockNewCat stores 2.
        return PlayerPrefs.GetInt("HighestLevelCat", 1);
	}

    public static void UnlockNewCat()
    {
        PlayerPrefs.SetInt("HighestLevelCat", HighestCatUnlock() + 1);
    }

    public static bool isTutorialBuy()
	{
        // FirstBuy defaults to 0, so this stays true until AddFirstBuy has run twice.
        return PlayerPrefs.GetInt("FirstBuy") < 2;
	}

    public static void AddFirstBuy()
    {
        PlayerPrefs.SetInt("FirstBuy", PlayerPrefs.GetInt("FirstBuy") + 1);
    }

    public static void SetQuickBuy(int level)
    {
        PlayerPrefs.SetInt("QuickBuy", level);
    }

    public static int GetQuickBuy()
    {
        return PlayerPrefs.GetInt("QuickBuy", 1);
    }

    public static DateTime GetLastDate()
	{
        // With nothing stored, the current time is returned, so the first day check reports the
        // same day.
        if (PlayerPrefs.GetString("LastDateGame").Equals(String.Empty))
        {
            return DateTime.Now;
        }
        string datetime = PlayerPrefs.GetString("LastDateGame");
        // Parsed with Convert.ToDateTime from the string that DateTime.ToString wrote in
        // IsDifferenceDay.
        DateTime temp = Convert.ToDateTime(datetime);
        return temp;
    }

    /// <summary>
    /// Stores the current time as the new last date before comparing, so a second call on the same
    /// day returns false, and the comparison uses only the day of the month and the month.
    /// </summary>
    public static bool IsDifferenceDay()
    {
        var lastDate = GetLastDate();
        var currentDate = DateTime.Now;
        PlayerPrefs.SetString("LastDateGame", currentDate.ToString());

        if (currentDate.Day == lastDate.Day && currentDate.Month == lastDate.Month)
        {
            return false;
        }
        else
            return true;
    }

    public static DateTime GetLastDateMision()
    {
        if (PlayerPrefs.GetString("LastDateGameMission").Equals(String.Empty))
        {
            return DateTime.Now;
        }
        string datetime = PlayerPrefs.GetString("LastDateGameMission");
        DateTime temp = Convert.ToDateTime(datetime);
        return temp;
    }

    /// <summary>
    /// Runs the same check as IsDifferenceDay under its own key, so the two daily checks do not
    /// reset each other.
    /// </summary>
    public static bool IsDifferenceDayMission()
    {
        var lastDate = GetLastDateMision();
        var currentDate = DateTime.Now;
        PlayerPrefs.SetString("LastDateGameMission", currentDate.ToString());

        if (currentDate.Day == lastDate.Day && currentDate.Month == lastDate.Month)
        {
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// Sound and Music store 0 when muted and default to 1, which means unmuted.
    /// </summary>
    public static bool isSoundMute()
	{
        return PlayerPrefs.GetInt("Sound", 1) == 0;
	}

    public static void MuteSound(bool state)
	{
		if (state)
		{
            PlayerPrefs.SetInt("Sound", 0);
		}
		else
		{
            PlayerPrefs.SetInt("Sound", 1);
		}
	}

    public static void MuteMusic(bool state)
    {
        if (state)
        {
            PlayerPrefs.SetInt("Music", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Music", 1);
        }
    }

    public static bool isMusicMute()
    {
        return PlayerPrefs.GetInt("Music", 1) == 0;
    }
}
