/*
 * Drives the on-screen phone through the modes DISABLED (hidden), MINIMISED and MAXIMISED. SetMode
 * plays the matching animator triggers and makes the MobilePhone available or not. Each frame,
 * Update hides the phone when the game state calls for it and restores it to minimised afterwards.
 * It then acts on the use-phone button or a pending MaximisePhone request. In normal scenes,
 * opening pushes a PhoneState, whose OnStateEnter maximises the phone, and closing goes back
 * through the state stack. The standalone test scene skips the state machine, sets up fake league
 * results, optionally starts a phase timer and toggles modes directly.
 */
using PCBS;
using UnityEngine;

namespace ElraTor
{
    public class PhoneController : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_uiRoot;
        [SerializeField]
        private Animator m_openCloseAnimator;
        [SerializeField]
        private Animator m_vibrateAnimator;
        [SerializeField]
        private MobilePhone m_mobilePhone;
        [Header("For Testing")]
        [SerializeField]
        private bool m_standaloneTestScene;
        [SerializeField]
        private CanvasGroup m_canvasGroup;
        /// <summary>
        /// Set the first time the phone is maximised, so the phone tutorial is requested only once
        /// per controller.
        /// </summary>
        private bool m_everMaximised;
        /// <summary>
        /// One-shot open request from MaximisePhone. Update clears it after acting on it.
        /// </summary>
        private bool m_forcePhoneOpen;
        /// <summary>
        /// Set by HidePhone. Nothing in this class clears it, so the phone stays hidden from then
        /// on.
        /// </summary>
        private bool m_forcePhoneHidden;

        [SerializeField]
        private float m_arenaTimer = 5f;
        [SerializeField]
        private int m_initialLikes = 12;
        /// <summary>
        /// Blocks the use-phone button and the canvas input, while the phone can still be shown and
        /// opened through MaximisePhone.
        /// </summary>
        private bool m_disabledPhone;
        /// <summary>
        /// Starts as UNSET so the first SetMode call in Awake is never skipped as a repeat.
        /// </summary>
        private PhoneController.PhoneControllerMode m_currControllerMode = PhoneController.PhoneControllerMode.UNSET;

        public MobilePhone Phone => this.m_mobilePhone;

        private void Awake()
        {
            if (this.m_standaloneTestScene)
                this.SetMode(PhoneController.PhoneControllerMode.MAXIMISED);
            else
                this.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
        }

        private void Start()
        {
            if (!this.m_standaloneTestScene)
                return;
            // Test setup: the event results are faked for LEAGUE_1 twice and for LEAGUE_2 once,
            // each time making that the current event.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEvent("LEAGUE_1");
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.FakeResultsForCurrentEvent();
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.FakeResultsForCurrentEvent();
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEvent("LEAGUE_2");
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.FakeResultsForCurrentEvent();
            // A negative m_arenaTimer skips starting the phase timer.
            if (this.m_arenaTimer < 0f)
                return;
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StartPhaseTimer(this.m_arenaTimer);
        }

        public void DisablePhone()
        {
            this.m_disabledPhone = true;
            this.m_canvasGroup.interactable = false;
        }

        public bool IsPhoneDisabled() => this.m_disabledPhone;

        public void SetMode(
          PhoneController.PhoneControllerMode _newControllerMode)
        {
            // Repeat calls return early. Update calls SetMode every frame while the phone is
            // hidden, so without this check the triggers would restart each frame.
            if (this.m_currControllerMode == _newControllerMode)
                return;
            this.m_currControllerMode = _newControllerMode;
            // All triggers are cleared first, so one left unused by an earlier mode cannot fire
            // after the switch.
            this.m_openCloseAnimator.ResetTrigger("Hidden");
            this.m_openCloseAnimator.ResetTrigger("Minimised");
            this.m_openCloseAnimator.ResetTrigger("Maximised");
            this.m_vibrateAnimator.ResetTrigger("Vibrate");
            this.m_vibrateAnimator.ResetTrigger("StopVibrate");
            switch (this.m_currControllerMode)
            {
                case PhoneController.PhoneControllerMode.DISABLED:
                    this.m_openCloseAnimator.SetTrigger("Hidden");
                    this.m_vibrateAnimator.SetTrigger("StopVibrate");
                    this.m_mobilePhone.SetAvailable(false);
                    break;
                // Vibration is not stopped here, unlike DISABLED and MAXIMISED, so a vibrating
                // phone keeps vibrating when minimised.
                case PhoneController.PhoneControllerMode.MINIMISED:
                    this.m_openCloseAnimator.SetTrigger("Minimised");
                    this.m_mobilePhone.SetAvailable(false);
                    break;
                case PhoneController.PhoneControllerMode.MAXIMISED:
                    this.m_openCloseAnimator.SetTrigger("Maximised");
                    this.m_vibrateAnimator.SetTrigger("StopVibrate");
                    this.m_mobilePhone.SetAvailable(true);
                    if (!this.m_everMaximised)
                    {
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Onboarding.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE);
                        this.m_everMaximised = true;
                        break;
                    }
                    break;
                default:
                    Debug.LogWarning("PhoneController:SetMode:No animator state for: " + _newControllerMode);
                    break;
            }
        }

        public void MaximisePhone() => this.m_forcePhoneOpen = true;

        public void MinimisePhone()
        {
            // Ignored while the phone is force-hidden or disabled, so this cannot bring a hidden
            // phone back.
            if (this.m_forcePhoneHidden || this.m_currControllerMode == PhoneController.PhoneControllerMode.DISABLED)
                return;
            this.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
        }

        public bool IsMaximised() => this.m_currControllerMode == PhoneController.PhoneControllerMode.MAXIMISED;

        public bool IsMinimised() => this.m_currControllerMode == PhoneController.PhoneControllerMode.MINIMISED;

        public void HidePhone() => this.m_forcePhoneHidden = true;

        public bool IsInUse() => this.m_currControllerMode == PhoneController.PhoneControllerMode.MAXIMISED;

        private bool ShouldHidePhone()
        {
            if (this.m_standaloneTestScene)
                return false;
            GameState gameState = GameController.Get().GetCurrentGameState();
            // Forced hiding wins over every game-state rule below, but not over the standalone
            // test scene.
            if (this.m_forcePhoneHidden)
                return true;
            if (gameState == GameState.DLC_ArenaState)
            {
                // In the arena the phone is hidden unless an ArenaManager exists and allows it.
                if (!SceneOnlySingleton<ArenaManager>.InstanceExists)
                    return true;
                return !SceneOnlySingleton<ArenaManager>.Instance.IsPhoneAllowed();
            }
            // In the onboarding state the phone stays visible, except during the lockdown message
            // or while a monitor state is still on the stack.
            if (gameState == GameState.DLC_UI_Onboarding && SceneOnlySingleton<EsportsStoryDLC>.Instance.Onboarding.IsShowing(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_LOCKDOWN) || gameState == GameState.DLC_UI_Onboarding && GameController.Get().IsStateInStack(GameState.LookingAtMonitorState))
                return true;
            switch (gameState)
            {
                case GameState.WalkingState:
                case GameState.DLC_UsingPhoneState:
                    return false;
                default:
                    // Apart from the onboarding case above, the phone is shown only while walking
                    // or using the phone.
                    return gameState != GameState.DLC_UI_Onboarding;
            }
        }

        private bool ShouldAllowPhoneButton()
        {
            return GameController.Get().GetCurrentGameState() != GameState.DLC_UI_Onboarding;
        }

        public void TriggerVibrate()
        {
            if (this.m_currControllerMode == PhoneController.PhoneControllerMode.DISABLED)
                return;
            this.m_vibrateAnimator.SetTrigger("Vibrate");
        }

        private void Update()
        {
            if (this.ShouldHidePhone())
                this.SetMode(PhoneController.PhoneControllerMode.DISABLED);
            else if (this.m_currControllerMode == PhoneController.PhoneControllerMode.DISABLED)
                this.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
            // Acts only when the phone is not hidden, the onboarding state is not active, and
            // either the button was pressed with the phone enabled or MaximisePhone asked for it.
            if (this.m_currControllerMode == PhoneController.PhoneControllerMode.DISABLED || !(PCBSInput.m_dlcUsePhone.IsDown() && !this.m_disabledPhone) && !this.m_forcePhoneOpen || !this.ShouldAllowPhoneButton())
                return;
            if (!this.m_standaloneTestScene)
            {
                if (this.m_currControllerMode == PhoneController.PhoneControllerMode.MAXIMISED)
                {
                    // A forced request never closes an already maximised phone. Otherwise going
                    // back leaves PhoneState, and PhoneState.HandleExit minimises the phone.
                    if (!this.m_forcePhoneOpen)
                        GameController.Get().GoBackExternal();
                }
                else if (GameController.Get().GetCurrentGameState() != GameState.DLC_UsingPhoneState)
                    GameController.Get().SetCurrentState(new PhoneState(this));
            }
            else if (this.m_currControllerMode == PhoneController.PhoneControllerMode.MAXIMISED)
                this.SetMode(PhoneController.PhoneControllerMode.MINIMISED);
            else
                this.SetMode(PhoneController.PhoneControllerMode.MAXIMISED);
            this.m_forcePhoneOpen = false;
        }

        public enum PhoneControllerMode
        {
            UNSET = -1,
            DISABLED = 0,
            MINIMISED = 1,
            MAXIMISED = 2,
        }
    }
}
