using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using UnityEngine;

public class Achievements : MonoBehaviour
{
    [Serializable]
    class AchievementState
    {
        public string m_userID;

        public int m_jobsCompleted;
        public Dictionary<string, int> m_progress = new Dictionary<string, int>();
        public Dictionary<string, bool> m_completed = new Dictionary<string, bool>();
    }

    /// <summary>
    /// Only lets the achievement state and its collections be read from the save file.
    /// </summary>
    class AchievementStateBinder : SerializationBinder
    {
        static readonly string[] s_valueTypes = { "System.String", "System.Int32", "System.Boolean" };

        public override Type BindToType(string assemblyName, string typeName)
        {
            bool allowed = typeName == typeof(AchievementState).FullName
                || typeName.StartsWith("System.Collections.Generic.") && Regex.Matches(typeName, @"\[([^\[\],]+)").All(m => s_valueTypes.Contains(m.Groups[1].Value))
                || s_valueTypes.Contains(typeName);
            if (!allowed)
                throw new SerializationException("Unexpected type in achievement state: " + typeName);
            return null;
        }
    }

    public TextAsset m_achievementDesc;

    const string s_file = "AchievementProgress.binary";
    const string s_dlcSportsFile = "DLCESportsAchievementProgress.binary"; // Esports
    static AchievementDesc[] s_achievements;
    static AchievementState s_state;
    static bool s_dirty;
    const string m_kDefaultUserId = "GOG_USER";

    //factory for Achievements target achievements
    public enum Trigger
    {
        PC,
        BSOD,
        SKIP_DAY,
        CASH,
        BRICK,
        BENCHMARK,
        INV,
        LEVEL,
        BUILD,
        JOB,
        HBPC, //HotBlackPC
        SHARES,
        MONITOR,
        YEAR,
        DELIVERY,
        PLAY_MUSIC,
        PLAY_INET,
        RATING,
        TURN_ON_PC, // Called as soon as power button is pressed
        DLC_ESPORTS_TEAM_A,
        DLC_ESPORTS_ALL_FRANCHISE,
        DLC_ESPORTS_TRAITOR,
        DLC_ESPORTS_GIFT,
        DLC_ESPORTS_BRONZE_WATCH,
        DLC_ESPORTS_SILVER_WATCH,
        DLC_ESPORTS_GOLD_WATCH,
        DLC_ESPORTS_SIGNED_GIFT,
        DLC_ESPORTS_SENT_EMOJIS,
        DLC_ESPORTS_LOST_MATCH,
        DLC_ESPORTS_TOP_LEAGUE,
        DLC_ESPORTS_HAPPY_COMPETITOR,
        DLC_ESPORTS_UNOCK_SECOND_WORKSHOP,
        DLC_ESPORTS_UNLOCK_THIRD_WORKSHOP,
        DLC_ESPORTS_COMPLETE_CEO_SIDE_JOB,
        DLC_ESPORTS_COMPLETE_ARENA_SET_UP_TIME,
        DLC_ESPORTS_COMPLETE_ARENA_DISASTER_TIME,
        DLC_ESPORTS_COMPLETE_NO_CHEAT,
    };

    void Awake()
    {
        bool loadedState = false;
        string filePath = SaveLoadSystem.s_saveDir + "/" + GetSaveNameForMode();

        //try to read from the achievements file
        try
        {
            if (File.Exists(filePath))
            {
                using (FileStream file = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    //open a stream and read the file into our static save location
                    BinaryFormatter bf = new BinaryFormatter();
                    bf.Binder = new AchievementStateBinder();
                    s_state = (AchievementState)bf.Deserialize(file);

                    //achievement file has read successfully
                    loadedState = true;
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("Failed to load Achievements State: {0}", e.ToString());
        }

        //if the state file was not loaded, default achievements to empty
        if (!loadedState)
        {
            s_state = new AchievementState();
            s_state.m_userID = m_kDefaultUserId;
        }

        //populate the table
        s_achievements = HTMLTableReader.GetContentsArray<AchievementDesc>(m_achievementDesc);
    }

    /// <summary>
    /// Get path to achievement save file for current game mode
    /// </summary>
    /// <returns></returns>
    static string GetSaveNameForMode()
    {
        if (GameController.Get() != null && GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            return s_dlcSportsFile;
        }
        else
        {
            return s_file;
        }
    }

    /// <summary>
    /// Reset all achievements - called from the options menu
    /// </summary>
	public static void ResetAll()
	{
        s_state = new AchievementState();
        s_state.m_userID = m_kDefaultUserId;

        if (GogGalaxyManager.StatsAndAchievements)
        {
            GogGalaxyManager.StatsAndAchievements.ResetStatsAndAchievements();
        }

        LocalSave();
	}

    /// <summary>
    /// Returns the completion state of the passed achievement desc.
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static bool IsCompleted(string id)
    {
        return s_state.m_completed.ContainsKey(id) && s_state.m_completed[id];
    }

    /// <summary>
    /// Returns progress of given achievement id. Note that this is not normalized (thus can be any value).
    /// To evaluate progress using this as a percentage, use: AchievementProgress / AchievementTarget
    /// </summary>
    /// <param name="id"></param>
    /// <returns></returns>
    public static int GetProgress(string id)
    {
        return !s_state.m_progress.ContainsKey(id) ? 0 : s_state.m_progress[id];
    }

    /// <summary>
    /// Whether or not hard mode is unlocked by level
    /// </summary>
    /// <returns></returns>
    public static bool IsHardModeUnlocked()
    {
        return GetProgress("LEVEL_5") >= CareerConstants.s_unlockHardModeLevel;
    }

    /// <summary>
    /// Return array of achievements read from the static html table.
    /// Typically just used to build GUI lists - e.g. the List Achievements page.
    /// </summary>
    /// <returns></returns>
    public static IEnumerable<AchievementDesc> GetAchievements()
    {
        foreach(AchievementDesc desc in s_achievements)
            yield return desc;
    }

    /// <summary>
    /// Returns a filtered array of achievements by ignore's flagged in achievements.asset to ignore certain
    /// modes and game state (i.e. complete achievements).
    /// </summary>
    /// <param name="trig"></param>
    /// <returns></returns>
	public static IEnumerable<AchievementDesc> GetAchievements(Trigger trig)
	{
		return s_achievements == null ? new AchievementDesc[0] : s_achievements.Where(x => x.m_trigger == trig && CanActivate(x));
	}

    /// <summary>
    /// Resets the given achievement by id
    /// </summary>
    /// <param name="id"></param>
	public static void Reset(string id)
	{
		s_state.m_progress[id] = 0;
		s_state.m_completed[id] = false;
	}

    /// <summary>
    /// Check achievemnts that apply to OnPC - PCs that are complete and can be turned on
    /// </summary>
    /// <param name="comp"></param>
    public static void OnPC(Case caseC, ComputerSave comp)
    {
		string missing;
		bool complete = comp.CheckStatus(out missing);
        bool officePC = IsOfficePC(caseC);

		foreach (AchievementDesc desc in GetAchievements(Trigger.PC))
		{
			if (!desc.m_incompletePC && !complete)
				continue;

            //if achievement can only apply to office chassis and this isn't one, skip it
            if (desc.m_officePCOnly && !officePC)
                continue;


			SetProgress(desc, desc.EvaluatePC(comp));
		}
    }

    public static void OnTurnOnPC(Case caseC, ComputerSave comp)
    {
        string missing;
        bool complete = comp.CheckStatus(out missing);
        bool officePC = IsOfficePC(caseC);

        foreach (AchievementDesc desc in GetAchievements(Trigger.TURN_ON_PC))
        {
            if (!desc.m_incompletePC && !complete)
                continue;

            //if achievement can only apply to office chassis and this isn't one, skip it
            if (desc.m_officePCOnly && !officePC)
                continue;


            SetProgress(desc, desc.EvaluateTurnOnPC(comp));
        }
    }


    /// <summary>
    /// Keep track of how many times the player has encountered a blue screen
    /// </summary>
    /// <param name="count"></param>
	public static void OnBSOD(int count)
	{
		foreach (AchievementDesc desc in GetAchievements(Trigger.BSOD))
			SetProgress(desc, count);
	}

    /// <summary>
    /// Check and see how many times the player had used the skip day button.
    /// </summary>
    /// <param name="count"></param>
    public static void OnSkipDay(int count)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.SKIP_DAY))
            SetProgress(desc, count);
    }    

    /// <summary>
    /// Track how much money the player has
    /// </summary>
    /// <param name="minCash"></param>
    /// <param name="cash"></param>
	public static void OnCash(int minCash, int cash)
	{
		foreach(AchievementDesc desc in GetAchievements(Trigger.CASH))
			SetProgress(desc, desc.EvaluateCash(minCash, cash));
	}

    /// <summary>
    /// Track players inventory (what GPUs remain, etc...)
    /// 
    /// </summary>
    /// <param name="inv"></param>
	public static void OnInventory(List<PartInstance> inv)
	{
		foreach(AchievementDesc desc in GetAchievements(Trigger.INV))
			SetProgress(desc, desc.EvaluateInventory(inv));
	}

    /// <summary>
    /// Achievements based just on what level the player has.
    /// </summary>
    /// <param name="level"></param>
	public static void OnLevel(int level)
	{
		foreach(AchievementDesc desc in GetAchievements(Trigger.LEVEL))
			SetProgress(desc, (level + 1));
	}

    /// <summary>
    /// Track what the player has built. Achievements whose param matches
    /// the built item are completed.
    /// </summary>
    /// <param name="item"></param>
	public static void OnBuild(string item)
	{
		foreach(AchievementDesc desc in GetAchievements(Trigger.BUILD))
			SetProgress(desc, desc.m_param == item ? 1 : 0);
	}

    /// <summary>
    /// Track how many jobs the player has completed. The highest total
    /// reported so far is kept.
    /// </summary>
    /// <param name="totalCompleted"></param>
	public static void OnJobComplete(int totalCompleted)
	{
		s_state.m_jobsCompleted = Mathf.Max(s_state.m_jobsCompleted, totalCompleted);

		foreach(AchievementDesc desc in GetAchievements(Trigger.JOB))
			SetProgress(desc, s_state.m_jobsCompleted);
	}

    /// <summary>
    /// Track player star ratings. Progress is made when the rating
    /// reaches the achievement's IntParam.
    /// </summary>
    /// <param name="rating"></param>
    public static void OnStarRating(float rating)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.RATING))
            SetProgress(desc, rating >= desc.m_intParam ? 1 : 0);
    }


    /// <summary>
    /// Check Achievements that are specifically for the 'HotBlackPC' achievement.
    /// </summary>
    /// <param name="duration"></param>
    public static void OnHBPC(float duration)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.HBPC))
            SetProgress(desc, desc.EvaluateHBPC(duration));
    }
 
    /// <summary>
    /// Track total amount of shares the player owns.
    /// </summary>
    /// <param name="share"></param>
    public static void OnShares(int share)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.SHARES))
            SetProgress(desc, share);
    }

    /// <summary>
    /// Mark monitor achievements when a monitor is left unconnected.
    /// </summary>
    public static void OnUnconnectedMonitor()
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.MONITOR))
            SetProgress(desc, 1);
    }

    /// <summary>
    /// Track the year... just lets the player get to the next year >_<.
    /// </summary>
    /// <param name="year"></param>
    public static void OnYear(int year)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.YEAR))
            SetProgress(desc, year);
    }

    /// <summary>
    /// Track parts delivered.
    /// </summary>
    /// <param name="items"></param>
    public static void OnDelivery(int items)
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.DELIVERY))
            SetProgress(desc, items);
    }

    /// <summary>
    /// Track if the player is listening to their own music or to internet radio.
    /// </summary>
    /// <param name="userMusic"></param>
    public static void OnPlayMusic(bool userMusic)
    {
		foreach(AchievementDesc desc in GetAchievements(userMusic ? Trigger.PLAY_MUSIC : Trigger.PLAY_INET))
			SetProgress(desc, 1);
    }

    /// <summary>
    /// Everybody loves "cold soldering" - top achievement for sure...
    /// </summary>
    public static void OnBrickedCPU()
    {
        foreach(AchievementDesc desc in GetAchievements(Trigger.BRICK))
            SetProgress(desc, 1);
    }

    public static void DLCSetProgress(AchievementDesc ach, int val)
    {
        SetProgress(ach, val);
    }


    /// <summary>
    /// Wrapper over textual (achievement id) -> integer progress. SetProgress lets us set the achieved
    /// value for the achievement, which marks it completed (see Achievements.IsCompleted(...))
    /// once the value reaches the achievement's target.
    /// </summary>
    /// <param name="ach"></param>
    /// <param name="val"></param>
    static void SetProgress(AchievementDesc ach, int val)
    {
        // Init progress if nil
        if (!s_state.m_progress.ContainsKey(ach.m_id))
            s_state.m_progress[ach.m_id] = 0;

        if (val > s_state.m_progress[ach.m_id])
        {
            s_state.m_progress[ach.m_id] = val;

            if(val >= ach.m_target)
            {
                s_state.m_completed[ach.m_id] = true;
                if (GogGalaxyManager.StatsAndAchievements)
                {
                    GogGalaxyManager.StatsAndAchievements.SetAchievement(ach.m_id);
                }
            }

            LocalSave();
        }
    }

    /// <summary>
    /// Filters the readable html table (AchievementDesc's) by which ones shouldn't
    /// be evaluated/activated, given the game mode and completion state.
    /// </summary>
    /// <param name="ach"></param>
    /// <returns></returns>
	static bool CanActivate(AchievementDesc ach)
	{
		if (!ach.m_inFreebuild && GameController.Get().m_gameMode == GameMode.FREEBUILD)
			return false;

		if (!ach.m_inCareer && GameController.Get().m_gameMode == GameMode.CAREER)
			return false;

        if (!ach.m_inEsportsDLC && GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
            return false;

		if (IsCompleted(ach.m_id))
			return false;

		return true;
	}

    /// <summary>
    /// Evaluate PC state and determine if its the officepc or not, i.e. whether
    /// it sits on a shop computer bench.
    /// </summary>
    /// <param name="pc"></param>
    /// <returns></returns>
    static bool IsOfficePC(Case pc)
    {
        BenchSlot bench = pc.GetComponentInParent<BenchSlot>();
        return bench != null && bench.m_type == BenchSlot.Type.SHOP_COMPUTER;
    }

    /// <summary>
    /// Save the achievement state to the disk
    /// </summary>
    static void LocalSave()
    {
        try
        {
            string filePath = SaveLoadSystem.s_saveDir + "/" + GetSaveNameForMode();
            if (!Directory.Exists(Path.GetDirectoryName(filePath))) 
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
            
            using (FileStream file = new FileStream(filePath, FileMode.OpenOrCreate, FileAccess.Write, FileShare.ReadWrite))
            {
                //open a stream to write binary to and file and save
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(file, s_state);
            }
        }
        catch (IOException e)
        {
            if (e.Message != null)
                Debug.LogError("IOException: " + e.Message);
        }
    }
}
