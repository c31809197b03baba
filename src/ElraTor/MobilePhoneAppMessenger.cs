/*
 * Drives a phone messenger app that switches between a list of conversation threads and one open
 * thread. Each Tick goes only to the panel that is currently shown. Both panels get a
 * back-reference in Awake. A click in the list comes back here to switch mode and load the chosen
 * thread. Unread counts are summed across the story's active message lists for the app badge. Job
 * emails of the phone category become conversation messages through a listener registered in
 * Start.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class MobilePhoneAppMessenger : MobilePhoneAppBase
    {
        private enum PhoneMode
        {
            ConversationList,
            SingleConveration,
        }

        /// <summary>
        /// Only ever set through SetPhoneMode, so it always matches which of the two panels is
        /// active.
        /// </summary>
        PhoneMode m_currMode;

        [SerializeField]
        MobilePhoneAppMessengerConversationList m_conversationList;
        [SerializeField]
        MobilePhoneAppMessengerSingleConversation m_singleConversation;
        [SerializeField]
        Sprite[] m_emojiSprites;

        /// <summary>
        /// Keeps the phone onboarding popup to at most one trigger per instance.
        /// </summary>
        bool m_shownOnboarding;

        void Awake()
        {
            // Both panels need this back-reference before anything is shown, because their clicks
            // and sprite lookups go through this app.
            m_conversationList.Initialise(this);
            m_singleConversation.Initialise(this);

            m_conversationList.SetUpConversationList();

            SetPhoneMode(PhoneMode.ConversationList);
        }

        void Start()
        {
            var career = CareerStatus.Get();
            // Career status may be absent, and then no job emails are turned into messages.
            if (career)
            {
                career.RegisterEmailListener(NewEmailReceived);
            }
        }

        private void OnDestroy()
        {
            // Guarded because the story singleton may not exist when this object is destroyed;
            // when it does exist, all running conversations are stopped.
            if(SceneOnlySingleton<EsportsStoryDLC>.InstanceExists)
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.StopAll();
            }
        }

        public void OnConversationClicked(string _id)
        {
            // Mode is switched first, so the thread panel is already active when SetConversationID
            // refreshes and lays out its items.
            SetPhoneMode(PhoneMode.SingleConveration);
            m_singleConversation.SetConversationID(_id);
        }

        public override bool ShouldShowBackButton()
        {
            // The list view has no earlier screen inside the app, so back goes to the phone home
            // screen instead.
            if(m_currMode == PhoneMode.ConversationList)
            {
                return false;
            }
            return true;
        }

        public override void OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            if (m_currMode == PhoneMode.ConversationList)
            {
                m_mobilePhone.OnHomeButtonPressed();
            }
            else
            {
                SetPhoneMode(PhoneMode.ConversationList);
            }
        }

        public override void OnClosed()
        {
            base.OnClosed();

            SetPhoneMode(PhoneMode.ConversationList);
        }

        void SetPhoneMode(PhoneMode _newMode)
        {
            m_currMode = _newMode;

            switch (m_currMode)
            {
                case PhoneMode.ConversationList:
                    m_conversationList.Show(true);
                    m_singleConversation.Show(false);
                    break;

                case PhoneMode.SingleConveration:
                    m_conversationList.Show(false);
                    m_singleConversation.Show(true);
                    break;
            }
        }

        public override int GetNumNewNotifications()
        {
            int totalNumUnread = 0;

            EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            LinkedList<MobilePhoneConversationManager.MessageList> allLiveList = story.Progression.ActiveMessageLists;
            foreach(MobilePhoneConversationManager.MessageList l in allLiveList)
            {
                totalNumUnread += l.NumUnread;
            }

            // The popup needs four things: not shown yet, more than one second since the level
            // loaded, at least one unread message, and the phone showing. For example, 3 unread at
            // 0.5 seconds waits for a later call.
            if (!m_shownOnboarding && Time.timeSinceLevelLoad > 1.0f && totalNumUnread > 0 && story.IsPhoneShowing())
            {
                story.Onboarding.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_PHONE, false);
                m_shownOnboarding = true;
            }

            return totalNumUnread;
        }

        public Sprite GetSpriteByID(int _id)
        {
            // Any out-of-range ID, such as -1 or Length, logs a warning and uses sprite 0 rather
            // than the nearest end.
            if(_id < 0 || _id >= m_emojiSprites.Length)
            {
                Debug.LogWarning("MobilePhoneAppMessenger:GetSpriteByID:ID out of range. Will be clamped: " + _id);
                _id = 0;
            }

            return m_emojiSprites[_id];
        }

        void NewEmailReceived(IEmail email, bool newlyGenerated)
        {
            EsportsJob job = email as EsportsJob;
            // Non-job emails and jobs of any other category are ignored.
            if (job == null || job.JobCategory != EsportsJob.SportsJobCategory.PHONE_Normal)
                return;

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateJobMessage(job.GetBodyLookUp(), job.Target);
        }

        public override void Tick()
        {
            base.Tick();

            // Only the visible panel is ticked, so the hidden one does no work.
            switch (m_currMode)
            {
                case PhoneMode.ConversationList:
                    m_conversationList.Tick();
                    break;

                case PhoneMode.SingleConveration:
                    m_singleConversation.Tick();
                    break;
            }
        }
    }
}
