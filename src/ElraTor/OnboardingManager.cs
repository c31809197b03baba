/*
 * Queues onboarding pop-ups and shows them one at a time. TriggerMessage enqueues a message unless
 * onboarding is off, it is already showing or queued, or it was seen before and not forced. Tick
 * (called from outside) dequeues the next message only in a game state that allows tutorials. It
 * then sets it as current and pushes an OnboardingUIState over OnboardingUI. OnboardingUI calls
 * ClearCurrentMessage when the message is dismissed, which lets the next one show.
 */
using System.Collections.Generic;
using PCBS;
using UnityEngine;

namespace ElraTor
{
    public class OnboardingManager : MonoBehaviour
    {
        [SerializeField]
        private OnboardingUI m_onboardingUI;
        [SerializeField]
        private bool m_disableForTestScene;
        /// <summary>
        /// Pending messages in first-in, first-out order. The 8 is only the starting capacity.
        /// </summary>
        private Queue<OnboardingMessages> m_messageQueue = new Queue<OnboardingMessages>(8);
        /// <summary>
        /// NOT_SET means no pop-up is on screen, which AnyOnboardingShowing and IsShowing depend
        /// on.
        /// </summary>
        private OnboardingMessages m_currMessage = OnboardingMessages.NOT_SET;

        public void TriggerStartMessages()
        {
            EsportsStoryDLC instance = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            if (!instance.Progression.EasyModeData.HasShownIntroPopUp)
                instance.NewGameDialogueRequested = true;
            // A scene that is neither the arena nor the starter scene counts as a new workshop.
            if (!instance.IsCurrentSceneTheArena() && !instance.IsCurrentSceneTheStarter())
                this.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_NEWWORKSHOP);
            if (!instance.IsCurrentSceneTheArena())
                return;
            this.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_ARENA);
        }

        public void TriggerMessage(
          OnboardingMessages _messageID,
          bool _forceShow = false)
        {
            EsportsStoryDLC instance = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            // Checks in order: the debug config must allow onboarding, the message must not be the
            // current one, an already-seen message needs _forceShow, and duplicates in the queue
            // are rejected.
            if (!instance.DebugSceneConfig.ShowOnboarding || this.m_currMessage == _messageID || !_forceShow && instance.Progression.HasOnboardingMessageBeenSeen(_messageID) || this.m_messageQueue.Contains(_messageID))
                return;
            this.m_messageQueue.Enqueue(_messageID);
        }

        private void ShowMessage(OnboardingMessages _messageID)
        {
            this.m_onboardingUI.Init(this, _messageID);
            OnboardingUIState onboardingUiState = new OnboardingUIState(this.m_onboardingUI.gameObject);
            onboardingUiState.SetBackButton(false);
            // Back button is turned off, so the pop-up can only be closed through
            // OnboardingUI.Dismiss.
            GameController.Get().SetCurrentState(onboardingUiState);
        }

        public bool IsShowing(OnboardingMessages _messageID) => this.m_currMessage == _messageID;

        public void ClearCurrentMessage() => this.m_currMessage = OnboardingMessages.NOT_SET;

        public bool AnyOnboardingShowing() => this.m_currMessage != OnboardingMessages.NOT_SET;

        private static bool IsMessageEasyModeIntro(OnboardingMessages _message) => false;

        /// <summary>
        /// True when the current or the next queued message is an easy-mode intro.
        /// IsMessageEasyModeIntro returns false for every message, so this is false.
        /// </summary>
        public bool ShowingTheInitialOnboardingMessage()
        {
            if (OnboardingManager.IsMessageEasyModeIntro(this.m_currMessage))
                return true;
            return this.m_messageQueue.Count > 0 && OnboardingManager.IsMessageEasyModeIntro(this.m_messageQueue.Peek());
        }

        private bool DoesThisStateAllowTutorials()
        {
            switch (GameController.Get().GetCurrentGameState())
            {
                case GameState.LookingAtMonitorState:
                case GameState.WalkingState:
                case GameState.DLC_UsingPhoneState:
                    return true;
                // In a generic UI state, tutorials may show only when the top UI object carries a
                // DaySummary component.
                case GameState.UI:
                    bool daySummaryShowing = false;
                    State attempting = GameController.Get().GetCurrentStateForOneSpecificInstanceWhereINeedItDontUseThisGenerically();
                    if (attempting != null && attempting is UIState uiState)
                    {
                        GameObject uiGameObject = uiState.GetUIGameObject();
                        if (uiGameObject != null && uiGameObject.GetComponent<DaySummary>() != null)
                            daySummaryShowing = true;
                    }
                    return daySummaryShowing;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Queues the persistent-PC tutorial when _jobID names an esports job whose target and
        /// description IDs both match the fixed IDs below. It does nothing once that tutorial has
        /// been seen.
        /// </summary>
        public void CheckEsportsFirstPC(int _jobID)
        {
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PERSISTENTPC))
                return;
            foreach (Job job in CareerStatus.Get().GetJobs())
            {
                if (job is EsportsJob esportsJob && esportsJob.GetId() == _jobID && esportsJob.Target != null && esportsJob.Target.ID == "C_1A1" && esportsJob.GetDesc().m_id == "MANAGER_C_1A1")
                    this.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PERSISTENTPC);
            }
        }

        public void Tick()
        {
            // While easy-mode settings are requested, the queue waits, because
            // IsMessageEasyModeIntro returns false for every message. The message is moved to
            // m_currMessage before ShowMessage, so IsShowing is already true when the UI state is
            // pushed.
            if (this.m_disableForTestScene || this.m_messageQueue.Count <= 0 || !this.DoesThisStateAllowTutorials() || SceneOnlySingleton<EsportsStoryDLC>.Instance.EasyModeSettingsRequested() && !OnboardingManager.IsMessageEasyModeIntro(this.m_messageQueue.Peek()))
                return;
            OnboardingMessages nextMessage = this.m_messageQueue.Dequeue();
            this.m_currMessage = nextMessage;
            this.ShowMessage(nextMessage);
        }

        public enum OnboardingMessages
        {
            NOT_SET = -1,
            TUTORIAL_POPUP_MAINGAME = 0,
            TUTORIAL_POPUP_PHONE = 1,
            TUTORIAL_POPUP_PERSISTENTPC = 2,
            TUTORIAL_POPUP_ARENA = 3,
            TUTORIAL_POPUP_DISASTER = 4,
            TUTORIAL_POPUP_CLEANINGJOB = 5,
            TUTORIAL_POPUP_HOW_TO_RESTART = 6,
            TUTORIAL_POPUP_NEWWORKSHOP = 7,
            TUTORIAL_POPUP_MIDWEEK_DEADLINES = 8,
            TUTORIAL_POPUP_LOCKDOWN = 9,
        }
    }
}
