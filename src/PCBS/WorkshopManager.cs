using UnityEngine;

using Rewired;

using System.Collections.Generic;
using System.IO;

using I2.Loc.SimpleJSON;

namespace PCBS
{
  /// <summary>
  /// Controls which workshop (track) is loaded. The manager reads the workshop database,
  /// checking whether DLC workshops are installed.
  /// </summary>
  public class WorkshopManager : Singleton<WorkshopManager>
  {
    /// <summary>
    /// Stores information about a workshop.
    /// </summary>
    public struct WorkshopData
    {
      /// <summary>
      /// Filled in Awake from JSON keys. dlcType comes from "isDlc", gogId from "dlcGOGId", and the
      /// URLs from "urlSteam", "urlWeGame" and "urlGOG". assetBundle stays null until the workshop
      /// is selected.
      /// </summary>
      public AssetBundle assetBundle;
      public bool devMode;
      public string dlcPath;
      public int id;
      public DLCType dlcType;
      public bool isValid;
      public string sceneName;
      public string imagePath;
      public string logoPath;
      public int steamAppId;
      public int wegameId;
      public int gogId;
      public string steamURL;
      public string wegameURL;
      public string gogURL;
      public Color color;
    }

    /// <summary>
    /// The database file.
    /// </summary>
    public TextAsset m_databaseFile = null;

    /// <summary>
    /// The current _WorkshopDataCurrentVersion.
    /// </summary>
    private const int m_kCurrentVersion = 1;

    /// <summary>
    /// JSON array node name.
    /// </summary>
    private const string m_kWorkshopsArrayNode = "workshopsArray";
    /// <summary>
    /// JSON root node name.
    /// </summary>
    private const string m_kWorkshopsNode = "workshops";

    /// <summary>
    /// Workshop data containing all workshop (track) data points.
    /// </summary>
    private WorkshopData[] m_workshopsData;

    /// <summary>
    /// The currently loaded workshop's data index in the array.
    /// </summary>
    private int m_currentWorkshopIndex = -1;
    /// <summary>
    /// The workshop to load's data index in the array.
    /// </summary>
    private int m_workshopToLoadIndex = -1;

    /// <summary>
    /// Base path to the folder containing the DLC data.
    /// </summary>
    private string m_DLCBasePath = string.Empty;

    /// <summary>
    /// True by default. Returns true.
    /// </summary>
    /// <value><c>true</c> if this instance is swap active; otherwise, <c>false</c>.</value>
    public static bool IsSwapActive
    {
      get
      {
        // Always true, so this never causes WorkshopToLoad to fall back.
        return true;
      }
    }

    /// <summary>
    /// True by default. Returns true.
    /// </summary>
    /// <value><c>true</c> if this instance is monitor swap active; otherwise, <c>false</c>.</value>
    public static bool IsMonitorSwapActive
    {
      get
      {
        return true;
      }
    }

    /// <summary>
    /// Gets or sets the name of the workshop (track) to load's scene. Be sure to use the
    /// correct scene names by checking
    /// <see cref="PCBS.WorkshopManager.GetWorkshopByID(int, out PCBS.WorkshopManager.WorkshopData)"/> if you
    /// wish to use it. The DLC must be installed, or will default to core gameplay track.
    /// </summary>
    /// <value>The name of the workshop to load scene.</value>
    public string WorkshopToLoad
    {
      get
      {
        // Falls back to "Workshop_V2" when nothing is selected or the selected entry has no scene
        // name.
        if (IsSwapActive && m_workshopToLoadIndex != -1 && !string.IsNullOrEmpty(m_workshopsData[m_workshopToLoadIndex].sceneName))
        {
          return m_workshopsData[m_workshopToLoadIndex].sceneName;
        }
        return "Workshop_V2";
      }
      set
      {
        if (!string.IsNullOrEmpty(value))
        {
          for (int i = 0; i < m_workshopsData.Length; ++i)
          {
            // Only valid entries can be selected. An unknown or invalid name leaves the previous
            // selection. The loop does not stop, so the last valid match wins.
            if (m_workshopsData[i].sceneName == value && m_workshopsData[i].isValid == true)
            {
              m_workshopToLoadIndex = i;

              // Load new asset bundle
              if (m_workshopToLoadIndex != m_currentWorkshopIndex)
              {
                UnloadCurrentWorkshopAssetBundle();
                LoadWorkshopToLoadAssetBundle();
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Updates the current workshop index.
    /// </summary>
    public void WorkshopSceneLoaded()
    {
      // Call this after the scene has loaded. Until then, unloading in the WorkshopToLoad setter
      // still targets the earlier workshop.
      m_currentWorkshopIndex = m_workshopToLoadIndex;
    }

    /// <summary>
    /// Gets the index of the current workshop.
    /// </summary>
    /// <returns>The The current workshop's WorkshopData struct.</returns>
    public WorkshopData GetCurrentWorkshop()
    {
      if (m_currentWorkshopIndex != -1)
      {
        return m_workshopsData[m_currentWorkshopIndex];
      }
      // With nothing loaded yet, the first database entry stands in for the current workshop.
      return m_workshopsData[0];
    }

    /// <summary>
    /// Gets the workshop to load's WorkshopData struct.
    /// </summary>
    /// <returns>The workshop to load's WorkshopData struct.</returns>
    public WorkshopData GetWorkshopToLoad()
    {
      // Precondition: a valid workshop has been selected. Index -1 makes this throw.
      return m_workshopsData[m_workshopToLoadIndex];
    }

    /// <summary>
    /// Gets the workshop's meta-data from an array index.
    /// </summary>
    /// <returns>The specified workshop's metadata.</returns>
    /// <param name="index">Index.</param>
    public WorkshopData GetWorkshopDataByIndex(int index)
    {
      return m_workshopsData[index];
    }

    /// <summary>
    /// Gets the workshop meta-data by a specific ID number.
    /// </summary>
    /// <returns>The specified workshop's metadata.</returns>
    /// <param name="_id">Identifier.</param>
    /// <param name="_outWorkshopData">Out workshop data, containing the queried
    ///  workshop's metadata.</param>
    public bool GetWorkshopByID(int _id, out WorkshopData _outWorkshopData)
    {
      for (int i = 0; i < m_workshopsData.Length; ++i)
      {
        if (m_workshopsData[i].id == _id)
        {
          _outWorkshopData = m_workshopsData[i];
          return true;
        }
      }
      // On a miss, the out value is a default struct with id 0 and null strings.
      Debug.LogError("WorkshopManager:GetWorkshopByID:Unable to find matching ID for: " + _id);
      _outWorkshopData = new WorkshopData();
      return false;
    }

    /// <summary>
    /// Get the amount of workshops/tracks included in the manager.
    /// </summary>
    /// <returns>The workshops count.</returns>
    public int GetWorkshopsCount()
    {
      return m_workshopsData.Length;
    }

    /// <summary>
    /// Initialisation point of the singleton, sets up all workshop data.
    /// </summary>
    protected override void Awake()
    {
      base.Awake();
      // If this is the singleton, otherwise just exit
      if (Singleton<WorkshopManager>.Instance != this)
      {
        return;
      }

      // Init DLC base path
      if (string.IsNullOrEmpty(m_DLCBasePath))
      {
        InitBasePath();
      }

      //-- Workshop Data --//
      // Load the database
      if (m_databaseFile != null)
      {
        List<WorkshopData> workshopDataList = new List<WorkshopData>();

        JSONNode root = JSON.Parse(m_databaseFile.ToString());
        if (root != null)
        {
          int loadedVersion = root["version"].AsInt;
          int count = root[m_kWorkshopsNode][m_kWorkshopsArrayNode].Count;
          for (int i = 0; i < count; ++i)
          {
            WorkshopData data = new WorkshopData();
            data.assetBundle = null;
            data.id = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["id"].AsInt;
            data.sceneName = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["sceneName"];
            data.imagePath = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["imagePath"];
            data.logoPath = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["logoPath"];
            data.dlcType = (DLCType)root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["isDlc"].AsInt;
            data.steamAppId = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["dlcSteamAppId"].AsInt;
            data.wegameId = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["dlcWegameId"].AsInt;
            data.gogId = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["dlcGOGId"].AsInt;
            data.steamURL = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["urlSteam"];
            data.wegameURL = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["urlWeGame"];
            data.gogURL = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["urlGOG"];
            data.dlcPath = root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["dlcPath"];
            // The return value is ignored, so a missing or malformed color goes unreported.
            ColorUtility.TryParseHtmlString(root[m_kWorkshopsNode][m_kWorkshopsArrayNode][i]["color"], out data.color);

            // StoryContent counts as valid without ownership or file checks and never gets a
            // bundle loaded.
            if (data.dlcType == DLCType.StoryContent)
            {
              data.isValid = true;
            }
            else if (data.dlcType != DLCType.None)
            {
              // Other DLC types need both GOG ownership and the bundle file on disk.
              data.isValid = CheckWorkshopDLCIsValid(data);
            }
            else
            {
              data.isValid = true;
            }

            workshopDataList.Add(data);
          }
        }

        m_workshopsData = workshopDataList.ToArray();
      }
      else
      {
        Debug.LogError("The Workshop Manager database file is not defined");
      }

      // Set the workshop ready which will make the check of game validity
      if (GogGalaxyManager.Initialized)
      {
        // Raised even when the database file is unassigned.
        GogGalaxyManager.Instance.WorkshopsReady = true;
      }
    }

    /// <summary>
    /// Raises the destroy event, removes all of the asset bundles.
    /// </summary>
    protected override void OnDestroy()
    {
      base.OnDestroy();
      RemoveAllAssetBundles();
    }

    /// <summary>
    /// Uses Unity's native Unload (AssetBundle) to destroy all asset bundles.
    /// </summary>
    private void RemoveAllAssetBundles()
    {
      // The array is null when no database file was assigned.
      if (m_workshopsData != null)
      {
        for (int i = 0; i < m_workshopsData.Length; ++i)
        {
          if (m_workshopsData[i].assetBundle != null)
          {
            m_workshopsData[i].assetBundle.Unload(false);
          }
        }
      }
    }

    /// <summary>
    /// Determines whether the DLC is valid, retrieving from the specific library the program was compiled in.
    /// </summary>
    /// <returns><c>true</c> if this instance is DLC valid the specified wd; otherwise, <c>false</c>.</returns>
    /// <param name="wd">Wd.</param>
    private bool CheckWorkshopDLCIsValid(WorkshopData wd)
    {
      // Without GOG initialised, DLC workshops are marked invalid. The flag is only computed in
      // Awake.
      if (!GogGalaxyManager.Initialized)
      {
        Debug.LogError("GOG Manager not initialized");
        return false;
      }

      return GogGalaxyManager.Instance.IsDlcInstalled((ulong)wd.gogId) && IsDLCInstalled(wd.dlcPath);
    }

    /// <summary>
    /// Gets the DLC path.
    /// </summary>
    /// <returns>The DLC path.</returns>
    public static string GetDLCPath()
    {
      return Application.streamingAssetsPath;
    }

    /// <summary>
    /// Initialises the base path.
    /// </summary>
    private void InitBasePath()
    {
      m_DLCBasePath = GetDLCPath();
    }

    /// <summary>
    /// Determines whether the DLC is installed.
    /// </summary>
    /// <returns><c>true</c> if this instance is DLC installed; otherwise, <c>false</c>.</returns>
    /// <param name="dlcPath">Dlc path.</param>
    private bool IsDLCInstalled(string dlcPath)
    {
      // A null or empty path counts as not installed. m_DLCBasePath must be set first, which Awake
      // does before loading.
      return !string.IsNullOrEmpty(dlcPath) && File.Exists(Path.Combine(m_DLCBasePath, dlcPath));
    }

    /// <summary>
    /// Loads the workshop to load asset bundle.
    /// </summary>
    private void LoadWorkshopToLoadAssetBundle()
    {
      // None and StoryContent entries never load a bundle, and a bundle already loaded is reused.
      if (m_workshopToLoadIndex != -1 && m_workshopsData[m_workshopToLoadIndex].dlcType != DLCType.None 
        && m_workshopsData[m_workshopToLoadIndex].dlcType != DLCType.StoryContent 
        && m_workshopsData[m_workshopToLoadIndex].assetBundle == null)
      {
        m_workshopsData[m_workshopToLoadIndex].assetBundle = AssetBundle.LoadFromFile(Path.Combine(m_DLCBasePath, m_workshopsData[m_workshopToLoadIndex].dlcPath));
      }
    }

    /// <summary>
    /// Unloads the current workshop asset bundle.
    /// </summary>
    private void UnloadCurrentWorkshopAssetBundle()
    {
      if (m_currentWorkshopIndex != -1 && m_workshopsData[m_currentWorkshopIndex].dlcType != DLCType.None
        && m_workshopsData[m_currentWorkshopIndex].dlcType != DLCType.StoryContent
        && m_workshopsData[m_currentWorkshopIndex].assetBundle != null)
      {
        // Unload(false) keeps objects already created from the bundle.
        m_workshopsData[m_currentWorkshopIndex].assetBundle.Unload(false);
      }
    }
  }
}
