/*
 * Wires the in-game pause menu's buttons to GameController actions once on Awake, and shows or
 * hides each button according to the game mode and the active DLC. The freebuild and tool option
 * buttons open the same FreebuildOptions panel with different titles. The DLC difficulty panel is
 * opened as a UI state with its back button turned off.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour {
    public Button resumeButton;
    public Button toolOptionsButton;
    public Button saveGameButton;
    public Button freebuildOptionsButton;
    public Button changeWorkshopButton;
    public Button mainMenuButton;
    public Button dlcDifficultyButton;
    public MenuContext context;

    private GameController ctrl;

    void Awake() {
        ctrl = GameController.Get();
        resumeButton.onClick.AddListener(() => {
            ctrl.GoToPreviousState();
        });
        context.options.onClick.AddListener(ctrl.ToggleOptions);

        // Listeners are attached only in the modes where the matching button is made visible
        // below, so a hidden button has no handler.
        if (ctrl.m_gameMode == GameMode.FREEBUILD) {
            freebuildOptionsButton.onClick.AddListener(() => {
                OpenFreebuildOptions(I2.Loc.ScriptLocalization.OptionsMenu.FreebuildOptions);
            });
        }

        if (ctrl.m_gameMode == GameMode.CAREER || GameController.IsElratorDLC()) {
            toolOptionsButton.onClick.AddListener(() => {
                OpenFreebuildOptions(I2.Loc.ScriptLocalization.OptionsMenu.ToolOptions);
            });
        }

        changeWorkshopButton.onClick.AddListener(ctrl.OpenWorkshopSelection);
        mainMenuButton.onClick.AddListener(ctrl.GoToMainMenu);
        context.exit.onClick.AddListener(ctrl.ExitGame);
        saveGameButton.onClick.AddListener(ctrl.ShowSaveMenu);

        freebuildOptionsButton.gameObject.SetActive(ctrl.m_gameMode == GameMode.FREEBUILD);
        toolOptionsButton.gameObject.SetActive(ctrl.m_gameMode == GameMode.CAREER || GameController.IsElratorDLC());
        saveGameButton.gameObject.SetActive(ctrl.m_gameMode == GameMode.CAREER || GameController.IsElratorDLC());
        // Workshop swapping is offered only when the workshop manager allows it, outside the
        // how-to-build mode, and never in the Elrator DLC.
        changeWorkshopButton.gameObject.SetActive(PCBS.WorkshopManager.IsSwapActive && ctrl.m_gameMode != GameMode.HOW_TO_BUILD_A_PC && !GameController.IsElratorDLC());

        dlcDifficultyButton.onClick.AddListener(() => { OpenDLCDifficultyOptions(); });
        dlcDifficultyButton.gameObject.SetActive(GameController.IsEsportsDLC());
    }

    /// <summary>
    /// Both menu entries reuse the single FreebuildOptions panel and change only its title text;
    /// which tools it lists depends on the game-mode check in that panel.
    /// </summary>
    private void OpenFreebuildOptions(string title) {
        WorkshopUI.m_freebuildOptions.m_title.text = title;
        ctrl.SetCurrentState(new UIState(WorkshopUI.m_freebuildOptions.gameObject, null));
    }

    /// <summary>
    /// Static, so it needs no menu instance. Leaving this state runs the settings panel's own exit
    /// handler, and the back button is turned off for it.
    /// </summary>
    public static void OpenDLCDifficultyOptions() {
        var state = new UIState(WorkshopUI.m_dlcDifficultySettings.gameObject, () => { WorkshopUI.m_dlcDifficultySettings.HandleExitButton(); });
        state.SetBackButton(false);
        GameController.Get().SetCurrentState(state);
    }
}
