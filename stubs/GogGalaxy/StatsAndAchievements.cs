// Stand-in for the GOG Galaxy achievements component (StatsAndAchievements), kept in memory.
using System.Collections.Generic;
using UnityEngine;

public class StatsAndAchievements : MonoBehaviour
{
    private readonly HashSet<string> m_achieved = new HashSet<string>();

    public void SetAchievement(string achievementId)
    {
        m_achieved.Add(achievementId);
    }

    public bool GetAchievement(string achievementId)
    {
        return m_achieved.Contains(achievementId);
    }

    public void ResetStatsAndAchievements()
    {
        m_achieved.Clear();
    }
}
