/*
 * Stores the kudos at which each player level ends and converts kudos to levels and table
 * percentages to kudos. Load fills the array from column 2 of a table headed "Kudos end" and
 * leaves it empty otherwise; it must run before the other methods.
 */
using System;
using System.Collections.Generic;
using PCBS;

public class LevelProgression
{
    public static int[] s_levelKudosThreshold;

    public static void Load(UnityEngine.TextAsset asset)
    {
        HTMLTableReader reader = new HTMLTableReader(asset);

        List<int> tempList = new List<int>();
        if (reader.GetColumn(2) == "Kudos end")
        {
            while (reader.NextRow())
            {
                tempList.Add(HTMLTableReader.GetIntFromString(reader.Describe, reader.GetColumn(2)));
            }
        }

        s_levelKudosThreshold = tempList.ToArray();
    }

    /// <summary>
    /// Counts the thresholds already reached, capped at Length-1: with [100,300,600], kudos 0 gives
    /// 0, 100 gives 1, 350 gives 2 and 9999 still gives 2.
    /// </summary>
    public static int GetZeroIndexedLevel(int kudos)
    {
        int level = 0;
        while (level < s_levelKudosThreshold.Length - 1 && kudos >= s_levelKudosThreshold[level])
        {
            level++;
        }
        return level;
    }

    public static int GetLevel(int kudos)
    {
        return GetZeroIndexedLevel(kudos) + 1;
    }

    /// <summary>
    /// Kudos at which zero-indexed level N starts, consistent with GetZeroIndexedLevel: with
    /// [100,300,600], level 1 gives 100, and level 3 or more gives 10000000.
    /// </summary>
    public static int GetThreshold(int level)
    {
        // a level of zero gives a kudos reward of 0. All others use the reward from the previous level.
        if (level == 0)
            return 0;
        if (level >= s_levelKudosThreshold.Length) 
            return 10000000;
        return s_levelKudosThreshold[level - 1];
    }

    public static int GetMaxKudos()
    {
        return s_levelKudosThreshold[s_levelKudosThreshold.Length - 1] - 2;
    }

    /// <summary>
    /// Maps a value from 1 to 100 to kudos inside the given level: with [100,300,600], level 2 and
    /// "50" give 100 + (299-100)*49/99 = 198, "1" gives 100 and "100" gives 299.
    /// </summary>
    public static int GetPercentThroughLevel(GetString errorStack, 
                                             string id, 
                                             int level, 
                                             string value)
    {
        // 0 is specifically used by some jobs to prevent the job from ever unlocking.
        if (level == 0)
        {
            UnityEngine.Debug.LogWarningFormat(
                    "No unlock settings for {0} - will never unlock: {1}"
                , id
                , errorStack());
            return Int32.MaxValue;
        }
        else
        {
            int percentThroughLevel = HTMLTableReader.GetIntFromString(errorStack, value) - 1;
            int baseKudos = level <= 1 ? 0 : s_levelKudosThreshold[level - 2];
            int nextSectionKudos = s_levelKudosThreshold[level - 1] - 1;
            return baseKudos + (nextSectionKudos - baseKudos) * percentThroughLevel / 99;
        }
    }
}
