/*
 * Holds level progress as ScriptableObject assets: a level-to-reward lookup, and the player's
 * level and experience with a per-level requirement table.
 */
using System.Collections.Generic;
using UnityEngine;
using Sirenix.OdinInspector;

[CreateAssetMenu]
public class LevelArchiverment : SerializedScriptableObject
{
    public Dictionary<int, GameReward> rewards = new Dictionary<int, GameReward>();

    public GameReward GetLevelReward(int level)
    {
        if (rewards.ContainsKey(level))
        {
            return rewards[level];
        }

        // Levels with no entry give no reward.
        return null;
    }
}

[CreateAssetMenu]
public class LevelData : SerializedScriptableObject
{
    public int currentLevel;
    public int currentExp;
    public int levelMultiply;
    public List<Level> levels;

    public int GetLevelRequire()
    {
        Level level = levels[currentLevel];
        // For example, a requirement of 5, a multiplier of 3 and n of 2 give 5 * 3 + 2 = 17;
        // currentLevel must be a valid index into levels.
        return level.levelRequirement * levelMultiply + level.n;
    }
}

public class Level
{
    public int levelRequirement;
    public int n;
}
