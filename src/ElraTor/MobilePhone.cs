
/*
 * Drives an in-game phone screen that hosts a fixed array of app components, and at most one of
 * them is the current app at a time. Start gives each app a back-reference to this phone, resets
 * all conversations and returns silently to the home screen. Icon presses make one app current and
 * showing, and the home button hides every app and closes the current one. Each frame Update
 * refreshes the clock and either the arena timer or the calendar date, then ticks the current app,
 * or on the home screen lets every app refresh its icon badge, and LateUpdate shows the
 * back-button objects whenever an app is current.
 */
namespace ElraTor
{
    using JetBrains.Annotations;
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhone : MonoBehaviour
    {
        [SerializeField]
        private MobilePhoneAppBase[] m_apps;

        /// <summary>
        /// Null means the home screen is showing; IsOnHomeScreen, Update, LateUpdate and
        /// CloseCurrentApp all branch on this.
        /// </summary>
        private MobilePhoneAppBase m_currApp;

        [SerializeField]
        private GameObject[] m_backButtonRoots;

        [SerializeField]
        private CanvasGroup m_canvasGroup;

        [SerializeField]
        private Text m_actualTimeText;

        [Header("Date and Arena Timer")]
        [SerializeField]
        private GameObject m_dateRoot;

        [SerializeField]
        private Text m_dateText;

        [SerializeField]
        private GameObject m_arenaTimerRoot;

        [SerializeField]
        private Text m_arenaTimerText;

        [SerializeField]
        private GameObject m_arenaTimerNormalRoot;

        [SerializeField]
        private GameObject m_arenaTimerFrozenRoot;

        [UsedImplicitly]
        public void Start()
        {
            // Apps must get their phone reference before any of them calls back into it, for
            // example through OnHomeButtonPressed from a back press.
            for (int i = 0; i < m_apps.Length; i++)
            {
                m_apps[i].Initialise(this);
            }
            
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.ResetAllConversations();

            // False skips the cancel sound, so the first return to the home screen at scene start
            // is silent.
            OnHomeButtonPressedInternal(false);
        }

        /// <summary>
        /// Turns input on the canvas group on or off; making the phone unavailable also returns to
        /// the home screen without sound, so no app stays open behind a phone that cannot be
        /// touched.
        /// </summary>
        public void SetAvailable(bool _available)
        {
            m_canvasGroup.blocksRaycasts = _available;
            m_canvasGroup.interactable   = _available;

            if (!_available)
            {
                OnHomeButtonPressedInternal(false);
            }
        }

        public void OnHomeButtonPressed()
        {
            OnHomeButtonPressedInternal();
        }

        [UsedImplicitly]
        private void OnHomeButtonPressedInternal(bool _playAudio = true)
        {
            // Every app is hidden, not only the current one, so the home screen is clean even if
            // several app roots were left active.
            for (int i = 0; i < m_apps.Length; i++)
            {
                m_apps[i].SetShowing(false);
            }

            if (_playAudio)
            {
                PlayCancelSound();
            }

            // Runs after hiding so the closed app gets its OnClosed callback once its UI root is
            // already inactive.
            CloseCurrentApp();
        }

        /// <summary>
        /// Calls OnClosed on the current app and clears it; with no current app it does nothing, so
        /// calling it twice in a row runs OnClosed only once.
        /// </summary>
        private void CloseCurrentApp()
        {
            if (m_currApp != null)
            {
                m_currApp.OnClosed();
                m_currApp = null;
            }
        }

        [UsedImplicitly]

        public void OnBackButtonPressed()
        {
            PlayCancelSound();
            m_currApp.OnBackButtonPressed();
        }

        [UsedImplicitly]

        public void OnAppIconPressed(int _appIndex)
        {
            // Closing first means pressing the icon of the app that is already open still runs its
            // OnClosed and then, through SetShowing(true), its OnStartShowing again.
            CloseCurrentApp();

            // An index outside 0..Length-1 matches no app, so every app is hidden, m_currApp stays
            // null and only the select sound plays.
            for (int i = 0; i < m_apps.Length; i++)
            {
                if (i == _appIndex)
                {
                    m_currApp = m_apps[i];
                    m_apps[i].SetShowing(true);
                }
                else
                {
                    m_apps[i].SetShowing(false);
                }
            }

            PlaySelectSound();
        }

        public static void PlaySelectSound()
        {
            SoundPlayer.Get().Play2DSound(SceneOnlySingleton <EsportsStoryDLC>.Instance.Audio.m_phoneSelect);
        }

        public static void PlayCancelSound()
        {
            SoundPlayer.Get().Play2DSound(SceneOnlySingleton <EsportsStoryDLC>.Instance.Audio.m_phoneCancel);
        }

        /// <summary>
        /// A phase timer of zero or more counts as a running timed phase and shows the timer; a
        /// negative value shows today's date instead. For example t = 0 still shows the timer,
        /// while t = -1 shows the date.
        /// </summary>
        private void UpdateArenaTimeOrDate()
        {
            EsportsStoryDLC e = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            float t = e.Progression.PhaseTimer;
            bool showTimer = false;

            if (t >= 0)
            {
                showTimer                = true;
                m_arenaTimerText.text = UtilityTime.LocaliseTimeShort(t);
            }
            else
            {
                // The date text is only rewritten while no timer is shown.
                m_dateText.text = CareerStatus.Get().GetCalendar().GetDateString(CareerStatus.Get().GetToday(), "dddd, dd MMMM");
            }

            m_dateRoot.SetActive(!showTimer);
            m_arenaTimerRoot.SetActive(showTimer);

            if (showTimer)
            {
                // The normal and frozen timer roots are kept mutually exclusive, chosen by
                // TimerFrozenForEasyMode.
                m_arenaTimerNormalRoot.SetActive(!e.TimerFrozenForEasyMode());
                m_arenaTimerFrozenRoot.SetActive(e.TimerFrozenForEasyMode());
            }
        }

        public bool IsOnHomeScreen()
        {
            return m_currApp == null;
        }

        [UsedImplicitly]

        private void Update()
        {
            m_actualTimeText.text = UtilityTime.GetCurrentTimeLocalised();

            UpdateArenaTimeOrDate();

            // While an app is open only its Tick runs; here icon badges are refreshed only while
            // no app is current.
            if (m_currApp != null)
            {
                m_currApp.Tick();
            }
            else
            {
                for (int i = 0; i < m_apps.Length; i++)
                {
                    m_apps[i].TickForHomescreen();
                }
            }
        }

        [UsedImplicitly]

        private void LateUpdate()
        {
            // The back-button objects are active exactly when an app is current, whichever app it
            // is.
            bool showing;

            if (m_currApp == null)
            {
                showing = false;
            }
            else
            {
                showing = true;
            }

            for (int i = 0; i < m_backButtonRoots.Length; i++)
            {
                m_backButtonRoots[i].SetActive(showing);
            }
        }
    }
}
