/*
 * Sports app with a home screen and three sub-screens for teams, league and games; SetCurrentMode
 * keeps exactly one of the four active. Start initialises the team and game lists and enters HOME.
 * Back from a sub-screen returns to HOME, back from HOME returns to the phone's home screen, and
 * closing the app resets it to HOME so it reopens there.
 */
namespace ElraTor
{
    using JetBrains.Annotations;
    using UnityEngine;
    using UnityEngine.UI;

    public class MobilePhoneAppSports : MobilePhoneAppBase
    {
        private enum SportsMode
        {
            /// <summary>
            /// Starting at UNSET = -1 keeps the first SetCurrentMode(HOME) from being skipped by
            /// the equality check.
            /// </summary>
            UNSET = -1,
            HOME, TEAMS, LEAGUE, GAMES
        }

        [SerializeField]
        private GameObject m_homeScreen;

        [SerializeField]
        private MobilePhoneAppSportsLeagueTable m_leagueScreen;

        [SerializeField]
        private MobilePhoneAppSportsTeamList m_teamsScreen;

        [SerializeField]
        private MobilePhoneAppSportsGameList m_gamesScreen;

        private SportsMode m_currMode = SportsMode.UNSET;

        private void Start()
        {
            m_teamsScreen.Initialise();
            m_gamesScreen.Initialise();

            SetCurrentMode(SportsMode.HOME);
        }

        public override void OnBackButtonPressed()
        {
            base.OnBackButtonPressed();

            switch (m_currMode)
            {
                case SportsMode.HOME:
                {
                    m_mobilePhone.OnHomeButtonPressed();
                    break;
                }
                default:
                {
                    SetCurrentMode(SportsMode.HOME);
                    break;
                }
            }
        }

        public override void OnClosed()
        {
            base.OnClosed();

            SetCurrentMode(SportsMode.HOME);
        }

        private void SetCurrentMode(SportsMode _mode)
        {
            // Selecting the mode already shown does nothing, so the league screen is not refreshed
            // again.
            if (m_currMode == _mode)
            {
                return;
            }

            m_currMode = _mode;

            switch (m_currMode)
            {
                // Only the league screen refreshes on entry, jumping to the newest results each
                // time it is opened.
                case SportsMode.LEAGUE:
                {
                    m_leagueScreen.StartShowing();

                    break;
                }
            }

            m_homeScreen.SetActive(m_currMode == SportsMode.HOME);
            m_leagueScreen.gameObject.SetActive(m_currMode == SportsMode.LEAGUE);
            m_teamsScreen.gameObject.SetActive(m_currMode == SportsMode.TEAMS);
            m_gamesScreen.gameObject.SetActive(m_currMode == SportsMode.GAMES);
        }

        [UsedImplicitly]

        public void OnTeamsButtonPressed()
        {
            MobilePhone.PlaySelectSound();

            SetCurrentMode(SportsMode.TEAMS);
        }

        [UsedImplicitly]

        public void OnLeaguesButtonPressed()
        {
            MobilePhone.PlaySelectSound();

            SetCurrentMode(SportsMode.LEAGUE);
        }

        [UsedImplicitly]

        public void OnGamesButtonPressed()
        {
            MobilePhone.PlaySelectSound();

            SetCurrentMode(SportsMode.GAMES);
        }

        [UsedImplicitly]

        public override bool ShouldShowBackButton()
        {
            // The back button is wanted on every sub-screen and not on HOME.
            return m_currMode != SportsMode.HOME;
        }

        public override void Tick()
        {
            base.Tick();
        }
    }
}
