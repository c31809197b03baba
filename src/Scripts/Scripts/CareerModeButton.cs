/*
 * Controls one career-mode entry on the main menu. Awake maps the CareerID to a GameMode. Start
 * wires the main button to expand the mode's options, or to show a preview when the mode's DLC is
 * not valid, and reopens the mode played last. A static event shared by all instances lets the
 * opened entry collapse the others. The continue, load and new game buttons call LoadCareerMode
 * before handing the GameMode to MainMenu.
 */
using System.Linq;
using PCBS;
using UnityEngine;
using UnityEngine.UI;

public class CareerModeButton : MonoBehaviour
{
    [SerializeField] private CareerID m_id;
    [SerializeField] private Button m_career;
    [SerializeField] private GameObject m_optionsParent;
    [SerializeField] private GameObject m_continueOptions;
    [SerializeField] private Image m_lock;

    [Header("Buttons")]
    [SerializeField] private Button m_continue;
    [SerializeField] private Button m_loadGame;
    [SerializeField] private Button m_newGame;
    [SerializeField] private Button m_newGameHard;

    private CareerModeManager m_careerManager;
    private MainMenu m_mainMenu;
    private GameMode m_gameMode;
    private MenuContextManager m_contextManager;

    private delegate void CollapseCareerOptionsAction(GameMode current);
    /// <summary>
    /// Static, so every instance hears every raise. Each instance subscribes in Start and
    /// unsubscribes in OnDestroy, so destroyed entries are not called.
    /// </summary>
    private static event CollapseCareerOptionsAction CollapseOtherCareerOptions;

    private void Awake()
    {
        // Runs in Awake because OnEnable, which Unity calls before Start, already reads
        // m_gameMode.
        switch (m_id)
        {
            case CareerID.Classic:
                {
                    m_gameMode = GameMode.CAREER;
                    break;
                }
            case CareerID.eSports:
                {
                    m_gameMode = GameMode.DLC_ESPORTS;
                    break;
                }
        }
    }

    private void Start()
    {
        CollapseOtherCareerOptions += OnCollapse;

        m_careerManager = CareerModeManager.Instance;
        m_mainMenu = GetComponentInParent<MainMenu>();
        m_contextManager = GetComponentInParent<MenuContextManager>();

        // A missing manager counts as invalid and leaves the entry locked.
        bool isValid = m_careerManager && m_careerManager.IsCareerDLCValid(m_id);
        if (isValid)
        {
            m_career.onClick.AddListener(() => OnClick(true));
            InitButtons();
            SetLocked(false);
        }
        else
        {
            m_career.onClick.AddListener(() => ShowCareerPreview());
            SetLocked(true);
        }

        // GetInt returns 0 when the key was never saved, so in that case the entry whose ID value
        // is 0 is opened here.
        int lastCareerModePlayed = PlayerPrefs.GetInt("LastCareerModePlayed");
        if (lastCareerModePlayed == (int)m_id)
        {
            // Invoking the listener wired above either expands the options or, for a locked entry,
            // shows the preview.
            m_career.onClick.Invoke();
        }
    }

    private void InitButtons()
    {
        if (m_continue)
        {
            m_continue.onClick.AddListener(() => ContinueGame());
        }
        if (m_loadGame)
        {
            m_loadGame.onClick.AddListener(() => ShowLoadMenu());
        }
        if (m_newGame)
        {
            m_newGame.onClick.AddListener(() => PlayNewGame(false));
        }
        if (m_newGameHard)
        {
            // The hard mode button stays hidden until hard mode is unlocked, but its listener is
            // added either way.
            m_newGameHard.gameObject.SetActive(Achievements.IsHardModeUnlocked());
            m_newGameHard.onClick.AddListener(() => PlayNewGame(true));
        }
    }

    private void SetLocked(bool value)
    {
        if (m_lock) { m_lock.gameObject.SetActive(value); }
    }

    private void OnClick(bool active)
    {
        // The open entry's button stays disabled until another entry collapses it.
        m_career.interactable = !active;

        SetContext(active);
        ShowOptions(active);

        if (CollapseOtherCareerOptions != null)
        {
            // Raised with this entry's mode. OnCollapse on this instance sees the same mode and
            // does nothing, while the others close.
            CollapseOtherCareerOptions(m_gameMode);
        }
    }

    private void OnCollapse(GameMode mode)
    {
        if (mode != m_gameMode)
        {
            m_career.interactable = true;
            ShowOptions(false);
        }
    }

    private void SetContext(bool active)
    { 
        if (m_contextManager)
        {
            m_contextManager.SetContext(m_id);
        }
        else
        {
            Debug.LogWarning("CareerModeButton: Background Manager is missing! Could not apply the background.");
        }
    }

    private void ShowOptions(bool active)
    {
        if (active)
        {
            // Recorded only when opening, so closing leaves the last opened mode selected.
            CareerModeManager.Instance.CareerModeToLoad = (int)m_id;
        }
        m_optionsParent.SetActive(active);
    }

    private void ShowCareerPreview()
    {
        CareerModeManager.Instance.CareerModeToLoad = (int)m_id;
        CareerModeManager.Instance.ShowCareerPreview(true);
    }

    private void OnEnable()
    {
        // Hides the continue options group when no save header has this entry's game mode.
        bool noSave = !SaveLoadSystem.GetSaveGames().Any(x => x.m_header.m_gameMode == m_gameMode);
        if (noSave)
        {
            m_continueOptions.SetActive(false);
        }
    }

    public void PlayNewGame(bool hardmode)
    {
        // Every launch path calls LoadCareerMode before MainMenu starts or shows the game.
        CareerModeManager.Instance.LoadCareerMode(m_id);
        m_mainMenu.PlayCareer(m_gameMode, hardmode);
    }

    public void ContinueGame()
    {
        CareerModeManager.Instance.LoadCareerMode(m_id);
        m_mainMenu.ContinueCareer(m_gameMode);
    }

    public void ShowLoadMenu()
    {
        CareerModeManager.Instance.LoadCareerMode(m_id);
        m_mainMenu.ShowLoadMenu(m_gameMode);
    }

    private void OnDestroy()
    {
        CollapseOtherCareerOptions -= OnCollapse;
    }
}
