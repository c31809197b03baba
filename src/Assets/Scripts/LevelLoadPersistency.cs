/*
 * Singleton that carries load intent across a scene change. Callers set flags or a save name, then
 * load a workshop scene and record its name in Scene. When a scene with that name finishes
 * loading, OnSceneLoaded either starts a coroutine that loads the save or one that sets the game
 * mode. Both coroutines wait until the scene's controllers exist. The sceneLoaded subscription is
 * added once in OnEnable and removed in OnDestroy.
 */
using UnityEngine.SceneManagement;
using I2.Loc;
using UnityEngine;
using PCBS;
using ElraTor;
public class LevelLoadPersistency : Singleton<LevelLoadPersistency>
{
    #region Public fields

    public const string kHowToBuildAPCSceneName = "HowToBuildAPC_V2";
    public const string kMenuSceneName = "Menu_V2";
    public const string kDefaultWorkshopSceneName = "Workshop_V2";

    public bool resetFreebuild;
    public bool shouldLoadLevel;
    public bool startFreebuild;
    public bool startHardCareer;
    public bool startStoryDLC;

    #endregion

    #region Properties

    public Texture2D MainMenuScreenshot { get; set; }

    public string SaveName { get; set; }

    public string Scene { get; set; }

    #endregion

    #region Public methods and functions

    public void LoadCurrentGame(string scene)
    {
        LoadGame(scene);
    }

    public void LoadGame(string save, string scene)
    {
        SaveName = save;
        LoadGame(scene);
    }

    /// <summary>
    /// Marks the next matching scene load as a save load. It picks the target workshop and falls
    /// back to the default workshop when the name is unknown or flagged invalid.
    /// </summary>
    private void LoadGame(string scene)
    {
        shouldLoadLevel = true;

        bool validScene = false;
        // Stops at the first workshop whose scene name matches; any later entries with the same
        // name are ignored.
        for (int i = 0; i < WorkshopManager.Instance.GetWorkshopsCount(); i++)
        {
            WorkshopManager.WorkshopData data = WorkshopManager.Instance.GetWorkshopDataByIndex(i);
            if (data.sceneName == scene)
            {
                validScene = data.isValid;
                break;
            }
        }
        // For example, an unlisted scene name loads Workshop_V2 instead.
        WorkshopManager.Instance.WorkshopToLoad = validScene ? scene : kDefaultWorkshopSceneName;
        Scene = WorkshopManager.Instance.WorkshopToLoad;
        // The loading screen is used when it exists; otherwise the scene is loaded directly.
        if (LoadingScreenManager.InstanceExists)
            LoadingScreenManager.Instance.LoadScene(Scene, true);
        else
            SceneManager.LoadScene(WorkshopManager.Instance.WorkshopToLoad);
    }

    public void LoadGameFromDir(string saveName, string scene)
    {
        // Builds the save path by joining the save directory and the save name with a slash.
        LoadGame(SaveLoadSystem.s_saveDir + "/" + saveName, scene);
    }

    public void ResetFreebuild()
    {
        // Both flags are cleared by SetMode once FreebuildConfig has been configured.
        startFreebuild = true;
        resetFreebuild = true;
        Scene = WorkshopManager.Instance.WorkshopToLoad;
        SceneManager.LoadScene(WorkshopManager.Instance.WorkshopToLoad);
    }

    public void StartNewGame(bool freebuild)
    {
        startFreebuild = freebuild;
        Scene = WorkshopManager.Instance.WorkshopToLoad;
        LoadingScreenManager.Instance.LoadScene(Scene, true);
    }

    #endregion

    #region MonoBehaviour methods

    protected override void OnDestroy()
    {
        // Unsubscribes only when OnEnable actually subscribed.
        if (m_subscribed)
            SceneManager.sceneLoaded -= OnSceneLoaded;
        base.OnDestroy();
    }

    #endregion

    #region Private methods and functions

    private System.Collections.IEnumerator LoadGameCoroutine(string name)
    {
        // Requires a WorkshopController carrying a SaveLoadSystem in the loaded scene.
        SaveLoadSystem s = FindObjectOfType<WorkshopController>().GetComponent<SaveLoadSystem>();
        // Polls once per frame until the save system's controller has been assigned.
        while (s.ctrl == null)
            yield return new WaitForEndOfFrame();
        s.LoadGame(name);
        // Freebuild and esports modes get their extra setup only after the save has loaded.
        if (GameController.Get().m_gameMode == GameMode.FREEBUILD)
            FindObjectOfType<FreebuildConfig>().StartAfterLoad();
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
            EsportsStoryDLC.Instance.DoPostLoad();
    }

    private void OnEnable()
    {
        // The guard keeps repeated enables from adding the handler twice.
        if (!m_subscribed)
        {
            SceneManager.sceneLoaded += OnSceneLoaded;
            m_subscribed = true;
        }
        shouldLoadLevel = false;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        // Loads of any other scene are ignored.
        if (scene.name == Scene)
        {
            // Cancels any coroutine still waiting from a previous load.
            StopAllCoroutines();

            PCBS.WorkshopManager.Instance.WorkshopSceneLoaded();

            if (shouldLoadLevel)
            {
                StartCoroutine(LoadGameCoroutine(SaveName));
                // Clearing the flag sends later loads of this scene to SetMode instead.
                shouldLoadLevel = false;
            }
            else
                StartCoroutine(SetMode());
        }
    }

    private System.Collections.IEnumerator SetMode()
    {
        // Waits until a GameController exists before touching the mode.
        while (!GameController.Get())
            yield return new WaitForEndOfFrame();
        // Freebuild takes priority over the story DLC flag, and both take priority over career.
        if (startFreebuild)
        {
            GameController.Get().ShowTutorial(GameTutorial.FREEBUILD_INTRO);
            // The extra frame passes before FreebuildConfig is looked up and configured.
            yield return new WaitForEndOfFrame();
            FreebuildConfig f = FindObjectOfType<FreebuildConfig>();
            f.Configure(resetFreebuild);
            startFreebuild = false;
            resetFreebuild = false;
        }
        else if (startStoryDLC)
            GameController.Get().m_gameMode = GameMode.DLC_ESPORTS;
        else
        {
            if (startHardCareer)
                CareerStatus.Get().SetHardMode(true);
            GameController.Get().m_gameMode = GameMode.CAREER;
        }
    }

    #endregion

    #region Fields

    private bool m_subscribed;

    #endregion
}
