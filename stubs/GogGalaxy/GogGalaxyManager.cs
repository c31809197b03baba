// Stand-in for the GOG Galaxy platform manager (GogGalaxyManager): reports itself initialised, owns no DLC, keeps achievements in memory.
using System.Collections.Generic;
using UnityEngine;

public class GogGalaxyManager : MonoBehaviour
{
    private static GogGalaxyManager s_instance;

    private readonly HashSet<ulong> m_installedDlcs = new HashSet<ulong>();
    private StatsAndAchievements m_statsAndAchievements;

    public static GogGalaxyManager Instance
    {
        get
        {
            if (s_instance == null)
            {
                GameObject go = new GameObject("GogGalaxyManager");
                DontDestroyOnLoad(go);
                s_instance = go.AddComponent<GogGalaxyManager>();
            }
            return s_instance;
        }
    }

    public static bool Initialized
    {
        get { return true; }
    }

    public static StatsAndAchievements StatsAndAchievements
    {
        get
        {
            GogGalaxyManager manager = Instance;
            if (manager.m_statsAndAchievements == null)
            {
                manager.m_statsAndAchievements = manager.gameObject.AddComponent<StatsAndAchievements>();
            }
            return manager.m_statsAndAchievements;
        }
    }

    public bool PartsDatabaseReady { get; set; }

    public bool WorkshopsReady { get; set; }

    public bool IsDlcInstalled(ulong dlcId)
    {
        return m_installedDlcs.Contains(dlcId);
    }

    public void SetDlcInstalled(ulong dlcId, bool installed)
    {
        if (installed)
        {
            m_installedDlcs.Add(dlcId);
        }
        else
        {
            m_installedDlcs.Remove(dlcId);
        }
    }
}
