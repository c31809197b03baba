/*
 * Saves the workshop scene to binary files in a relative Saves directory and rebuilds the scene
 * from them. Saving gathers bench computers, peripherals for each workshop, post-its, furniture,
 * player pose, decoration, notes and the video-wall index into the shared localSaveGame. It then
 * writes a header, that object and, in esports mode, the DLC progression to one stream in that
 * order. Loading reads the same sequence through a binder that limits which types may appear. The
 * scene slot arrays are sorted by root object name so their indices line up with the saved lists,
 * and furniture must be restored before RefreshSlots rescans them. LoadComputer and SaveComputer
 * convert between ComputerSave records and instantiated Case hierarchies, slot by slot.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using I2.Loc;
using Rewired;
using UnityEngine.SceneManagement;
using ElraTor;

public partial class SaveLoadSystem : MonoBehaviour
{
    /// <summary>
    /// Set to true by GetSaveGames when a listed file's header version is below
    /// kMinimumSaveVersion. This class only ever sets it and never clears it.
    /// </summary>
    public static bool s_invalidSaveGamesExist;

    // save with active decorations
    public const int kMinimumSaveVersion = 7;
    // save with custom inventory bench slots
    public const int kTheSwapSaveVersion = 10;
    // last save version
    public const int kCurrentSaveVersion = 666;

    // move to the camp happened in 1.7
    public const int kWorkshopMovedVersionMajor = 1;
    /// <summary>
    /// LoadGame passes these to IsAppVersionOlder: a save written by an app older than this
    /// major.minor keeps the scene's default player position instead of the saved one.
    /// </summary>
    public const int kWorkshopMovedVersionMinor = 7;

    /// <summary>
    /// Every save file name below is relative to s_saveDir. That directory is itself a relative
    /// path, so it resolves against the process's current directory.
    /// </summary>
    public static string s_freeBuildSaveName = "freebuild.binary";
    public static string s_autoSaveName = "auto.binary";
    public static string s_hardAutoSaveName = "autohard.binary";
    public static string s_eSportsDLCSaveName = "autoDLC1.binary";
    public static string s_saveDir = "Saves";

    /// <summary>
    /// Keeps Unity from serializing this live state with the component. It holds storage computers
    /// and other data across saves. CreateSaveGame writes straight into it, and LoadGame replaces
    /// it only after a load fully succeeds.
    /// </summary>
    [System.NonSerialized]
    public SaveGame localSaveGame = new SaveGame();

    /// <summary>
    /// Assigned in Start from WorkshopController.Get(). Every save and load step that touches the
    /// player, notes or decorations reads through it.
    /// </summary>
    [HideInInspector]
    public WorkshopController ctrl;

    /// <summary>
    /// Maps each WorkStation's bench ID to its peripheral slots. RefreshSlots rebuilds it, and
    /// Dictionary.Add throws if two stations in the scene share a bench ID.
    /// </summary>
    [HideInInspector]
    private Dictionary<PerifBenchID, PeripheralSlot[]> m_perifPerBench = new Dictionary<PerifBenchID, PeripheralSlot[]>();
    /// <summary>
    /// Holds only built bench slots, sorted by scene root name. Index i here matches index i in the
    /// saved computersOnBenches and computersPoweredOn lists.
    /// </summary>
    [HideInInspector]
    public BenchSlot[] benchSlots;
    /// <summary>
    /// Wall post-it slots only: slots attached to a bench and auction slots are left out. Sorted by
    /// root name so indices match the saved postItsOnBoard list.
    /// </summary>
    [HideInInspector]
    public PostItSlot[] postItSlots;
    /// <summary>
    /// Gathered and sorted once in Start, built or not, and never rescanned by RefreshSlots. Index
    /// i matches builtFurniture[i] in the save.
    /// </summary>
    [HideInInspector]
    public BuildFurniture[] furnitureSlots;
    [HideInInspector]
    public bool loadingFromStorage;
    [HideInInspector]
    public int loadStorageId;
    /// <summary>
    /// Numeric suffix used by GetUniqueSaveName. It starts at 1 and only ever grows while this
    /// component lives.
    /// </summary>
    [HideInInspector]
    public int lastId = 1;
    /// <summary>
    /// Shown by ShowSaveImage and hidden again by ToggleSavingText.
    /// </summary>
    public GameObject savingText;


    // We need to cache some info about each save's game mode, but they can't be serialized...
    public class SaveGameInfo
    {
        /// <summary>
        /// Pairs a listed file with its already-read header, so callers need not deserialize the
        /// file a second time.
        /// </summary>
        public FileInfo m_info;
        public SaveGameHeader m_header;
    }

    /// <summary>
    /// A lazy iterator: each header is read only as the caller enumerates, so
    /// s_invalidSaveGamesExist is only up to date once enumeration has passed the too-old files.
    /// Files are yielded newest first by last write time. A file whose header version is below
    /// kMinimumSaveVersion sets the flag instead of being yielded. Nothing is yielded when the
    /// directory is missing.
    /// </summary>
    public static IEnumerable<SaveGameInfo> GetSaveGames()
    {
        DirectoryInfo d = new DirectoryInfo(s_saveDir);
        if (d.Exists)
        {
            FileInfo[] f = d.GetFiles();
            // The name filter is case-sensitive. For example "save3.binary" is kept, while
            // "save3.binary.bak" backups made by LoadGame and any AchievementProgress file are
            // skipped.
            foreach (FileInfo fi in f.Where(x => !x.Name.Contains("AchievementProgress") && x.Name.EndsWith(".binary")).OrderByDescending(x => x.LastWriteTime))
            {
                // GetHeader never throws for unreadable files; it returns a fresh header, which is
                // then judged only by its version field.
                SaveGameHeader SGH = GetHeader(fi.FullName);
                if (SGH.m_version >= kMinimumSaveVersion)
                {
                    var saveGameInfo = new SaveGameInfo();
                    saveGameInfo.m_info = fi;
                    saveGameInfo.m_header = SGH;
                    yield return saveGameInfo;
                }
                else
                {
                    s_invalidSaveGamesExist = true;
                }
            }
        }
    }

    /// <summary>
    /// Only lets the game's own types, and the system's values and collections of them, be read from a save file.
    /// </summary>
    class SaveGameBinder : SerializationBinder
    {
        /// <summary>
        /// Rebuilds an assembly-qualified name and resolves it. A type that can't be found or fails
        /// IsSaveType aborts the whole Deserialize call with a SerializationException, which every
        /// caller in this class catches and logs.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsSaveType(type))
                throw new SerializationException("Unexpected type in save file: " + typeName);
            return type;
        }

        /// <summary>
        /// Recursive check. Arrays are judged by their element type. Types from SaveGame's
        /// assembly, primitives and string pass. A type in System.Collections.Generic passes only
        /// if all its generic arguments pass (&amp;&amp; binds tighter than ||). For example
        /// List&lt;int&gt; passes, and Dictionary&lt;int, PerifSaveData[]&gt; passes if
        /// PerifSaveData lives in the game assembly.
        /// </summary>
        static bool IsSaveType(Type type)
        {
            if (type.IsArray)
                return IsSaveType(type.GetElementType());
            return type.Assembly == typeof(SaveGame).Assembly || type.IsPrimitive || type == typeof(string)
                || type.Namespace == "System.Collections.Generic" && type.GetGenericArguments().All(IsSaveType);
        }
    }

    /// <summary>
    /// Reads only the first object of the file, which CreateSaveGame always writes as the header.
    /// Any deserialization error is logged with the file name, and an IOException such as a sharing
    /// conflict from FileShare.None is logged too. Either way a new empty SaveGameHeader is
    /// returned instead of throwing.
    /// </summary>
    public static SaveGameHeader GetHeader(string filename)
    {
        try
        {
            using (FileStream stream = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                BinaryFormatter bf = new BinaryFormatter();
                // Uses the same binder as LoadGame, so a file containing any disallowed type fails
                // here rather than being listed.
                bf.Binder = new SaveGameBinder();
                try
                {
                    return (SaveGameHeader)bf.Deserialize(stream);
                }
                catch (System.Exception e)
                {
                    Debug.LogError(e);
                    Debug.LogError("Cannot deserialize save file: " + stream.Name);
                }
            }
        }
        catch (IOException e)
        {
            if(e.Message != null)
            {
                Debug.LogError("IOException source: " + e.Message);
            }
        }

        return new SaveGameHeader();
    }

    /// <summary>
    /// Runs once when the component starts: fetches the controller, makes sure the save directory
    /// exists, then collects every furniture object in the scene. Sorting by root name gives a
    /// fixed order between sessions only while root names are unique. With duplicate names
    /// Array.Sort leaves the order of equals unspecified, so saved indices could map to different
    /// objects.
    /// </summary>
    void Start()
    {
        ctrl = WorkshopController.Get();

        if (!Directory.Exists(s_saveDir))
            Directory.CreateDirectory(s_saveDir);

        furnitureSlots = FindObjectsOfType<BuildFurniture>();
        Array.Sort(furnitureSlots, delegate (BuildFurniture x, BuildFurniture y)
        {
            return GetSceneRootName(x).CompareTo(GetSceneRootName(y));
        });

        // Fills the bench, post-it and peripheral tables needed by the first save or load.
        RefreshSlots();
    }

    /// <summary>
    /// Rescans the scene. Because only built bench slots are kept, building or removing a bench
    /// shifts the indices of later benches. For that reason LoadGame calls this only after
    /// LoadFurnitureData. The peripheral table is cleared and refilled from every WorkStation
    /// found.
    /// </summary>
    public void RefreshSlots()
    {
        benchSlots = FindObjectsOfType<BenchSlot>().Where(x => x.IsBuilt).ToArray();
        Array.Sort(benchSlots, delegate (BenchSlot x, BenchSlot y)
        {
            return GetSceneRootName(x).CompareTo(GetSceneRootName(y));
        });
        postItSlots = FindObjectsOfType<PostItSlot>().Where(x => x.m_benchSlot == null && !x.m_isAuctionSlot).ToArray();
        Array.Sort(postItSlots, delegate (PostItSlot x, PostItSlot y)
        {
            return GetSceneRootName(x).CompareTo(GetSceneRootName(y));
        });

        m_perifPerBench.Clear();
        WorkStation[] currentWorkStations = FindObjectsOfType<WorkStation>().ToArray();

        foreach (WorkStation ws in currentWorkStations)
        {
            // Throws ArgumentException on a duplicate bench ID, leaving the table only partly
            // filled.
            m_perifPerBench.Add(ws.m_benchID, ws.m_peripheralSlots);
        }
    }

    public bool WasLoadedFromSave()
    {
        return m_loadedFromSave;
    }

    /// <summary>
    /// Climbs to the topmost transform and returns its name, the sort key for all slot arrays. For
    /// example, a slot under Workbench_02/Desk/Slot sorts as "Workbench_02".
    /// </summary>
    static string GetSceneRootName<T>(T child) where T : Component
    {
        Transform t = child.transform;
        while (t.parent)
            t = t.parent;
        return t.name;
    }

    /// <summary>
    /// Both callees check the game mode, so at most one of them writes. Career and esports go to
    /// the autosave, and freebuild goes to the freebuild file.
    /// </summary>
    public void SaveCurrentGame()
    {
        AutoSave();
        FreebuildSave();
    }

    /// <summary>
    /// Writes the mode's autosave with the scene name forced. A forced scene also makes
    /// SavePlayerData drop whatever the player carries. The scrub flag resets benches, storage,
    /// post-its, furniture and decoration in the written data.
    /// </summary>
    public void SaveCurrentGameForDLC(string _forceSavedSceneName, bool _scrubSaveForReset = false)
    {
        string autoSaveName = GetAutoSaveFileName(GameController.Get().m_gameMode, CareerStatus.GetState().m_isHardMode);
        CreateSaveGame(autoSaveName, _forceSavedSceneName, _scrubSaveForReset);
    }

    /// <summary>
    /// Only career and esports modes autosave. The file is picked by GetAutoSaveFileName, so
    /// hard-mode career gets its own file.
    /// </summary>
    public void AutoSave()
    {
        if (GameController.Get().m_gameMode == GameMode.CAREER || GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            string autoSaveName = GetAutoSaveFileName(GameController.Get().m_gameMode, CareerStatus.GetState().m_isHardMode);
            CreateSaveGame(autoSaveName);
        }
    }

    public void FreebuildSave()
    {
        // Skipped entirely while the player carries something, so no freebuild save is made
        // mid-carry.
        if (GameController.Get().m_gameMode == GameMode.FREEBUILD && WorkshopController.Get().GetCarriedTransform() == null)
            CreateSaveGame(s_freeBuildSaveName);
    }

    /// <summary>
    /// An empty name gets a generated unique one with a prefix chosen by mode; any other mode logs
    /// an error and falls back to "save". Returns the full relative path that CreateSaveGame
    /// produced.
    /// </summary>
    public string CareerSave(string filename)
    {
        if (filename == string.Empty)
        {
            string root;

            switch (GameController.Get().m_gameMode)
            {
                case GameMode.CAREER: root = "save"; break;
                case GameMode.DLC_ESPORTS: root = "ESports_save"; break;
                default: Debug.LogError("GameMode has no unique save name: " + GameController.Get().m_gameMode); root = "save"; break;
            }

            filename = GetUniqueSaveName(root);
        }

        return CreateSaveGame(filename);
    }

    /// <summary>
    /// Tries successive numbers until no such file exists in s_saveDir. For example, with lastId 1
    /// and save1 and save2 present, it returns "save3.binary" and leaves lastId at 4.
    /// </summary>
    string GetUniqueSaveName(string root)
    {
        string name = string.Empty;

        do
        {
            name = root + lastId + ".binary";
            lastId++;
        } while (File.Exists(s_saveDir + "/" + name));

        return name;
    }

    /// <summary>
    /// Builds the header, collects scene state into localSaveGame, optionally scrubs it, then
    /// writes header, save and esports progression in that order. LoadGame and RenameSaveGame read
    /// in that same order. Write errors are logged and swallowed, and the returned path is set
    /// regardless.
    /// </summary>
    private string CreateSaveGame(string filename, string _forceOverrideScene = "", bool _scrubSaveForReset = false)
    {
        SaveGameHeader header = new SaveGameHeader();
        // On failure the header keeps -1 for both version parts, which IsAppVersionOlder later
        // treats as older than any real version.
        if (!ParseAppVersion(out header.m_appVersionMajor, out header.m_appVersionMinor))
        {
            Debug.LogError("Couldn't get the App Version for the save file");
        }

        bool forceOverridingScene = false;
        if (!string.IsNullOrEmpty(_forceOverrideScene))
        {
            forceOverridingScene = true;
        }

        header.m_version = kCurrentSaveVersion;
        header.m_gameMode = GameController.Get().m_gameMode;
        // LoadGame compares this scene name with the workshop being loaded. A forced name that
        // doesn't match means the saved player position is not restored.
        if( forceOverridingScene )
            header.m_scene = _forceOverrideScene;
        else
            header.m_scene = SceneManager.GetActiveScene().name;
        header.m_saveName = GetFinalSaveName(CareerStatus.Get().GenerateProgressSummary());
        header.m_cash = CareerStatus.Get().GetCash();
        header.m_kudos = CareerStatus.Get().GetKudos();

        SaveGame sg = new SaveGame();
        List<string> workbenchPCs = new List<string>();

        // sg now refers to the live localSaveGame itself. The collectors below and any scrub
        // therefore change the running state, and storage computers already held there are written
        // as they are.
        sg = localSaveGame;

        // Must run first: it fills workbenchPCs, which ends up in the header.
        SaveComputersData(sg, workbenchPCs);
        SavePeripheralsData(sg);
        SavePostItsData(sg);
        SaveFurnitureData(sg);
        SavePlayerData(sg, forceOverridingScene);
        SaveDecorationData(sg);
        SaveNotesData(sg);
        SaveVideoWallWallpaper(sg);

        // Scrubbing keeps the bench lists the same length as benchSlots. Each workbench gets a
        // freshly generated office prebuild marked powered on, and every other bench type gets an
        // empty ComputerSave marked off. Storage is cleared in the live localSaveGame too, as are
        // peripherals for all workshops, post-its, furniture and the decoration.
        if (_scrubSaveForReset)
        {
            // We might want to move some of this info to somewhere generic.
            // So we don't have to fix it up in every place we want to call it from.
            workbenchPCs.Clear();

            sg.computersInStorage.Clear();

            sg.computersOnBenches.Clear();
            sg.computersPoweredOn.Clear();
            sg.carryingComputer = null;
            for (int i = 0; i < benchSlots.Length; ++i)
            {
                if (benchSlots[i].m_type == BenchSlot.Type.WORKBENCH)
                {
                    sg.computersOnBenches.Add(CareerDesc.GetPreBuild("office").GenerateComputer());
                    sg.computersPoweredOn.Add(true);
                }
                else
                {
                    sg.computersOnBenches.Add(new ComputerSave());
                    sg.computersPoweredOn.Add(false);
                }
            }

            sg.perifsOnBenches.Clear();
            sg.postItsOnBoard.Clear();
            sg.builtFurniture.Clear();
            sg.m_activeDecoration = PCBS.DecorationID.None;
        }

        // Taken after the scrub, so the hard-mode flag in the header always comes from the current
        // career state.
        sg.careerState = CareerStatus.GetState();
        header.m_hardMode = sg.careerState.m_isHardMode;

        header.m_workbenchPCs = workbenchPCs.ToArray();

        // The file name may contain subfolders. For example "sub/x.binary" makes
        // Path.GetDirectoryName return Saves/sub, which is created if it's missing.
        string fullPath = s_saveDir + "/" + filename;
        string directory = Path.GetDirectoryName(fullPath);
        if (!Directory.Exists(directory))
        {
            Directory.CreateDirectory(directory);
        }

        try
        {
            // FileMode.Create truncates an existing file of that name before writing.
            using (FileStream file = new FileStream(fullPath, FileMode.Create, FileAccess.ReadWrite, FileShare.None))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Serialize(file, header);
                bf.Serialize(file, sg);
                if (header.m_gameMode == GameMode.DLC_ESPORTS)
                {
                    // Stamps the progression with the current version number before writing.
                    // LoadGame checks this number to decide whether easy-mode data needs fixing
                    // up.
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateVersionNumber();
                    bf.Serialize(file, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression);
                }
                file.Flush();
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        // Recorded even if the write above threw, because the exception is only logged.
        LevelLoadPersistency.Instance.SaveName = s_saveDir + "/" + filename;

        return LevelLoadPersistency.Instance.SaveName;
    }

    /// <summary>
    /// Replaces both lists with one entry per bench slot, in benchSlots order. A slot counts as
    /// powered on only when its WorkStation has a VirtualComputer child that reports being in the
    /// OS. If the slot has no WorkStation parent, vcomp stays null and the flag is false.
    /// </summary>
    private void SaveComputersData(SaveGame s, List<string> workbenchPCs)
    {
        s.computersOnBenches = new List<ComputerSave>();
        s.computersPoweredOn = new List<bool>();

        for (int i = 0; i < benchSlots.Length; ++i)
        {
            s.computersOnBenches.Add(benchSlots[i].GetComputer());

            WorkStation ws = benchSlots[i].GetComponentInParent<WorkStation>();
            VirtualComputer vcomp = (ws) ? ws.GetComponentInChildren<VirtualComputer>() : null;

            s.computersPoweredOn.Add(vcomp && vcomp.InOS());

            //store PC instanceIDs to be used for highest PC score mode detection
            if (benchSlots[i].m_type == BenchSlot.Type.WORKBENCH)
            {
                // Only workbench slots add an entry: the case part ID, or an empty string when the
                // bench has no case. The index i is safe to read here because the entry was added
                // just above.
                workbenchPCs.Add((s.computersOnBenches[i].caseID == null) ? string.Empty : s.computersOnBenches[i].caseID.GetPartId());
            }
        }
    }

    /// <summary>
    /// Collects every occupied peripheral slot across all scanned benches and stores the list under
    /// the current workshop's ID. That replaces this workshop's earlier entry and leaves entries
    /// for other workshops untouched.
    /// </summary>
    void SavePeripheralsData(SaveGame s)
    {
        List<PerifSaveData> perifsOnBench = new List<PerifSaveData>();
        PerifSaveData perifData;
        perifData = new PerifSaveData();

        foreach (KeyValuePair<PerifBenchID, PeripheralSlot[]> bench in m_perifPerBench)
        {
            foreach (PeripheralSlot curSlot in bench.Value)
            {
                if (curSlot && curSlot.GetPeripheral())
                {
                    //Create save data structure and save to list
                    perifData.m_benchID = bench.Key;
                    perifData.m_slotType = curSlot.Type;
                    perifData.m_perifPath = curSlot.GetPeripheral().AssetPath;
                    perifData.m_LEDConfig = curSlot.GetPeripheral().m_LEDConfig;
                    perifsOnBench.Add(perifData);
                }
            }
        }

        // Created on first use. Afterwards entries accumulate per workshop ID across saves.
        if (s.perifsOnBenches == null)
        {
            s.perifsOnBenches = new Dictionary<int, PerifSaveData[]>();
        }

        // Save the peripherals for our current workshop (then hopefully we can restore these later)
        {
            int currentWorkshopId = PCBS.Singleton<PCBS.WorkshopManager>.Instance.GetCurrentWorkshop().id;

            if (s.perifsOnBenches.ContainsKey(currentWorkshopId))
            {
                s.perifsOnBenches[currentWorkshopId] = perifsOnBench.ToArray();
            }
            else
            {
                s.perifsOnBenches.Add(currentWorkshopId, perifsOnBench.ToArray());
            }
        }
    }

    /// <summary>
    /// Stores one job ID per slot index. A zero entry is read back as an empty slot by
    /// LoadPostItsData.
    /// </summary>
    void SavePostItsData(SaveGame s)
    {
        s.postItsOnBoard = new List<int>();

        for (int i = 0; i < postItSlots.Length; ++i)
            s.postItsOnBoard.Add(postItSlots[i].GetJobId());
    }

    /// <summary>
    /// One built flag per furniture index. Loading only builds flagged entries and never tears any
    /// down.
    /// </summary>
    void SaveFurnitureData(SaveGame s)
    {
        s.builtFurniture = new List<bool>();

        for (int i = 0; i < furnitureSlots.Length; ++i)
            s.builtFurniture.Add(furnitureSlots[i].IsBuilt());
    }

    /// <summary>
    /// With a forced scene the carried computer and post-it are dropped, and 0 means no post-it.
    /// Position and mouse-look angles are saved in every case.
    /// </summary>
    void SavePlayerData(SaveGame s, bool _clearCarriedItems)
    {
        if (_clearCarriedItems)
        {
            s.carryingComputer = null;
            s.carryingPostIt = 0;
        }
        else
        {
            s.carryingComputer = ctrl.GetCarriedComputer();
            PostIt carriedPostIt = ctrl.GetCarriedPostIt();
            s.carryingPostIt = carriedPostIt ? carriedPostIt.GetJob().GetId() : 0;
        }

        Vector3 playerPos = ctrl.PlayerController.transform.position;
        MouseLook mouseLook = ctrl.PlayerController.MouseLook;

        s.posX = playerPos.x;
        s.posY = playerPos.y;
        s.posZ = playerPos.z;
        s.rotX = mouseLook.rotationX;
        s.rotY = mouseLook.rotationY;
    }

    /// <summary>
    /// The first non-null switch that is active and not None wins. If switches exist but none
    /// qualifies, None is stored. With no switches at all, the previously stored decoration is left
    /// as it was.
    /// </summary>
    private void SaveDecorationData(SaveGame s)
    {
        DecorationSwitch[] decoSwitches = ctrl.m_decorationSwitches;
        if (decoSwitches.Length > 0 )
        {
            for(int i = 0; i < decoSwitches.Length; ++i)
            {
                DecorationSwitch deco = decoSwitches[i];
                if( deco != null && 
                    deco.IsDecorationActive() && 
                    deco.m_id != PCBS.DecorationID.None )
                {
                    s.m_activeDecoration = deco.m_id;
                    return;
                }
            }
            s.m_activeDecoration = PCBS.DecorationID.None;
        }
    }

    /// <summary>
    /// Flags are only OR'd in here, never cleared, so once set in localSaveGame they stay set for
    /// later saves.
    /// </summary>
    private void SaveNotesData(SaveGame s)
    {
        s.m_notes = ctrl.NotesAppCloud.Notes;

        if( ctrl.NotesAppCloud.WelcomeNoteCreated )
        {
            s.m_flags |= SaveGameFlags.WelcomeNoteCreated;
        }

        if (WorkshopUI.m_inventory.EverInteractedWithPanelSwitcher)
        {
            s.m_flags |= SaveGameFlags.EverInteractedWithInventoryPanelSwitcher;
        }
    }

    private void SaveVideoWallWallpaper(SaveGame s)
    {
        s.m_videoWallWallpaper = ctrl.VideoWallWallpaperIndex;
    }

    /// <summary>
    /// Snapshots the case with SaveComputer before destroying it. Unity's Destroy takes effect at
    /// the end of the frame.
    /// </summary>
    public void AddComputerToStorage(Case caseToAdd, ComputerCareerStatus status)
    {
        ComputerSave saveToAdd = SaveComputer(caseToAdd, status);
        localSaveGame.computersInStorage.Add(saveToAdd);
        Destroy(caseToAdd.gameObject);
    }

    /// <summary>
    /// Returns the new entry's index. Later removals from the list shift the indices of entries
    /// after it.
    /// </summary>
    public int AddComputerToStorage(ComputerSave computer)
    {
        localSaveGame.computersInStorage.Add(computer);
        return localSaveGame.computersInStorage.Count - 1;
    }

    /// <summary>
    /// Searches storage first, then bench slots, matching on job ID. Returns null if neither holds
    /// that job's computer.
    /// </summary>
    public ComputerSave GetComputerForJob(Job job)
    {
        foreach (ComputerSave save in localSaveGame.computersInStorage)
        {
            if (save.m_status.jobID == job.GetId())
                return save;
        }
        foreach (BenchSlot bs in benchSlots)
        {
            if (bs.m_status.jobID == job.GetId())
                return bs.GetComputer();
        }
        return null;
    }

    /// <summary>
    /// Returns the index in computersInStorage of the first computer for the job, or -1.
    /// </summary>
    public int GetComputerStorageIDForJob(Job job)
    {
        if (localSaveGame.computersInStorage.Count > 0)
        {
            for (int i = 0; i < localSaveGame.computersInStorage.Count; ++i)
            {
                if (localSaveGame.computersInStorage[i].m_status.jobID == job.GetId())
                    return i;
            }
        }

        return -1;
    }

    /// <summary>
    /// Returns the index into benchSlots of the first slot whose status has the job, or -1.
    /// </summary>
    public int GetBenchSlotIDForJob(Job job)
    {
        for (int i = 0; i < benchSlots.Length; ++i)
        {
            if (benchSlots[i].m_status.jobID == job.GetId())
                return i;
        }

        return -1;
    }

    public void RemoveJobComputer(Job job)
    {
        // Removes the job's computer from storage and from any bench, then empties every wall
        // post-it slot showing that job.
        RemoveComputer(x => x.m_status.jobID == job.GetId());
        foreach (PostItSlot psi in postItSlots)
            if (psi.GetJobId() == job.GetId())
                psi.Clear();
    }

    /// <summary>
    /// Removes every matching storage entry and destroys each bench computer that matches. The
    /// predicate gets whatever GetComputer returns for each bench slot, empty ones included, so it
    /// must cope with those values.
    /// </summary>
    public void RemoveComputer(Predicate<ComputerSave> pred)
    {
        localSaveGame.computersInStorage.RemoveAll(pred);
        foreach (BenchSlot bs in benchSlots)
        {
            if (pred(bs.GetComputer()))
                bs.DestroyComputer();
        }
    }

    public void PickupComputerFromStorage(ComputerSave computer)
    {
        // Builds the case under the main camera and hands it to the controller with its status.
        // Only then is the entry removed from storage by reference.
        ctrl.PickUpCase(LoadComputer(computer, ctrl.PlayerController.MainCamera.transform), computer.m_status);
        localSaveGame.computersInStorage.Remove(computer);
    }

    /// <summary>
    /// Set at the very start of LoadGame, so it stays true even when loading fails.
    /// </summary>
    private bool m_loadedFromSave = false;
    /// <summary>
    /// Reads header, save and, for esports, progression in the order CreateSaveGame wrote them. The
    /// game mode is set from the header before the rest is read. Restoration then runs in a fixed
    /// order. Any exception logs and shows a localized message box whose button loads the Menu_V2
    /// scene. Steps finished before the failure are not undone.
    /// </summary>
    public void LoadGame(string name)
    {
        m_loadedFromSave = true;

        SaveGameHeader header;
        SaveGame sg;

        try
        {
            using (FileStream file = new FileStream(name, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                var bf = new BinaryFormatter();
                bf.Binder = new SaveGameBinder();
                header = (SaveGameHeader)bf.Deserialize(file);
                GameController.Get().m_gameMode = header.m_gameMode;
                sg = (SaveGame)bf.Deserialize(file);
                if (header.m_gameMode == GameMode.DLC_ESPORTS)
                {
                    var progression = (EsportsStoryDLC.EsportsProgression)bf.Deserialize(file);
                    if (progression != null)
                    {
                        // Progression from before version 7, or without easy-mode data, is
                        // repaired before it is installed into the DLC singleton.
                        if (progression.VersionNumber < 7 || progression.EasyModeData == null)
                        {
                            progression.FixUpEasyModeData();
                        }
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.SetProgression(progression);
                    }
                }
            }

            // An older-format save is copied to name.bak, overwriting any earlier backup. The save
            // file itself isn't rewritten here; it changes only at the next save. The .bak copy is
            // excluded from GetSaveGames by its extension.
            if (header.m_version < kCurrentSaveVersion)
            {
                // keep a backup of the original save
                string backup = name + ".bak";
                File.Copy(name, backup, true);
            }

            // The career state gets the save version so it can apply its own conversions.
            CareerStatus.SetState(sg.careerState, header.m_version);
            // The player position is restored only when all three hold: the save is at least
            // kTheSwapSaveVersion, its scene is the workshop being loaded, and the writing app was
            // not older than 1.7. For example, a header with app version 1.6 fails the last test,
            // so the player keeps the scene's start position.
            if (header.m_version >= kTheSwapSaveVersion && header.m_scene == PCBS.Singleton<PCBS.WorkshopManager>.Instance.WorkshopToLoad && (!IsAppVersionOlder(header, kWorkshopMovedVersionMajor, kWorkshopMovedVersionMinor)))
            {
                ctrl.PlayerController.transform.SetPositionAndRotation(new Vector3(sg.posX, sg.posY, sg.posZ), ctrl.PlayerController.transform.rotation);
                if (header.m_version >= 2)
                {
                    ctrl.PlayerController.MouseLook.rotationX = sg.rotX;
                    ctrl.PlayerController.MouseLook.rotationY = sg.rotY;
                }

                // In esports the workshop spawn point then replaces the position just restored.
                if (header.m_gameMode == GameMode.DLC_ESPORTS)
                {
                    var spawn = SceneOnlySingleton<EsportsStoryDLC>.Instance.GetSpawnPosition(EsportsSpawnPosition.SpawnPosType.WORKSHOP);
                    ctrl.TeleportPlayer(spawn);
                }
            }

            //Furniture must be loaded *before* RefreshSlots, because reasons (something about furniture parenting changing)
            LoadFurnitureData(sg);

            // The bench and post-it arrays are rescanned only now, after furniture has been built,
            // so their indices reflect the restored layout.
            RefreshSlots();

            // Saves older than kTheSwapSaveVersion carry no peripheral data to restore.
            if (header.m_version >= kTheSwapSaveVersion)
            {
                LoadPeripheralsData(sg);
            }
            LoadComputersData(sg, header);
            LoadPostItsData(sg);
            LoadPlayerData(sg, header);
            LoadDecorationData(sg);
            LoadNotesData(sg);
            LoadVideoWallWallpaper(sg);

            //Fix for a conversion bug
            CareerStatus.Get().GetCalendar().FixForVersion(header.m_version);

            // The light switch follows the career state's light flag. A scene without a switch
            // only logs a warning.
            LightSwitch lightSwitch = FindObjectOfType<LightSwitch>();
            if (lightSwitch != null)
                lightSwitch.SetOn(CareerStatus.Get().IsLightOn());
            else
                Debug.LogWarning("SaveLoadSystem:LoadGame:Unable to find a LightSwitch. Probably missing in the scene?");

            CalendarWidget[] cw = FindObjectsOfType<CalendarWidget>();
            if (cw == null)
                Debug.LogWarning("SaveLoadSystem:LoadGame:Unable to find any CalendarWidget. Probably missing in the scene?");
            foreach (CalendarWidget cal in cw)
                cal.FocusToday();

            // Replaced only after every step above succeeds. A failed load keeps the previous
            // localSaveGame.
            localSaveGame = sg;
        }
        catch (System.Exception e)
        {
            Debug.LogError(e);
            {
                string title = ScriptLocalization.Menu.LoadErrorTitle;
                string body = string.Format(ScriptLocalization.Menu.LoadErrorBody, name);
                MessageBox.Show(title, body, () => { UnityEngine.SceneManagement.SceneManager.LoadScene("Menu_V2"); });
            }
        }
    }

    /// <summary>
    /// Builds each flagged furniture by index. Indices past furnitureSlots, or null entries, are
    /// skipped, and unflagged furniture is left as it is.
    /// </summary>
    void LoadFurnitureData(SaveGame s)
    {
        for (int i = 0; i < s.builtFurniture.Count; ++i)
            if (s.builtFurniture[i])
            {
                if (i < furnitureSlots.Length && furnitureSlots[i] != null) //This shouldn't happen, but has happened. Probably someone did a bad IDE to scene change
                    furnitureSlots[i].DoBuild();
            }
    }

    /// <summary>
    /// Applies version fixes to storage computers, then walks the saved bench list by index. In
    /// esports, indices with no matching bench slot are skipped and logged if they held a case.
    /// Other modes expect benchSlots to have an entry for every saved index.
    /// </summary>
    void LoadComputersData(SaveGame s, SaveGameHeader header)
    {
        foreach (ComputerSave save in s.computersInStorage)
        {
            save.FixForAllVersions(header);
        }

        for (int i = 0; i < s.computersOnBenches.Count; ++i)
        {
            if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS && (i >= benchSlots.Length || benchSlots[i] == null)) //This shouldn't happen, but has happened. Probably someone did a bad IDE to scene change
            {
                if (s.computersOnBenches[i] != null && s.computersOnBenches[i].caseID != null)
                {
                    Debug.LogWarning("SaveLoadSystem:LoadComputersData:Unable to find a benchSlot for this index. Possibly a badly a set-up scene? Check naming on all Workbenches: " + i);
                }
                continue;
            }
            //lame way on how to destroy a PC previously built, in case of loading a Save Game
            if (benchSlots[i].transform.childCount > 0)
            {
                Destroy(benchSlots[i].transform.GetChild(0).gameObject);
            }


            // Example: a version 4 career save with an empty workbench gets a generated office
            // prebuild, marked powered on.
            if (header.m_version < 5 && header.m_gameMode == GameMode.CAREER && benchSlots[i].m_type == BenchSlot.Type.WORKBENCH && s.computersOnBenches[i].caseID == null)
            {
                s.computersOnBenches[i] = CareerDesc.GetPreBuild("office").GenerateComputer();
                s.computersPoweredOn[i] = true;
            }

            if (s.computersOnBenches[i] != null)
            {
                s.computersOnBenches[i].FixForAllVersions(header);
                LoadComputerToSlot(s.computersOnBenches[i], benchSlots[i]);

                // Delivery slots are never powered on, whatever the saved flag says.
                if (s.computersPoweredOn != null && s.computersPoweredOn[i] && benchSlots[i].m_type != BenchSlot.Type.DELIVERY)
                {
                    benchSlots[i].AlreadyOn();
                }
            }
        }
    }

    /// <summary>
    /// Finds the entry for the current workshop and stops after it. Each saved peripheral is loaded
    /// into every slot on its bench whose type matches. A bench ID missing from the scene logs a
    /// warning and is skipped.
    /// </summary>
    void LoadPeripheralsData(SaveGame s)
    {
        int currentWorkshopId = PCBS.Singleton<PCBS.WorkshopManager>.Instance.GetCurrentWorkshop().id;
        {
            PerifBenchID currentBenchID = PerifBenchID.None;
            foreach (KeyValuePair<int, PerifSaveData[]> workshop in s.perifsOnBenches)
            {
                if (workshop.Key == currentWorkshopId)
                {
                    foreach (PerifSaveData perifSave in workshop.Value)
                    {
                        currentBenchID = perifSave.m_benchID;
                        if (m_perifPerBench.Keys.Contains(currentBenchID))
                        {
                            foreach (PeripheralSlot ps in m_perifPerBench[currentBenchID])
                            {
                                if (ps && ps.Type == perifSave.m_slotType)
                                {
                                    ps.LoadPeripheral(perifSave);
                                }
                            }
                        }
                        else
                        {
                            Debug.LogWarning("SaveLoadSystem:LoadPeripheralsData:Unable to find this benchID, possibly a badly set-up scene? : " + currentBenchID);
                        }
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Each slot with a saved index is cleared, then gets a post-it only for a non-zero job ID.
    /// Slots beyond the saved count are left untouched, and saved indices with no slot are logged
    /// and skipped.
    /// </summary>
    void LoadPostItsData(SaveGame s)
    {
        for (int i = 0; i < s.postItsOnBoard.Count; ++i)
        {
            if (i >= postItSlots.Length || postItSlots[i] == null)
            {
                Debug.LogWarning("SaveLoadSystem:LoadPostItsData:Unable to find a postItSlots for this index. Possibly a badly a set-up scene? : " + i);
                continue;
            }
            postItSlots[i].Clear();

            if (s.postItsOnBoard[i] != 0)
            {
                ctrl.SpawnJobPostItAtSlot(CareerStatus.Get().GetJob(s.postItsOnBoard[i]), postItSlots[i]);
            }
        }
    }

    /// <summary>
    /// A carried computer is version-fixed, built with no parent and handed back to the player. A
    /// non-zero post-it job ID respawns the carried post-it.
    /// </summary>
    void LoadPlayerData(SaveGame s, SaveGameHeader header)
    {
        if (s.carryingComputer != null)
        {
            s.carryingComputer.FixOldVersions(header.m_version);
            ctrl.PickUpCase(LoadComputer(s.carryingComputer, null), s.carryingComputer.m_status);
        }

        if (s.carryingPostIt != 0)
        {
            ctrl.SpawnJobPostItCarried(CareerStatus.Get().GetJob(s.carryingPostIt));
        }
    }

    /// <summary>
    /// Only the slot's first child is destroyed, and Destroy is deferred, so the old object still
    /// exists for the rest of this frame while the new case is attached.
    /// </summary>
    public void LoadComputerToSlot(ComputerSave computerToLoad, BenchSlot slot, bool loadCables = true)
    {
        // lame way on how to destroy a PC previously built, in case of loading a save
        if (slot.transform.childCount > 0)
            Destroy(slot.transform.GetChild(0).gameObject);

        slot.SetCaseInSlot(LoadComputer(computerToLoad, slot.transform, loadCables), computerToLoad.m_status);
    }

    /// <summary>
    /// Hands the saved decoration ID to the controller; a null save is ignored.
    /// </summary>
    private void LoadDecorationData(SaveGame s)
    {
        if( s != null )
        {
            ctrl.SetDecoration(s.m_activeDecoration);
        }
    }

    /// <summary>
    /// Both flags are read from the same bit field that SaveNotesData sets, so a cleared bit
    /// restores false.
    /// </summary>
    private void LoadNotesData(SaveGame save)
    {
        bool welcomeNoteCreated = (save.m_flags & SaveGameFlags.WelcomeNoteCreated) != 0;
        ctrl.NotesAppCloud.SetDataFromSaveGame(save.m_notes, welcomeNoteCreated);

        WorkshopUI.m_inventory.EverInteractedWithPanelSwitcher = (save.m_flags & SaveGameFlags.EverInteractedWithInventoryPanelSwitcher) != 0;
    }

    /// <summary>
    /// Stores the index on the controller and shows it on the video wall when the scene has one.
    /// </summary>
    private void LoadVideoWallWallpaper(SaveGame s)
    {
        ctrl.VideoWallWallpaperIndex = s.m_videoWallWallpaper;
        JALNOVEX_VideoWall_Interactable vwall = FindObjectOfType<JALNOVEX_VideoWall_Interactable>();
        if (vwall != null)
        {
            vwall.PresentWallpaper(s.m_videoWallWallpaper);
        }
    }
    /*****************/
    /*DEBRUG START
    /*****************/
    public bool IsComputerBuildable(ComputerSave comp, out string reason)
    {
        // Builds a temporary copy under this object and checks it in order: physics collisions,
        // then all parts connected, then GPU fit on motherboard and case slots. Each failure
        // appends to reason. A save with no case returns false with only the default reason text.
        // The temporary case is destroyed immediately.
        bool isBuildable = false;
        reason = "is not a buildable PC, ";

        if (comp == null)
        {
            reason = "computer is null";
            return false;
        }

        Case caseC = LoadComputer(comp, base.transform, true);
        if (caseC)
        {
            isBuildable = !ComputerHasCollisions(caseC); //Shoud be the first thing to check...
            if (!isBuildable)
            {
                reason += "has components colliding ";
            }

            else
            {
                // LoadComputer set the case's m_computer to comp, and SaveComputer writes into
                // that same object, so the caller's ComputerSave is updated in place here.
                comp = SaveComputer(caseC, comp.m_status); //re-save the computer in case we made any connections with `ComputerHasCollisions` 

                if (comp.GetAllParts().Any(x => !x.IsConnected()))
                {
                    isBuildable = false;
                    reason += "not all components are connected ";
                }
            }


            if (isBuildable)
            {
                ComponentPC mb = caseC.motherboardSlot.GetComponent();
                if (mb)
                {
                    // Every GPU on the installed motherboard is tested against its own slot.
                    // Failures add one entry each to reason.
                    foreach (Slot gpuSlot in mb.GetComponent<Motherboard>().gpuSlots) //Little test to see em all GPUs in the case fits into the installled motherboard
                    {
                        ComponentPC curGPU = gpuSlot.GetComponent();
                        if (curGPU && !gpuSlot.CanInstallGPU(curGPU))
                        {
                            isBuildable = false;
                            reason += string.Format("GPU {0} doesn't fit in motherboard {1}, {2} slot", curGPU.name, mb.name, gpuSlot.name);
                        }
                    }
                }

                foreach (Slot gpuSlot in caseC.gpuSlots)
                {
                    if (gpuSlot)
                    {
                        ComponentPC curGPU = gpuSlot.GetComponent();
                        if (curGPU && !gpuSlot.CanInstallGPU(curGPU))
                        {
                            isBuildable = false;
                            reason += string.Format("{0} doesn't fit in {1} case GPU slot {2}", curGPU.name, caseC.name, gpuSlot.name);
                        }
                    }
                }
            }
            GameObject.DestroyImmediate(caseC.gameObject);
        }
        return isBuildable;
    }

    //Only used by debug view mode
    public List<Slot> PhysicsComputerHasCollidingParts(ComputerSave save)
    {
        // The case is not destroyed here, so the returned Slot references stay attached to a live
        // case under this object.
        List<Slot> collidingSlots = new List<Slot>();
        Case caseC = LoadComputer(save, transform);
        if (caseC)
        {
            collidingSlots = ComputerHasCollidingParts(caseC);
        }
        return collidingSlots;
    }

    //Only used by debug view mode
    public bool PhysicComputerHasCollisions(ComputerSave save)
    {
        // Same physics check as IsComputerBuildable, but returns only the bool and destroys the
        // temporary case straight away.
        Case caseC = LoadComputer(save, transform, true);
        if (caseC)
        {
            bool hasColliders = ComputerHasCollisions(caseC);

            DestroyImmediate(caseC.gameObject);
            return hasColliders;
        }
        return false;
    }

    public List<Slot> ComputerHasCollidingParts(Case caseC)
    {
        List<Slot> caseWithCollision = new List<Slot>();
        if (caseC)
        {
            // Switches off automatic simulation, steps physics once by the fixed timestep so new
            // colliders report contacts, then turns it back on whatever its earlier setting was.
            Physics.autoSimulation = false;

            Physics.Simulate(Time.fixedDeltaTime);

            Physics.autoSimulation = true;

            caseWithCollision = caseC.GetComponentsColliding();
        }
        return caseWithCollision;
    }

    public bool ComputerHasCollisions(Case caseC)
    {
        if (caseC)
        {
            // Same single manual physics step as ComputerHasCollidingParts, then the case's own
            // collision flag is read.
            Physics.autoSimulation = false;

            Physics.Simulate(Time.fixedDeltaTime);

            Physics.autoSimulation = true;
            return caseC.HasComponentsColliding;
        }
        return false;
    }
    /*****************/
    /*DEBRUG END
    /*****************/
    public Case LoadComputer(ComputerSave computerToLoad, Transform parent, bool loadCables = true)
    {
        //Backwards Compatibility Fixing
        computerToLoad.OnAfterDeserialize();

        // Builds a full Case hierarchy from a save. Without a case ID it returns null, so callers
        // such as PickUpCase and SetCaseInSlot may receive null.
        if (computerToLoad.caseID == null)
            return null;

        // Created with no parent, then parts are installed in a set order: the motherboard comes
        // first because later steps use its slots, then case parts, PCI covers, PSU and pins.
        Case caseToLoadIn = PartsDatabase.InstantiatePart(computerToLoad.caseID, null).GetComponent<Case>();
        caseToLoadIn.m_computer = computerToLoad;
        InstallMotherboard(computerToLoad, caseToLoadIn);    //Install motherboard as we need to use its sockets to incorporate in motherboard parts into the case
        InstallCaseParts(computerToLoad, caseToLoadIn);  //Install all case based parts
        InstallPciCovers(computerToLoad, caseToLoadIn);
        InstallPSU(computerToLoad, caseToLoadIn);
        OpenPins(computerToLoad, caseToLoadIn);

        // The install steps destroy objects, and Unity's overloaded == reports destroyed
        // connectors as null, so stale entries are pruned here.
        caseToLoadIn.cablePointsInThisCase.RemoveAll(
            (PowerConnector x) =>
            {
                return x == null;
            });

        // Keeps local coordinates and then zeroes them, so the case sits exactly at the parent's
        // origin. A null parent leaves it at the world origin.
        caseToLoadIn.transform.SetParent(parent, false);
        caseToLoadIn.transform.localPosition = Vector3.zero;
        caseToLoadIn.transform.localRotation = Quaternion.identity;

        if (computerToLoad.pipesInstalled != null)
            foreach (WaterPipeSave s in computerToLoad.pipesInstalled)
                WaterPipe.CreateFromSave(caseToLoadIn, s);

        if (loadCables)
        {
            // Run the cable loading to completion right away, hooking cables together
            IEnumerator cableLoader = LoadCables(computerToLoad, caseToLoadIn);
            // Draining the enumerator runs every cable step now; the WaitForEndOfFrame values are
            // simply discarded, so cables exist before loops are loaded.
            while (cableLoader.MoveNext()) { }
        }
        caseToLoadIn.m_loops.Load(caseToLoadIn, computerToLoad);
        return caseToLoadIn;
    }

    void InstallMotherboard(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        // Without a motherboard ID nothing below runs, so CPU, cooler, RAM, USB and M.2 parts are
        // not installed either.
        if (computerToLoad.motherboardID != null)
        {
            //lame way on how to destroy a previously loaded Motherboard in case of loading a save
            if (caseToLoadIn.motherboardSlot.transform.childCount > 0)
                DestroyImmediate(caseToLoadIn.motherboardSlot.transform.GetChild(0).gameObject);

            ComponentPC motherboard = caseToLoadIn.motherboardSlot.InstantiatePart(computerToLoad.motherboardID, false);

            Motherboard motherboardScript = motherboard.GetComponent<Motherboard>();
            // PCI parts go onto the motherboard's GPU slots by the same index, last to first. The
            // motherboard must have at least as many GPU slots as the saved array.
            if (!computerToLoad.gpuSlotsInCase)
                for (var i = computerToLoad.pciSlots.Length - 1; i >= 0; --i)
                    if (computerToLoad.pciSlots[i] != null)
                        motherboardScript.gpuSlots[i].GetComponent<Slot>().InstantiatePart(computerToLoad.pciSlots[i], false);

            if (caseToLoadIn.pciScrewInheritor)
            {
                // The existing screw child is removed with a deferred Destroy, and a placeholder
                // PCI cover is installed in its place.
                Destroy(caseToLoadIn.pciScrewInheritor.transform.GetChild(0).gameObject); //get rid of the scews now
                caseToLoadIn.pciScrewInheritor.InstantiatePart(caseToLoadIn.pciScrewInheritor.GetPlaceholderPart(), false); //put placeholder pci cover to take the screw role
            }

            if (computerToLoad.cpuID != null)
            {
                CPU cpu = motherboardScript.cpuSlot.GetComponent<Slot>().InstantiatePart(computerToLoad.cpuID, false).GetComponent<CPU>();
                cpu.SetThermalPasteState(computerToLoad.thermalPasteApplied);
            }

            if (computerToLoad.cpuCoolerID != null)
            {
                //same destroy workaround, just in case :)
                if (motherboardScript.cpuCoolerSlot.transform.childCount > 0)
                    DestroyImmediate(motherboardScript.cpuCoolerSlot.transform.GetChild(0).gameObject);

                motherboardScript.cpuCoolerSlot.GetComponent<Slot>().InstantiatePart(computerToLoad.cpuCoolerID, false);
            }

            // These three use InstallSlots, so non-fitting parts go to inventory or, if tied to a
            // job, to a later free slot.
            InstallSlots(computerToLoad.ramSlots, motherboardScript.ramSlots);
            InstallSlots(computerToLoad.usbSlots, motherboardScript.usbSlots);
            InstallSlots(computerToLoad.m2Slots, motherboardScript.m2Slots);
        }
    }

    void InstallCaseParts(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        InstallCaseParts(computerToLoad.miscCaseSlots, caseToLoadIn.miscSlots);
        InstallCaseParts(computerToLoad.optionalCaseSlots, caseToLoadIn.optionalSlots);
        InstallSlots(computerToLoad.storageSlots, caseToLoadIn.storageSlots);
        InstallSlots(computerToLoad.caseFanSlots, caseToLoadIn.caseFanSlots);
        InstallSlots(computerToLoad.radiatorSlots, caseToLoadIn.radiatorSlots);
        InstallSlots(computerToLoad.reservoirSlots, caseToLoadIn.reservoirSlots);

        // If the case has a PCI-E slot then install them as motherboard slots were not mounted
        if (computerToLoad.gpuSlotsInCase)
        {
            InstallSlots(computerToLoad.pciSlots, caseToLoadIn.gpuSlots);
        }
    }

    /// <summary>
    /// Places source parts by matching index. An empty source returns at once and leaves existing
    /// children alone. Null and proxy parts are skipped. A part that doesn't fit its slot goes to a
    /// later pass if it has a job, and otherwise to the career inventory. Unassigned slots with
    /// non-proxy children are then cleared. Finally job parts try any free fitting slot.
    /// </summary>
    void InstallSlots(PartInstance[] sourceParts, Slot[] destinationSlots)
    {
        List<PartInstance> partsWithMissingSlots = new List<PartInstance>();

        if (sourceParts.Length == 0)
            return;
        bool[] slotsAssigned = new bool[destinationSlots.Length];

        // Only indices present in both arrays are visited. Example: four saved RAM sticks and two
        // slots handle entries 0 and 1; entries 2 and 3 are never reached.
        for (int i = 0; i < Mathf.Min(sourceParts.Length, destinationSlots.Length); ++i)
        {
            PartInstance part = sourceParts[i];
            if (part == null || part.IsProxy())
            {
                continue;
            }
            int foundSlot = -1;

            // False when the slot is null, which sends the part down the job or inventory path.
            bool slotFitsPart = destinationSlots[i] != null && destinationSlots[i].FitsSlot(part.GetPart());
            if ( GameController.IsElratorDLC() && !slotFitsPart && destinationSlots[i] != null )
            {
                // This would imply a wrong set up that would break the lesson.
                Debug.LogErrorFormat( "SaveLoadSystem:InstallSlots:This part [{0}] does not fit the slot [{1}] index [{2}], strange things will happen. MUST FIX.", part.GetPartId(), destinationSlots[i].m_slotType, i );
            }

            if (i < destinationSlots.Length && destinationSlots[i] != null && slotFitsPart != false)
            { //this is a fail-safe, just in case someone IDE'd the motherboard with less slots...
                foundSlot = i;
            }
            //DLC only: Part need to go to the Attic pile if not placed already on a slot after loading
            else if (part.GetJobId() != 0)
            {
                partsWithMissingSlots.Add(part);   // Easier than to create a special "attic pile" mode for the slot loading loop.
            }
            else //we want to see what to do with the remaining parts to be placed on Slots since they can't fit, so we can't put them in the inventory while parsing all slots.
            {
                CareerStatus.Get().AddItemToInventory(part);
            }

            if (foundSlot != -1)
            {
                slotsAssigned[foundSlot] = true;
                // Every child is destroyed immediately, not only the first, before the saved part
                // is instantiated.
                while (destinationSlots[foundSlot] && destinationSlots[foundSlot].transform.childCount > 0) //Destory all children in the motherboard slots since IDEd slots in the scene might crate trouble
                    DestroyImmediate(destinationSlots[foundSlot].transform.GetChild(0).gameObject);

                destinationSlots[foundSlot].InstantiatePart(part, false);
            }
            else
            {
                Debug.LogWarningFormat("Couldn't find a slot for {0}", part.GetPartId());
            }

        }

        for (int i = 0; i < destinationSlots.Length; ++i)
        {
            // Runs after all placements: a slot left unassigned, such as one whose saved entry was
            // null or proxy, loses its non-proxy contents, while proxy placeholders stay.
            if (slotsAssigned[i] == false &&
                destinationSlots[i] &&
                destinationSlots[i].transform.childCount > 0 &&
                destinationSlots[i].GetComponent().m_isProxy == false)
            {
                // so we despawn objects that are in the wrong place
                while (destinationSlots[i] && destinationSlots[i].transform.childCount > 0) //Destory all children in the motherboard slots since IDEd slots in to the scene might crate trouble
                    DestroyImmediate(destinationSlots[i].transform.GetChild(0).gameObject);
            }
        }


        for (int i = 0; i < partsWithMissingSlots.Count; i++)
        {
            // Runs after the clearing pass, so slots emptied there are free for these parts.
            TryFixPartWithMissingSlot(partsWithMissingSlots[i], destinationSlots);
        }
    }


    /// <summary>
    /// Place a single part on the first available slot of it's kind.
    /// </summary>
    private void TryFixPartWithMissingSlot(PartInstance part, Slot[] destinationSlots)
    {
        // Asks for any slot of the same type.
        for (int j = 0; j < destinationSlots.Length; ++j)
        {
            // Takes the first non-null, empty slot that fits the part. If none exists the job is
            // unlocked instead.
            if (destinationSlots[j] != null
                && destinationSlots[j].GetComponent() == null
                && destinationSlots[j].FitsSlot(part.GetPart()))
            {
                destinationSlots[j].InstantiatePart(part, false);
                return;
            }
        }

        part.UnlockJob(); // Still allows to retrieve from the attic. But shouldn't happen.
    }

    // Temp: hack to fix some cases, but we should preferably fix it during save generation.
    void InstallCaseParts(bool[] saveSlots, Slot[] caseSlots)
    {
        // Only indices present in both arrays are used. A false entry uninstalls the slot's part.
        // A true entry on an empty slot gets the slot's placeholder part.
        for (int i = 0; i < Math.Min(saveSlots.Length, caseSlots.Length); ++i)
        {
            if (!saveSlots[i])
            {
                caseSlots[i].UninstallAfterLoad();
            }
            else if (caseSlots[i].GetComponent() == null)
            {
                caseSlots[i].InstantiatePart(caseSlots[i].GetPlaceholderPart(), false);
            }
        }
    }

    void InstallPSU(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        if (computerToLoad.psuID != null)
        {
            // If the PSU screws live in a separate slot that holds something, that first child is
            // handed over for screw handling.
            caseToLoadIn.psuSlot.InstantiatePart(computerToLoad.psuID, false);
            if (caseToLoadIn.psuScrewSlot != caseToLoadIn.psuSlot && caseToLoadIn.psuScrewSlot.transform.childCount > 0)
                caseToLoadIn.psuScrewSlot.HandlePSUScrews(caseToLoadIn.psuScrewSlot.transform.GetChild(0).GetComponent<ComponentPC>());
        }
    }

    void OpenPins(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        // Paths are resolved from the case root, as RecordOpenPins recorded them. Missing objects
        // and objects without an IPin are skipped.
        if (computerToLoad.m_openPins != null)
        {
            foreach (GameObjectRelativePath pinPath in computerToLoad.m_openPins)
            {
                GameObject pinGO = pinPath.GetFor(caseToLoadIn.gameObject);
                if (pinGO)
                {
                    var pin = pinGO.GetComponent<IPin>();
                    if (pin != null)
                    {
                        pin.PopOpen();
                    }
                }
            }

        }
    }

    void InstallPciCovers(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        // A false entry removes the cover in that slot; a true entry leaves whatever is there. The
        // case needs at least as many cover slots as the saved array.
        for (int i = 0; i < computerToLoad.casePciCovers.Length; ++i)
        {
            if (computerToLoad.casePciCovers[i] == false)
            {
                if (caseToLoadIn.pciCoverSlots[i].transform.childCount > 0)
                {
                    DestroyImmediate(caseToLoadIn.pciCoverSlots[i].transform.GetChild(0).gameObject);
                }
            }
        }
    }

    /// <summary>
    /// When the case sits under a WorkStation, cables and connectors are searched across the whole
    /// station rather than the case alone. A cable with no saved description uses the default
    /// cables. Each cable yields once, so run through StartCoroutine the work spreads over frames,
    /// while LoadComputer drains it in one call.
    /// </summary>
    public IEnumerator LoadCables(ComputerSave computerToLoad, Case caseToLoadIn)
    {
        IEnumerable<Cable> cables = caseToLoadIn.cablesInThisCase;
        IEnumerable<PowerConnector> connectors = caseToLoadIn.GetComponentsInChildren<PowerConnector>();

        WorkStation ws = caseToLoadIn.GetComponentInParent<WorkStation>();
        if (ws)
        {
            cables = ws.GetComponentsInChildren<Cable>();
            connectors = ws.GetComponentsInChildren<PowerConnector>();
        }

        for (int i = 0; i < computerToLoad.cablesInstalled.Length; ++i)
        {
            PartDesc cableType = (computerToLoad.cablesInstalled[i].m_desc == null) ? PartsDatabase.GetDefaultCables() : PartsDatabase.GetDesc(computerToLoad.cablesInstalled[i].m_desc); 
            CableInstance ci = caseToLoadIn.CreateCable(cables, connectors, cableType, computerToLoad.cablesInstalled[i].m_from, computerToLoad.cablesInstalled[i].m_to);
            if (ci)
            {
                ci.SnapToInstalled();
            }
            yield return new WaitForEndOfFrame();
        }
    }

    /// <summary>
    /// Reports the connection state of the first connector with the given ID, or false when no
    /// connector has it.
    /// </summary>
    private static bool IsConnected(PowerConnector[] list, string id)
    {
        foreach (PowerConnector pc in list)
        {
            if (pc.id == id)
                return pc.IsConnected();
        }
        return false;
    }

    /// <summary>
    /// Reuses and updates the ComputerSave already on the case, or creates and attaches one, so it
    /// is the same object the case was loaded from. Every slot array is rebuilt from the live case,
    /// with null entries for empty slots so indices line up on reload.
    /// </summary>
    public ComputerSave SaveComputer(Case caseToSave, ComputerCareerStatus status)
    {
        ComputerSave save = caseToSave.m_computer;
        if (save == null)
            save = caseToSave.m_computer = new ComputerSave();

        save.m_status = status;
        save.caseID = GetPartInstance(caseToSave);

        save.casePciCovers = new bool[caseToSave.pciCoverSlots.Length];
        for (int i = 0; i < save.casePciCovers.Length; ++i)
            save.casePciCovers[i] = caseToSave.pciCoverSlots[i].IsBlocking();
        save.miscCaseSlots = new bool[caseToSave.miscSlots.Length];
        for (int i = 0; i < save.miscCaseSlots.Length; ++i)
            save.miscCaseSlots[i] = caseToSave.miscSlots[i].IsBlocking();
        save.optionalCaseSlots = new bool[caseToSave.optionalSlots.Length];
        for (int i = 0; i < save.optionalCaseSlots.Length; ++i)
            save.optionalCaseSlots[i] = caseToSave.optionalSlots[i].IsBlocking();

        save.psuID = GetPartInstanceForSlot(caseToSave.psuSlot);
        save.storageSlots = GetPartInstancesForSlots(caseToSave.storageSlots);
        save.caseFanSlots = GetPartInstancesForSlots(caseToSave.caseFanSlots);

        save.radiatorSlots = GetPartInstancesForSlots(caseToSave.radiatorSlots);
        save.reservoirSlots = GetPartInstancesForSlots(caseToSave.reservoirSlots);

        // If the motherboard doesn't allow for gpu slots then the case slots would have meaning but,
        // if it does, then the motherboard slots would take precedence, thus allowing different configs between pre-built motherboards and pre-built cases
        save.gpuSlotsInCase = caseToSave.m_disallowMotherboardGPUSlots || caseToSave.gpuSlots.Any(x => x.GetComponent());

        if (save.gpuSlotsInCase)
        {
            save.pciSlots = GetPartInstancesForSlots(caseToSave.gpuSlots);
        }

        Motherboard mb = caseToSave.GetMotherboard();
        if (mb != null)
        {
            save.motherboardID = GetPartInstance(mb);

            save.ramSlots = GetPartInstancesForSlots(mb.ramSlots);

            if (!save.gpuSlotsInCase)
            {
                save.pciSlots = GetPartInstancesForSlots(mb.gpuSlots);
            }

            save.usbSlots = GetPartInstancesForSlots(mb.usbSlots);
            save.m2Slots = GetPartInstancesForSlots(mb.m2Slots);
            save.cpuID = GetPartInstanceForSlot(mb.cpuSlot.GetComponent<Slot>());
            // Paste state comes from the CPU slot's first child, and false when the slot is empty.
            save.thermalPasteApplied = mb.cpuSlot.transform.childCount > 0 ? mb.cpuSlot.transform.GetChild(0).GetComponent<CPU>().IsThermalPasteApplied() : false;
            save.cpuCoolerID = GetPartInstanceForSlot(mb.cpuCoolerSlot.GetComponent<Slot>());
        }
        else
        {
            // Without a motherboard the arrays are empty rather than null. pciSlots is kept when
            // it already came from the case.
            save.motherboardID = null;
            save.ramSlots = new PartInstance[0];
            if (!save.gpuSlotsInCase)
            {
                save.pciSlots = new PartInstance[0];
            }
            save.usbSlots = new PartInstance[0];
            save.m2Slots = new PartInstance[0];
            save.cpuID = null;
            save.cpuCoolerID = null;
        }

        save.m_openPins = RecordOpenPins(caseToSave);

        // Each cable is saved by the IDs of its end connectors and its description. The first
        // player-chosen cable sets defaultCableId only if it is still empty, so an earlier value
        // carries over to later saves.
        save.cablesInstalled = new ComputerSave.CableSave[caseToSave.currentCables.Count];
        for (int i = 0; i < caseToSave.currentCables.Count; ++i)
        {
            CableInstance ci = caseToSave.currentCables[i];
            save.cablesInstalled[i] = new ComputerSave.CableSave
            {
                m_from = ci.m_start.id,
                m_to = ci.m_end.id,
                m_desc = ci.m_desc.m_id,
                m_playerChoice = ci.m_playerChoice,
            };

            // Need to keep default cable because otherwise when the loop runs cables always default
            // Mainly used to store colour of sleeved cables
            if (save.cablesInstalled[i].m_playerChoice && string.IsNullOrEmpty(save.defaultCableId))
            {
                save.defaultCableId = ci.m_desc.m_id;
            }
        }

        // Pipes are saved relative to the case, then loop data is written last, after cables and
        // pipes.
        var pipes = caseToSave.GetComponentsInChildren<WaterPipe>();
        save.pipesInstalled = new WaterPipeSave[pipes.Length];
        for (int i = 0; i < pipes.Length; ++i)
        {
            save.pipesInstalled[i] = pipes[i].Save(caseToSave);
        }
        caseToSave.m_loops.Save(caseToSave, save);

        return save;
    }
    /// <summary>
    /// Records the path of each open CPin relative to the case root, so the paths stay valid
    /// whatever the case is parented to. OpenPins resolves them on load.
    /// </summary>
    public List<GameObjectRelativePath> RecordOpenPins(Case caseC)
    {
        List<GameObjectRelativePath> openPins = new List<GameObjectRelativePath>();
        CPin[] allPins = caseC.GetComponentsInChildren<CPin>();

        foreach (CPin pin in allPins)
        {
            if (pin.IsOpen())
            {
                openPins.Add(new GameObjectRelativePath(pin.gameObject, caseC.gameObject));
            }
        }

        return openPins;
    }

    PartInstance[] GetPartInstancesForSlots(Slot[] slots)
    {
        // The result has the same length as the slots, with null for missing or empty slots, so
        // InstallSlots can match by index.
        PartInstance[] arr = new PartInstance[slots.Length];

        for (int i = 0; i < slots.Length; ++i)
            if (slots[i])
                arr[i] = GetPartInstanceForSlot(slots[i]);

        return arr;
    }

    PartInstance GetPartInstanceForSlot(Slot slot)
    {
        // Null when the slot is missing or holds no part.
        if (slot == null || slot.GetComponent() == null)
            return null;
        else
            return GetPartInstance(slot.GetComponent());
    }

    PartInstance GetPartInstance(Component comp)
    {
        ComponentPC component = comp.GetComponent<ComponentPC>();
        if (component == null)
            return null;
        // Proxy parts are saved wrapped as proxies; InstallSlots skips such parts on load.
        return component.m_isProxy ? PartInstance.CreateProxy(component.GetPartInstance()) : component.GetPartInstance();
    }

    // hides the saving text icon after 1 second
    IEnumerator ToggleSavingText()
    {
        // Uses real time, so the text still hides while Time.timeScale is zero.
        yield return new WaitForSecondsRealtime(1.0f);
        savingText.SetActive(false);
    }

    /// <summary>
    /// Returns the requested name unchanged; the header stores whatever it returns.
    /// </summary>
    static public string GetFinalSaveName(string _requestedName)
    {
        // Ideally the game serializes the name correctly and this function is unnecessary.
        return _requestedName;
    }

    /// <summary>
    /// Reads header, save and any esports progression, changes only the display name, and rewrites
    /// all parts in the original order. A read failure logs and returns without touching the file.
    /// File.Create truncates it before the rewrite.
    /// </summary>
    public static void RenameSaveGame(string filename, string newName)
    {
        SaveGameHeader header;
        SaveGame sg;
        EsportsStoryDLC.EsportsProgression esportsProgressionSave = new EsportsStoryDLC.EsportsProgression();

        try
        {
            using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.None))
            {
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new SaveGameBinder();
                header = (SaveGameHeader)bf.Deserialize(file);
                sg = (SaveGame)bf.Deserialize(file);
                if (header.m_gameMode == GameMode.DLC_ESPORTS)
                {
                    esportsProgressionSave = (EsportsStoryDLC.EsportsProgression)bf.Deserialize(file);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
            return;
        }

        header.m_saveName = GetFinalSaveName(newName);

        using (FileStream file = File.Create(filename))
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Serialize(file, header);
            bf.Serialize(file, sg);
            if (header.m_gameMode == GameMode.DLC_ESPORTS)
            {
                bf.Serialize(file, esportsProgressionSave);
            }

            file.Flush();
            file.Close();
        }
    }

    /// <summary>
    /// Esports has one autosave whatever the hard flag says. Other modes pick the hard or normal
    /// autosave.
    /// </summary>
    public static string GetAutoSaveFileName(GameMode _gameMode, bool hard)
    {
        switch( _gameMode )
        {
            case GameMode.DLC_ESPORTS:
                return s_eSportsDLCSaveName;
        }

        return hard ? s_hardAutoSaveName : s_autoSaveName;
    }

    /// <summary>
    /// Shows the saving text and starts the coroutine that hides it one real-time second later.
    /// </summary>
    public void ShowSaveImage()
    {
        savingText.SetActive(true);
        StartCoroutine(ToggleSavingText());
    }

    /// <summary>
    /// Parses the first two dot-separated parts of Application.version. For example "1.7.3" gives 1
    /// and 7 and returns true. "1" or "1.x" log an error, leave -1 and -1, and return false.
    /// </summary>
    public static bool ParseAppVersion(out int major, out int minor)
    {
        string[] splitVersion = Application.version.Split('.');
        if (splitVersion.Length >= 2)
        {
            // interpret the version number of the app this is installed with to allow us know what logic to run
            try
            {
                major = int.Parse(splitVersion[0]);
                minor = int.Parse(splitVersion[1]);
                return true;
            }
            catch (System.FormatException)
            {
                Debug.LogError("Unable to parse App Version");
            }
        }
        else
        {
            Debug.LogError("App Version needs at least a Major and Minor version number, e.g.: '1.5'");
        }
        major = -1;
        minor = -1;
        return false;
    }

    public static bool IsAppVersionOlder(SaveGameHeader header, int versionMajor, int versionMinor)
    {
        // Compares the major part first, then the minor part. Example against 1.7: a header of 1.6
        // is older, 2.0 is not, and the -1/-1 written when parsing failed counts as older.
        if (header.m_appVersionMajor < versionMajor || ((header.m_appVersionMajor == versionMajor) && (header.m_appVersionMinor < versionMinor)))
        {
            return true;
        }
        return false;
    }

}
