/*
 * Static helpers for card levels and stats, driven by per-level experience tables. Index 0 of a
 * table belongs to level 1, so level n reads index n-1. calcLevelByExp searches the table, the
 * getters read it by level, and stat values are interpolated between a parameter's Min and Max
 * along a power curve.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UserCardManager : MonoBehaviour
{
    public UserCardManager()
    {
    }

    static public int calcLevelByExp(int exp, int maxLevel, List<int> expTable)
    {
        // BinarySearch needs the table sorted ascending. An exact hit at index i gives level i+1.
        // A miss returns the bitwise complement of the insertion point, and ~level-1 is the last
        // entry below exp. For example, with [0,100,250] and exp 150 the insertion point is 2, the
        // result is index 1, and the level is 2; exp 100 hits index 1, also level 2. An empty
        // table gives level 1, and exp below the first entry gives level 0.
        int level = 0 >= expTable.Count ? 0 : expTable.BinarySearch(exp);

        if (0 > level)
        {
            level = ~level - 1;
        }

        level++;

        level = Math.Min(level, maxLevel);

        return level;
    }

    private static int getExpByIndex(int listIndex, List<int> expTable)
    {
        // Any index out of range, including a negative one, reads as 0.
        int currentExp = listIndex >= 0 && expTable.Count > listIndex && expTable.Count > 0 ? expTable[listIndex] : 0;

        return currentExp;
    }

    static public int getNeedExpByLevel(int level, List<int> expTable)
    {
        return getExpByIndex(level - 1, expTable);
    }

    static public int getNeedExpByNextLevel(int level, List<int> expTable)
    {
        // Level n+1 sits at index n.
        var listIndex = level;

        return getExpByIndex(listIndex, expTable);
    }

    static private int calculateParameter(UserCardModel.Parameter parameter, int maxLevel, int level)
    {
        var value = 0;
        // Level 1, and any card whose maxLevel is 1 or less, gets Min; level equal to maxLevel
        // gets Max exactly.
        if (level == 1 || maxLevel <= 1)
        {
            value = parameter.Min;
        }
        else if (level == maxLevel)
        {
            value = parameter.Max;
        }
        else
        {
            // value = Min + (Max-Min) * ((level-1)/(maxLevel-1))^Trend, rounded half up for Max
            // above Min by adding 0.5 and truncating. For example, Min 100, Max 200, maxLevel 11,
            // level 6 and Trend 1 give 100 + 50 = 150. A Trend above 1 keeps middle levels lower.
            value = parameter.Min + (int) ((parameter.Max - parameter.Min) * Math.Pow((double) (level - 1) / (double) (maxLevel - 1), parameter.Trend) + 0.5);
        }

        return value;
    }

    static private int getTotalExpFromLevel(int level, int maxLevel, int levelUpType, Dictionary<int, List<int>> cardLevelUpTable)
    {
        // The index is clamped to 0..maxLevel, and level 1 reads index 0.
        return cardLevelUpTable[levelUpType][Math.Max(Math.Min(level - 1, maxLevel), 0)];
    }

    static private float calcCurrentExpPerNextLvUpExp(int level, int maxLevel, int currentExp, int levelUpType, Dictionary<int, List<int>> cardLevelUpTable)
    {
        var currentExpPerNextLevelUpExp = 0.0f;
        if (level >= maxLevel)
        {
            // At or above maxLevel the bar is shown full.
            currentExpPerNextLevelUpExp = 1;
        }
        else
        {
            var currentLevelTotalExp = getTotalExpFromLevel(level, maxLevel, levelUpType, cardLevelUpTable);
            var nextLevelTotalExp = getTotalExpFromLevel(level + 1, maxLevel, levelUpType, cardLevelUpTable);
            // Progress into the current level, clamped to 0..1. With totals of 100 and 250 for the
            // current and next level, exp 175 gives (175-100)/150 = 0.5.
            currentExpPerNextLevelUpExp = (float) (currentExp - currentLevelTotalExp) / (float) (nextLevelTotalExp - currentLevelTotalExp);
            currentExpPerNextLevelUpExp = Math.Max(Math.Min(currentExpPerNextLevelUpExp, 1.0f), 0.0f);
        }

        return currentExpPerNextLevelUpExp;
    }
}
