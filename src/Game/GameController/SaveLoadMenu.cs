/*
 * Builds the save or load list for one game mode. Open clears the scroll content, adds a "new
 * save" button when saving, and creates one SaveGameDisplay per save whose header matches the
 * mode. In save mode, picking a row starts a coroutine that shows the overwrite prompt and polls
 * overwriteState, which the prompt's buttons set; accepting writes a career save and reopens the
 * list. m_renameFile carries the new save's name across that rebuild so the matching row enters
 * edit mode, and the rename callback clears it. In load mode, picking a row loads that save's
 * directory and scene and hides the menu.
 */
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class SaveLoadMenu : MonoBehaviour
{
    /// <summary>
    /// Result of the overwrite prompt. The coroutine keeps polling while the state is Waiting.
    /// </summary>
    enum OverwriteState
    {
        Waiting,
        Cancelled,
        Accepted
    }

    public SaveGameDisplay saveGameDisplayPrefab;
    public Button newSaveGameDisplayPrefab;
    public ScrollRect m_scrollRect;
    public GameObject overwritePrompt;
    public Button acceptOverwrite;
    public Button cancelOverwrite;
    public Text m_title;

    private string m_renameFile;
    private GameMode m_gameMode;
    private bool m_openForSave;
    private OverwriteState overwriteState;

    void Start()
    {
        // The prompt buttons only record a choice; OverwriteSaveGame reacts to it on its next
        // poll.
        acceptOverwrite.onClick.AddListener(() =>
        {
            overwriteState = OverwriteState.Accepted;
        });

        cancelOverwrite.onClick.AddListener(() =>
        {
            overwriteState = OverwriteState.Cancelled;
        });

        m_renameFile = null;
    }

    /// <summary>
    /// Back works in three steps: an open overwrite prompt is hidden and its state reset to
    /// Waiting; otherwise the game controller returns to its previous state; with no controller,
    /// the menu object is deactivated.
    /// </summary>
    public void OnBack()
    {
        if (overwritePrompt.activeSelf)
        {
            overwritePrompt.SetActive(false);
            overwriteState = OverwriteState.Waiting;
        }
        else if(GameController.Get() != null)
        {
            GameController.Get().GoToPreviousState();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Escape is read here only when no GameController exists.
        if (GameController.Get() == null && Input.GetKeyDown(KeyCode.Escape))
        {
            OnBack();
        }
    }

    /// <summary>
    /// Rebuilds with the mode and direction from the last Open; SaveGameDisplay calls this after
    /// deleting a file.
    /// </summary>
    public void Refresh()
    {
        Open(m_gameMode, m_openForSave);
    }

    public void Open(GameMode gameMode, bool forSave)
    {
        m_gameMode = gameMode;
        m_openForSave = forSave;
        m_title.text = forSave ? ScriptLocalization.Menu.SaveGame : ScriptLocalization.Menu.LoadSavedGame;
        // Unity's Destroy takes effect at the end of the frame, so childCount stays fixed while
        // this loop indexes the children.
        for (int i = 0; i < m_scrollRect.content.childCount; ++i)
        {
            Destroy(m_scrollRect.content.GetChild(i).gameObject);
        }
        if (forSave)
        {
            Button b = Instantiate(newSaveGameDisplayPrefab, m_scrollRect.content);
            b.onClick.AddListener(() => { NewSaveGame(); });
        }
        foreach (var sg in SaveLoadSystem.GetSaveGames())
        {
            // Saves from other game modes are left out of the list.
            if (sg.m_header.m_gameMode != gameMode)
                continue;
            // This path must match the string CareerSave returned and stored in m_renameFile, or
            // the new save's row never enters rename mode.
            string fname = SaveLoadSystem.s_saveDir + "/" + sg.m_info.Name;
            SaveGameDisplay sgd = saveGameDisplayPrefab.Instantiate(sg.m_info, sg.m_header, m_scrollRect);
            // Since C# 5, each foreach pass gets its own sg, so every row's lambda binds its own
            // file.
            if (forSave)
                sgd.SubscribeForSave(() => StartCoroutine(OverwriteSaveGame(sg.m_info.Name)));
            else
                sgd.SubscribeForLoad(() => LoadGame(sg.m_info.Name, sg.m_header));

            // After the rename is applied, m_renameFile is cleared so later rebuilds do not reopen
            // the edit field.
            if (m_renameFile != null && fname == m_renameFile)
            {
                sgd.EnterSaveName((s) =>
                {
                    SaveLoadSystem.RenameSaveGame(fname, s);
                    WorkshopController.Get().slsys.ShowSaveImage();
                    m_renameFile = null;
                });
            }
        }
    }

    void LoadGame(string filename, SaveGameHeader header)
    {
        LevelLoadPersistency.Instance.LoadGameFromDir(filename, header.m_scene);
        gameObject.SetActive(false);
    }

    void NewSaveGame()
    {
        // Ignored while a rename is pending. Otherwise it saves under an empty name and marks the
        // returned file for renaming.
        if (m_renameFile != null) 
            return;
        EnterSaveName(WorkshopController.Get().slsys.CareerSave(string.Empty));
    }

    private void EnterSaveName(string name)
    {
        // Sets the pending rename before the rebuild, so Open can find the matching row.
        m_renameFile = name;
        Open(m_gameMode, true);
    }

    private IEnumerator OverwriteSaveGame(string name)
    {
        // check if we need to rename
        if (m_renameFile != null)
            yield return null;
        overwriteState = OverwriteState.Waiting;
        overwritePrompt.SetActive(true);
        // Polls at the end of each frame until a button or OnBack changes the state.
        while (overwriteState == OverwriteState.Waiting)
        {
            yield return new WaitForEndOfFrame();
        }
        overwritePrompt.SetActive(false);
        // Cancelled just hides the prompt. Accepting overwrites this file and then enters rename
        // mode for the file CareerSave returns.
        if (overwriteState == OverwriteState.Accepted)
        {
            EnterSaveName(WorkshopController.Get().slsys.CareerSave(name));
        }
    }
}
