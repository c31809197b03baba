/*
 * Runs a phone app that shows league and total likes, the teams offered at the end of the current
 * event, and banners and pop-ups about whether a team switch is possible. Clicking a team row
 * opens the choose-team panel. Accepting there calls TeamHasBeenChosen, which plays the accept
 * animation, schedules a sound and disables the phone. OnFinalAcceptButton later commits the
 * stored team to the story. The app badge counts offered teams the player already has enough
 * league likes to join.
 */
using I2.Loc;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{ 
    public class MobilePhoneLikedIn : MobilePhoneAppBase
    {
        public Text m_leagueLikes;
        public Text m_totalLikes;

        [SerializeField]
        GameObject m_bannerInProgress;
        [SerializeField]
        GameObject m_bannerChooseTeam;

        /// <summary>
        /// A fixed set of row slots; rows beyond the current event's choices are hidden, not
        /// spawned.
        /// </summary>
        public MobilePhoneLikedInTeamEntry[] m_teamEntries;

        [SerializeField]
        MobilePhoneLikedInChooseTeam m_chooseTeam;

        [SerializeField]
        Animator m_acceptAnimAnimator;
        [SerializeField]
        RawImage m_acceptAnimLogo;

        /// <summary>
        /// Set by TeamHasBeenChosen and read by OnFinalAcceptButton, so the two must run in that
        /// order.
        /// </summary>
        EsportsTeamDesc m_chosenTeam;

        [SerializeField]
        float m_audioDelay = 0.5f;

        /// <summary>
        /// Raised by Tick or by a positive badge count and cleared at the end of every Update, so
        /// it must be raised again each frame to keep the timer running.
        /// </summary>
        bool m_shouldIncrementOnboardingTimer;
        float m_onboardingTimer;

        [SerializeField]
        GameObject m_popUpNoChoice;
        [SerializeField]
        GameObject m_popUpFinalLeague;

        public override void OnStartShowing()
        {
            base.OnStartShowing();
            m_chooseTeam.Initialise(this);
            // The choose panel starts hidden each time the app opens, so an earlier selection does
            // not reappear.
            m_chooseTeam.Hide();
            RefreshTeamList(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent);
        }

        public void RefreshTeamList(EsportsEventDesc _event)
        {
            for(int i = 0; i < m_teamEntries.Length; ++i)
            {
                // A null choice array hides every slot. For example, 2 choices and 4 slots show
                // slots 0 and 1 and hide 2 and 3.
                if(_event.EndLeagueTeamChoice != null && i < _event.EndLeagueTeamChoice.Length)
                {
                    m_teamEntries[i].gameObject.SetActive(true);
                    m_teamEntries[i].SetTeam(this, _event.EndLeagueTeamChoice[i]);
                }
                else
                {
                    m_teamEntries[i].gameObject.SetActive(false);
                }
            }
        }

        public override int GetNumNewNotifications()
        {
            EsportsStoryDLC stories = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            int joinableTeamCount = 0;
            // No team counts as joinable while team switching is not allowed, whatever the likes.
            if (stories.AllowTeamSwitching())
            {
                int likes = stories.Progression.LeagueLikes;

                EsportsTeamDesc[] team = stories.Progression.CurrentEvent.EndLeagueTeamChoice;
                if(team != null)
                {
                    for(int i= 0; i < team.Length; ++i)
                    {
                        // Example: 120 league likes against teams needing 100 and 150 counts one
                        // team.
                        if(likes >= team[i].LikesRequiredToJoin)
                        {
                            ++joinableTeamCount;
                        }
                    }
                }
            }

            if(joinableTeamCount > 0)
            {
                m_shouldIncrementOnboardingTimer = true;
            }

            return joinableTeamCount;
        }

        public void ShowChooseTeam(EsportsTeamDesc _team)
        {
            m_chooseTeam.Show(_team);
        }

        public override void OnBackButtonPressed()
        {
            base.OnBackButtonPressed();
            m_mobilePhone.OnHomeButtonPressed();
        }

        public void TeamHasBeenChosen(EsportsTeamDesc _team)
        {
            m_chosenTeam = _team;
            m_acceptAnimLogo.texture = m_chosenTeam.LogoSmall;
            m_acceptAnimAnimator.gameObject.SetActive(true);

            PlaySoundDelayed(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_changeTeam, m_audioDelay);

            // The team is only stored here; SetNextTeam runs in OnFinalAcceptButton.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.DisablePhone();
        }

        void PlaySoundDelayed(Transform _sound, float _delay)
        {
            StartCoroutine(PlaySoundDelayedCoroutine(_sound, _delay));
        }

        /// <summary>
        /// Runs on this component, so deactivating its object before the delay ends stops the sound
        /// from playing.
        /// </summary>
        static IEnumerator PlaySoundDelayedCoroutine(Transform _sound, float _delay)
        {
            yield return new WaitForSeconds(_delay);
            SoundPlayer.Get().Play2DSound(_sound);
            yield break;
        }

        public void OnFinalAcceptButton()
        {
            SceneOnlySingleton<EsportsStoryDLC>.Instance.SetNextTeam(m_chosenTeam);
        }

        public override void Tick()
        {
            base.Tick();

            m_shouldIncrementOnboardingTimer = true;

            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            m_leagueLikes.text = progression.LeagueLikes.ToString();
            m_totalLikes.text = progression.TotalLikes.ToString();

            // Tick each team
            int i;
            for (i = 0; i < m_teamEntries.Length; ++i)
            {
                // Only rows active in the hierarchy are ticked, which skips slots hidden by
                // RefreshTeamList.
                if(m_teamEntries[i].gameObject.activeInHierarchy)
                {
                    m_teamEntries[i].Tick();
                }
            }

            // The no-choice pop-up needs an arena manager to exist and its mode to allow team
            // switching.
            bool foundArena = false;
            if (SceneOnlySingleton<ArenaManager>.InstanceExists)
            {
                if (SceneOnlySingleton<ArenaManager>.Instance.ArenaModeAllowsTeamSwitching())
                {
                    foundArena = true;
                }
            }

            bool isFinalLeague = SceneOnlySingleton<EsportsStoryDLC>.Instance.IsFinalLeague();

            // When switching is allowed, only the choose banner shows. Otherwise the in-progress
            // banner shows unless this is the final league.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.AllowTeamSwitching())
            {
                // Show the choose team banner
                m_bannerChooseTeam.SetActive(true);
                m_bannerInProgress.SetActive(false);
                m_popUpNoChoice.SetActive(false);
            }
            else
            {
                m_bannerChooseTeam.SetActive(false);
                m_bannerInProgress.SetActive(!isFinalLeague);
                m_popUpNoChoice.SetActive(foundArena);
            }

            // The final-league pop-up is set on its own, apart from the banners.
            m_popUpFinalLeague.SetActive(isFinalLeague);
        }

        public void Update()
        {
            // Counts seconds only while the flag was raised since the last Update and the phone is
            // maximised; any other frame resets it to zero.
            if (m_shouldIncrementOnboardingTimer && SceneOnlySingleton<EsportsStoryDLC>.Instance.IsPhoneMaximised())
            {
                m_onboardingTimer += Time.deltaTime;
            }
            else
            {
                m_onboardingTimer = 0.0f;
            }

            m_shouldIncrementOnboardingTimer = false;
        }
    }
}
