/*
 * Runs the arena match as a per-frame state machine whose current mode is stored in the shared
 * esports progression object, not in this class. SetUp resets the local flags and calls SetMode,
 * which runs the entry actions for the new mode (music, screen fades, phase timers, game-state
 * changes) and then records that mode. Update adds to the arena time counters and changes mode
 * when the phase timer reaches zero or when TriggerIntervalComplete raises the interval flag. The
 * end-phase key goes through AllowedToEndPhase and a confirmation box into EndPhaseButtonPressed.
 * Fade and initialise coroutines call SetMode again when they finish, so some mode changes land
 * several frames later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    using EsportsProgression = EsportsStoryDLC.EsportsProgression;
    using GameState = PCBS.GameState;

    /// <summary>
    /// A scene-scoped singleton, so other code reaches it through its Instance in the same way this
    /// class reaches the esports story object.
    /// </summary>
    public class ArenaManager : SceneOnlySingleton<ArenaManager>
    {
        //Holders
        private bool m_intervalComplete = false;
        private bool m_intervalEmergency = false;
        /// <summary>
        /// Controls whether the phone opens by itself in FINISHED. It is set from outside through
        /// SetPhoneAllowed and cleared once a team selection is made.
        /// </summary>
        private bool m_isPhoneAllowed = false;
        private bool m_teamSelectionMade = false;
        /// <summary>
        /// Set to 0.5 seconds when an end-phase press is accepted and reduced every frame. While it
        /// is positive AllowedToEndPhase refuses, so a single key press cannot open two
        /// confirmation boxes.
        /// </summary>
        private float m_disableEndKeyTimer = 0f;
        /// <summary>
        /// Holds what was left on the phase timer when the player ended PRE_MATCH or INTERVAL
        /// early.
        /// </summary>
        private float m_timeRemainingWhenWorkEnded = 0f;
        public bool TriggerEmergencyScreen { get => m_triggerEmergencyScreen; set => m_triggerEmergencyScreen = value; }
        /// <summary>
        /// Seconds spent in FINISHED before the phone opens by itself. The longer value is used
        /// when the podium is shown.
        /// </summary>
        private const float c_waitTimeToAutoShowPhoneNoPodium = 7.5f;
        private const float c_waitTimeToAutoShowPhoneWithPodium = 10.5f;
        /// <summary>
        /// Loaded on entering FINISHED and counted down only while the phone is allowed.
        /// </summary>
        private float m_autoShowPhoneTimer = 0.0f;
        private bool m_triggerEmergencyScreen = false;
        /// <summary>
        /// Set when the locked pre-match phase is ended through the fade. Entering PRE_MATCH
        /// afterwards then does not start track 0 over the track 2 crossfade. SetUp does not clear
        /// it.
        /// </summary>
        private bool m_seemPreMatchFade = false;

        /// <summary>
        /// Hidden by SetUp and shown once the match moves past the pre-interval or the interval.
        /// </summary>
        public GameObject m_arenaLitterRootObject;

        #region Setup / State Changes

        /// <summary>
        /// The mode change runs first. An INITIALISING coroutine yields before it reads anything,
        /// so the flag resets below still come before it acts. _force re-runs the entry actions
        /// even when the mode is unchanged.
        /// </summary>
        public void SetUp( EsportsProgression.ArenaMode _mode, bool _force = false)
        {
            SetMode( _mode, _force);
            m_intervalComplete = false;
            m_intervalEmergency = false;
            m_isPhoneAllowed = false;
            m_teamSelectionMade = false;
            m_triggerEmergencyScreen = false;
            m_arenaLitterRootObject.SetActive(false);
        }

        /// <summary>
        /// Update picks up this flag in PRE_INTERVAL_DISASTER or PRE_INTERVAL_NORMAL and clears it
        /// when it moves on.
        /// </summary>
        public void TriggerIntervalComplete()
        {
            m_intervalComplete = true;
            m_intervalEmergency = false;
            m_triggerEmergencyScreen = false;
        }

        public bool IsDisasterInterval()
        {
            return SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrArenaMode == EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER;
        }

        /// <summary>
        /// A negative PreMatchLockedTimer means no locked duration was configured. In that case the
        /// locked phase runs for the full GameplayTimer and an error is logged.
        /// </summary>
        private float GetDoorLockedTime()
        {
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.PreMatchLockedTimer >= 0f)
            {
                return SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.PreMatchLockedTimer;
            }
            Debug.LogError("ArenaManager:No PreMatchLocked time set in the Timer story event. Will use the SetUp time for now, but this will need fixed");
            return SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GameplayTimer;
        }

        /// <summary>
        /// Without _force, asking for the current mode does nothing, so entry actions such as
        /// starting coroutines don't run twice. prevMode is captured here because CurrArenaMode is
        /// only overwritten after the switch. The FINISHED branch uses it to choose the results
        /// state.
        /// </summary>
        private void SetMode(EsportsProgression.ArenaMode _mode, bool _force = false)
        {
            EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            if (!_force && progression.CurrArenaMode == _mode)
            {
                return;
            }
            EsportsProgression.ArenaMode prevMode = progression.CurrArenaMode;

            switch (_mode)
            {
                case EsportsProgression.ArenaMode.INITIALISING:
                    // The coroutine waits until the gameplay timer is set and then moves on to
                    // PRE_MATCH_LOCKED.
                    StartCoroutine(WaitForInitialise());
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.PlayTrackOneShot(1);
                    progression.PhaseTimer = GetDoorLockedTime();
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_OUT:
                    m_seemPreMatchFade = true;
                    // The music crossfade and the screen fade run side by side. FadeOut leads into
                    // FADE_IN, which leads into PRE_MATCH.
                    StartCoroutine(FadeToTrack(2));
                    StartCoroutine(FadeOut());
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_IN:
                    StartCoroutine(FadeIn());
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH:
                    // Track 0 only starts when PRE_MATCH was reached without the locked-phase
                    // fade, for example when the locked timer simply ran out.
                    if( !m_seemPreMatchFade )
                    {
                        StartCoroutine(FadeToTrack(0));
                    }
                    // PRE_MATCH and INTERVAL both restart the phase timer from the same
                    // GameplayTimer value.
                    progression.PhaseTimer = progression.GameplayTimer;
                    break;
                case EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL:
                    // The normal and disaster pre-interval modes both push the Interval arena
                    // state. They differ only in what Update does once the interval completes.
                    GameController gc = GameController.Get();
                    gc.SetCurrentState( new ArenaState( ArenaState.ArenaType.Interval ) );
                    break;
                case EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER:
                    GameController gc2 = GameController.Get();
                    gc2.SetCurrentState( new ArenaState( ArenaState.ArenaType.Interval ) );

                    break;
                case EsportsProgression.ArenaMode.INTERVAL:
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Onboarding.TriggerMessage( OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_DISASTER );
                    progression.PhaseTimer = progression.GameplayTimer;
                    break;
                case EsportsProgression.ArenaMode.FINISHED:
                    GameController gc3 = GameController.Get();

                    m_triggerEmergencyScreen = false;
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ResetMatchTimers();

                    // The phone delay defaults to 7.5 seconds and becomes 10.5 seconds when the
                    // podium will be shown.
                    m_autoShowPhoneTimer = c_waitTimeToAutoShowPhoneNoPodium;
                    if (SceneOnlySingleton<EsportsStoryDLC>.Instance.ShouldShowPodium())
                    {
                        m_autoShowPhoneTimer = c_waitTimeToAutoShowPhoneWithPodium;
                    }

                    // FINISHED is entered straight from a normal pre-interval or after a disaster
                    // INTERVAL. Only the first path uses the results state without the fade to
                    // black.
                    if (prevMode == EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL)
                    {
                        gc3.SetCurrentState(new ArenaState(ArenaState.ArenaType.FinalResults_NoFadeToBlack));
                    }
                    else
                    {
                        gc3.SetCurrentState(new ArenaState(ArenaState.ArenaType.FinalResults));
                    }

                    break;
                default:
                    break;
            }

            // The mode is written after the entry actions, so code inside the switch still sees
            // the previous mode.
            progression.CurrArenaMode = _mode;
        }

        #endregion Setup / State Changes

        #region Team Selection

        /// <summary>
        /// Team switching is only considered once the match is FINISHED.
        /// </summary>
        public bool ArenaModeAllowsTeamSwitching()
        {
            EsportsProgression _progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            if( _progression.CurrArenaMode != EsportsProgression.ArenaMode.FINISHED ) return false;



            return true;
        }

        /// <summary>
        /// Switching also requires the story object to report that the team must change.
        /// </summary>
        public bool IsTeamSwitchingAllowed()
        {
            if (ArenaModeAllowsTeamSwitching() == false) return false;

            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.NeedToChangeTeam())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Has the same effect as the FINISHED branch of EndPhaseButtonPressed: the automatic phone
        /// stops and EndDayNow starts returning true.
        /// </summary>
        public void TeamSelectionMade()
        {
            m_isPhoneAllowed = false;
            m_teamSelectionMade = true;
        }

        /// <summary>
        /// Stays true until SetUp clears it.
        /// </summary>
        public bool EndDayNow()
        {
            return m_teamSelectionMade;
        }

        /// <summary>
        /// Writes the mode directly instead of calling SetMode, so no entry actions run. Update
        /// does nothing in ARENA_COMPLETE.
        /// </summary>
        public void ResetForNextWeekend()
        {
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrArenaMode = EsportsProgression.ArenaMode.ARENA_COMPLETE;
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ArenaLikesAlreadyAwarded = false;
        }

        #endregion Team Selection

        #region Phone Allowed

        public void SetPhoneAllowed(bool _allowed)
        {
            m_isPhoneAllowed = _allowed;
        }
        public bool IsPhoneAllowed()
        {
            return m_isPhoneAllowed;
        }

        #endregion Phone Allowed
        /// <summary>
        /// Called directly in FINISHED, or as the confirm callback of the message box. Either way
        /// it acts on whatever mode is current at that moment.
        /// </summary>
        public void EndPhaseButtonPressed()
        {
            EsportsProgression _progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            bool showPhone = true;
            switch( _progression.CurrArenaMode )
            {
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                    // The timer is zeroed and the fade starts at once, rather than waiting for
                    // Update, which on a zero timer would go to PRE_MATCH without a fade.
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.PhaseTimer = 0.0f;
                    SetMode(EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_OUT);
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH:
                case EsportsProgression.ArenaMode.INTERVAL:
                    // The remaining time is saved and the timer is pushed just below zero. On the
                    // next frame Update sees PhaseTimer <= 0 and takes the normal end-of-phase
                    // path, including the achievement check.
                    m_timeRemainingWhenWorkEnded = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.PhaseTimer;
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.PhaseTimer = -0.01f;
                    break;
                case EsportsProgression.ArenaMode.FINISHED:
                    // With no team change needed, ending the phase ends the day. Otherwise nothing
                    // changes here. In both cases the phone is not minimised.
                    if (!SceneOnlySingleton<EsportsStoryDLC>.Instance.NeedToChangeTeam())
                    {
                        m_isPhoneAllowed = false;
                        m_teamSelectionMade = true;
                    }
                    showPhone = false;
                    break;
                default:
                    break;
            }

            if (showPhone)
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.MinimisePhone();
            }
        }

        /// <summary>
        /// Reports the time spent in a phase only when every esports job has all its objectives
        /// finished and easy-mode timers are not frozen. For the interval it also needs HasDisaster
        /// to be true, which re-checks today's schedule. Update calls this before the SetMode that
        /// follows it.
        /// </summary>
        private void HandleAchievementsBeforeResettingTimer(bool _interval)
        {
            EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            if( AreAllJobsComplete(false) == false ) return;

            if (progression.EasyModeData.FreezeTimers == true ) return;

            if ( _interval )
            {
                if ( HasDisaster() == true )
                {
                    ESportsAchievements.CheckCompleteArenaSetUp( progression.ArenaTimeSpentInterval, _interval);
                }
            } else
            {
                ESportsAchievements.CheckCompleteArenaSetUp( progression.ArenaTimeSpentPreMatch, _interval);

            }
        }

        /// <summary>
        /// Jobs that are not esports jobs are skipped. With _justCritical, only a critical job with
        /// unfinished critical objectives fails the check; otherwise any unfinished objective fails
        /// it. An empty job list gives true.
        /// </summary>
        private bool AreAllJobsComplete( bool _justCritical )
        {
            foreach ( Job j in CareerStatus.Get().GetJobs())
            {
                EsportsJob eJob = j as EsportsJob;
                if( ( eJob != null ) )
                {
                    if (_justCritical )
                    {
                        if( eJob.IsACriticalJob() && eJob.AreAllCriticalObjectivesFinished() == false )
                        {
                            return false;
                        }
                    } else
                    {
                        if (eJob.AreAllObjectivesFinished() == false ) return false;
                    }

                }
            }
            return true;
        }

        /// <summary>
        /// Returns false at the first esports job whose installed-and-playable objective is not
        /// satisfied. An empty job list, or no such objectives, gives true.
        /// </summary>
        private bool AreAllInstalledAndPlayableObjectivesComplete()
        {
            foreach ( Job j in CareerStatus.Get().GetJobs() )
            {
                EsportsJob eJob = j as EsportsJob;
                if( ( eJob != null ) )
                {
                    List<Objective> objectives = j.GetObjectives();
                    for (int i = 0; i < objectives.Count; i++)
                    {
                        if (objectives[i].GetType() == Objective.Type.ESPORTS_DLC_INSTALLED_AND_PLAYABLE)
                        {
                            // The job's completion is refreshed before the objective is read, so
                            // the check sees current state.
                            j.UpdateCompletion();
                            if( objectives[i].IsSatisified() == false )
                            {
                                Debug.Log("ArenaManager:Job has incomplete 'Installed and Playable' objective: " + j.GetDesc().m_id);
                                return false;
                            }
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A disaster needs at least one story phase scheduled for today and every
        /// installed-and-playable objective complete. For example, two phases today with one such
        /// objective unfinished gives false and a warning. The debug flag forces it on regardless.
        /// </summary>
        private bool HasDisaster()
        {
            bool hasDisaster = false;
            int numberStoryEventsToday = SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.NumberOfPhasesForDay( CareerStatus.Get().GetToday() );
            if( numberStoryEventsToday > 0 )
            {
                hasDisaster = true;
            }
            if ( hasDisaster && AreAllInstalledAndPlayableObjectivesComplete() == false )
            {
                Debug.LogWarning("ArenaManager:Skipping Interval Disaster because there were unfinished jobs");
                hasDisaster = false;
            }


            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.DebugSceneConfig.AlwaysDoHalfTimeDisaster )
            {
                hasDisaster = true;
            }

            return hasDisaster;
        }

        /// <summary>
        /// Waits for the whole fade to black before switching to FADE_IN, whose entry action starts
        /// FadeIn.
        /// </summary>
        private IEnumerator FadeOut()
        {
            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeToBlack, ArenaState.GetFadeTime());
            SetMode(EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_IN );
        }

        /// <summary>
        /// Ends in PRE_MATCH. m_seemPreMatchFade is already set by then, so that entry does not
        /// restart track 0.
        /// </summary>
        private IEnumerator FadeIn()
        {
            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeFromBlack, ArenaState.GetFadeTime());
            SetMode(EsportsProgression.ArenaMode.PRE_MATCH );
        }

        /// <summary>
        /// Only acts the first time a track plays; otherwise it ends at once and leaves the music
        /// as it is. The volume falls over about one second of unscaled time, so pausing does not
        /// stall it. The track then starts and the volume rises again. At 60 fps each ramp takes
        /// about 60 frames.
        /// </summary>
        private IEnumerator FadeToTrack(int musicTrack)
        {
            EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            if( progression.HasEsportsTrackPlayedFirstTime(musicTrack) == false )
            {
                MusicManager mManager = MusicManager.Get();
                if (mManager == null)
                {
                    yield break;
                }
                for (float fadeVolume = 1f; fadeVolume > 0f; fadeVolume -= UnityEngine.Time.unscaledDeltaTime)
                {
                    yield return null;
                    mManager.SetFadeVolume(fadeVolume);
                }
                SceneOnlySingleton<EsportsStoryDLC>.Instance.PlayTrackOneShot(musicTrack);
                for (float fadeVolume2 = 0f; fadeVolume2 < 1f; fadeVolume2 += UnityEngine.Time.unscaledDeltaTime)
                {
                    yield return null;
                    mManager.SetFadeVolume(fadeVolume2);
                }
                // The rising loop stops at a value just under 1, so full volume is set explicitly.
                mManager.SetFadeVolume(1f);
            }
        }

        /// <summary>
        /// Checks once per frame, at end of frame, until GameplayTimer is positive. After 1000
        /// frames it logs an error and carries on anyway. The arena time counters and the likes
        /// flag are cleared before entering PRE_MATCH_LOCKED.
        /// </summary>
        private IEnumerator WaitForInitialise()
        {
            EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            int abortCount = 1000;

            bool finished = false;
            while (!finished)
            {
                yield return new WaitForEndOfFrame();

                if (progression.GameplayTimer > 0.0f)
                {
                    finished = true;
                }
                abortCount--;
                if (abortCount <= 0)
                {
                    Debug.LogError("ArenaManager:WaitForInitialise:Abort counter reached 0, this should never happen. TELL ALEX");
                    finished = true;
                }
            }

            progression.ArenaTimeSpentPreMatch = 0;
            progression.ArenaTimeSpentInterval = 0;
            progression.ArenaLikesAlreadyAwarded = false;
            SetMode(EsportsProgression.ArenaMode.PRE_MATCH_LOCKED );
        }

        /// <summary>
        /// Refuses while the press timer is running, or outside the arena, phone and walking game
        /// states. It then allows PRE_MATCH_LOCKED, PRE_MATCH and INTERVAL, and allows FINISHED
        /// only when the phone is enabled. Fading, pre-interval, initialising and complete modes
        /// fall to default and are refused.
        /// </summary>
        private bool AllowedToEndPhase()
        {
            if( m_disableEndKeyTimer > 0.0f ) return false;

            bool allow = false;

            GameState gState = GameController.Get().GetCurrentGameState();
            if( gState != GameState.DLC_ArenaState && gState != GameState.DLC_UsingPhoneState  &&  gState != GameState.WalkingState ) return false;

            allow = true;

            EsportsProgression _progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            switch( _progression.CurrArenaMode )
            {
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                case EsportsProgression.ArenaMode.PRE_MATCH:
                case EsportsProgression.ArenaMode.INTERVAL:
                    break;
                case EsportsProgression.ArenaMode.FINISHED:
                    if( SceneOnlySingleton<EsportsStoryDLC>.Instance.IsPhoneDisabled() == true )
                    {
                        allow = false;
                    }
                    break;

                default:
                    allow = false;
                    break;
            }

            return allow;
        }

        /// <summary>
        /// In FINISHED the end-phase action runs without a confirmation. Other modes show a
        /// localized box whose confirm callback is EndPhaseButtonPressed.
        /// </summary>
        private void ShowEndPhaseConfirm()
        {
            EsportsProgression _progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            string titleText = "UI/CONFIRM_POP_UP_SURE";
            string desc = "NOT SET";

            bool showMessage = true;
            switch( _progression.CurrArenaMode )
            {
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                    desc = "UI/CONFIRM_POP_UP_FINISH_PREMATCH";
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH:
                    desc = "UI/CONFIRM_POP_UP_FINISH_STAGE_SETUP";
                    break;
                case EsportsProgression.ArenaMode.INTERVAL:
                    desc = "UI/CONFIRM_POP_UP_INTERVAL_EMERGENCY";
                    break;
                case EsportsProgression.ArenaMode.FINISHED:
                    showMessage = false;
                    EndPhaseButtonPressed();
                    break;
                default:
                    desc = "NOT SET:" + _progression.CurrArenaMode.ToString();
                    break;
            }

            if( showMessage ) MessageBox.Show(titleText.Localized(), desc.Localized(), EndPhaseButtonPressed);

        }

        private void Update()
        {
            EsportsProgression _progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            if( PCBSInput.m_dlcEndPhase.IsDown() && AllowedToEndPhase() ) // WORK END 
            {
                // The timer is reduced every frame below, so another press within half a second is
                // ignored.
                m_disableEndKeyTimer = 0.5f;
                ShowEndPhaseConfirm();
            }
            m_disableEndKeyTimer -= Time.deltaTime;


            switch( _progression.CurrArenaMode )
            {
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED:
                    // Pre-match time covers both the locked and the open pre-match phases.
                    _progression.ArenaTimeSpentPreMatch += Time.deltaTime;
                    // When the timer runs out on its own, the mode goes straight to PRE_MATCH and
                    // skips the fade. The fade is only taken through the end-phase button.
                    if (_progression.PhaseTimer <= 0.0f)
                    {
                        SetMode(EsportsProgression.ArenaMode.PRE_MATCH);
                    }
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH:
                    _progression.ArenaTimeSpentPreMatch += Time.deltaTime;
                    if( _progression.PhaseTimer <= 0.0f)
                    {
                        // Achievements are checked first. HasDisaster is then evaluated again to
                        // choose which pre-interval mode to enter.
                        HandleAchievementsBeforeResettingTimer(false);
                        if( HasDisaster() == true )
                        {
                            SetMode(EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER);
                        } else
                        {
                            SetMode(EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL);
                        }
                    }
                    break;
                case EsportsProgression.ArenaMode.PRE_INTERVAL_DISASTER:
                    if( m_intervalComplete == true )
                    {
                        m_arenaLitterRootObject.SetActive(true);
                        m_intervalComplete = false;
                        SetMode(EsportsProgression.ArenaMode.INTERVAL);
                    }
                    break;
                case EsportsProgression.ArenaMode.PRE_INTERVAL_NORMAL:
                    if( m_intervalComplete == true )
                    {
                        // The flag is cleared before SetMode, so the next interval needs a fresh
                        // TriggerIntervalComplete.
                        m_intervalComplete = false;
                        SetMode(EsportsProgression.ArenaMode.FINISHED);
                        m_arenaLitterRootObject.SetActive(true);
                    }
                    break;
                case EsportsProgression.ArenaMode.INTERVAL:
                    _progression.ArenaTimeSpentInterval += Time.deltaTime;
                    if( _progression.PhaseTimer <= 0.0f)
                    {
                        HandleAchievementsBeforeResettingTimer(true);
                        SetMode(EsportsProgression.ArenaMode.FINISHED);
                        m_arenaLitterRootObject.SetActive(true);
                    }
                    break;
                case EsportsProgression.ArenaMode.FINISHED:
                    // The countdown only runs while the phone is allowed. It stops once it drops
                    // below zero, so MaximisePhone fires once per entry into FINISHED, for example
                    // 10.5 seconds after entry when the podium is shown.
                    if( IsPhoneAllowed() == true )
                    {
                        if( m_autoShowPhoneTimer >= 0.0f )
                        {
                            m_autoShowPhoneTimer -= Time.deltaTime;
                            if (m_autoShowPhoneTimer <= 0.0f)
                            {
                                SceneOnlySingleton<EsportsStoryDLC>.Instance.MaximisePhone();
                            }
                        }
                    }
                    break;
                case EsportsProgression.ArenaMode.INITIALISING:
                    break;
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_OUT:
                case EsportsProgression.ArenaMode.PRE_MATCH_LOCKED_FADE_IN:
                    break;
                case EsportsProgression.ArenaMode.ARENA_COMPLETE:
                    break;
                default:
                    Debug.LogWarning("ArenaManager:Unuspported state:" + _progression.CurrArenaMode.ToString() );
                    break;
            }
        }

        /// <summary>
        /// Restores full music volume, because a FadeToTrack ramp stops part-way when this
        /// component is destroyed.
        /// </summary>
        protected override void OnDestroy()
        {
            if (MusicManager.Get())
            {
                MusicManager.Get().SetFadeVolume(1f);
            }
        }
    }
}
