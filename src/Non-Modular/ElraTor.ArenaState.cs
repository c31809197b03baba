/*
 * Runs the arena sequences of the esports story as a game state. On entry it hides the cursor and
 * starts one coroutine on the controller, chosen by arena type, and keeps its handle so that
 * entering again resumes rather than restarts. The interval flow fades to black, drops the held
 * PC, shows an interval animation for a random time, then either stages a disaster phase or ends
 * the phase. The final results flow scores the match, shows the full-time screen, then EndArenaDay
 * sends messages once, waits for the end-day signal and advances the career day. Fades, scoring
 * and scheduling all go through scene singletons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class ArenaState : State
    {
        public enum ArenaType : int
        {
            Interval,
            FinalResults,
            FinalResults_NoFadeToBlack
        }

        /// <summary>
        /// Set only in the constructor, so one state object always runs the same flow.
        /// </summary>
        private ArenaState.ArenaType m_arenaType;

        /// <summary>
        /// Non-null while a flow is running, which makes OnStateEnter return early instead of
        /// starting a second one. Only the interval flow sets it back to null, at its very end.
        /// </summary>
        private Coroutine m_currFlowCoroutine;

        public ArenaState(ArenaState.ArenaType _type)
        {
            m_arenaType = _type;
        }

        public override PCBS.GameState GetState()
        {
            return PCBS.GameState.DLC_ArenaState;
        }
        public override bool ShowExitButton()
        {
            return false;
        }

        public override bool HandleExit()
        {
            // The menu opens only when the story allows pause, but true is returned in both cases,
            // so the exit counts as handled even when nothing opens.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.AllowPause())
            {
                ctrl.SetCurrentState(new UIState(CommonUI.inGameMenu.gameObject, null));
            }

            return true;
        }
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // Runs before the resume check, so the cursor is also hidden when re-entering during a
            // running flow.
            InputModule.SetCursorVisible(false);

            if (m_currFlowCoroutine != null)
            {
                Debug.Log("ArenaState:OnStateEnter:Already executing a flow, will resume it");
                return;
            }

            if (m_arenaType == ArenaState.ArenaType.Interval)
            {
                m_currFlowCoroutine = this.ctrl.StartCoroutine(this.DoIntervalFlow_NEW());
            }
            else if (m_arenaType == ArenaState.ArenaType.FinalResults)
            {
                m_currFlowCoroutine = this.ctrl.StartCoroutine(this.DoFinalResultsFlow(false));
            }
            else if (m_arenaType == ArenaState.ArenaType.FinalResults_NoFadeToBlack)
            {
                // Passing true skips the opening fade to black in DoFinalResultsFlow.
                m_currFlowCoroutine = this.ctrl.StartCoroutine(this.DoFinalResultsFlow(true));
            }
            else
            {
                Debug.LogError("ArenaState:OnStateEnter:Unimplemented type: " + m_arenaType);
            }
        }
        public override void OnStateExit()
        {
            base.OnStateExit();
        }

        public static float GetFadeTime()
        {
            // The debug scene config shortens every arena fade from 1 second to 0.1 seconds.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.DebugSceneConfig.FastArenaFades)
            {
                return 0.1f;
            }
            else
            {
                return 1f;
            }
        }

        private float GetBlackHoldTime()
        {
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.DebugSceneConfig.FastArenaFades)
            {
                return 0.1f;
            }
            else
            {
                return 1f;
            }
        }

        /// <summary>
        /// Counts the time down by Time.deltaTime once per frame. For example, 6 seconds at 60 fps
        /// takes about 360 frames. A zero or negative time returns without waiting a frame.
        /// </summary>
        private IEnumerator SkippableWait(float _timeInSeconds)
        {
            while (_timeInSeconds > 0f)
            {
                _timeInSeconds -= Time.deltaTime;

                yield return new WaitForEndOfFrame();
            }

            yield break;
        }

        private IEnumerator DoIntervalFlow_NEW()
        {
            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeToBlack, GetFadeTime());

            // Started while the screen is black at half volume. The handle is kept so the disaster
            // branch can stop it later.
            var crowdAudio = SoundPlayer.Get().Play2DSoundAtVolume(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_arenaCrowd, 0.5f);

            // Runs after the fade to black has finished, so the held case is placed out of view.
            DropHeldPC();

            yield return new WaitForSeconds(GetBlackHoldTime());

            SceneOnlySingleton<EsportsStoryDLC>.Instance.IntervalAnimationNew.Show(true);

            // One random value from 5 to 8 seconds feeds the phase timer and each wait. A disaster
            // interval waits twice: with 6 it sets the emergency screen at about 6 s and fades out
            // at about 12 s, plus fades.
            float waitTime = Random.Range(5f, 8f);

            SceneOnlySingleton<EsportsStoryDLC>.Instance.StartPhaseTimer(waitTime);

            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeFromBlack, GetFadeTime());

            // IsDisasterInterval is queried again for the crowd stop and for the final branch;
            // each step follows whatever it returns at that moment.
            if (SceneOnlySingleton<ArenaManager>.Instance.IsDisasterInterval())
            {
                yield return SkippableWait(waitTime);
                // Set only after the first wait, together with the klaxon, so the disaster starts
                // partway through the interval.
                SceneOnlySingleton<ArenaManager>.Instance.TriggerEmergencyScreen = true;
                SoundPlayer.Get().Play2DSound(SceneOnlySingleton<EsportsStoryDLC>.Instance.Audio.m_arenaKlaxon);
                yield return SkippableWait(waitTime);
            }
            else
            {
                yield return SkippableWait(waitTime);
            }

            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeToBlack, GetFadeTime());

            // In a normal interval the crowd sound is not stopped here and keeps playing.
            if (SceneOnlySingleton<ArenaManager>.Instance.IsDisasterInterval() && crowdAudio != null)
            {
                crowdAudio.Stop();
            }

            yield return new WaitForSeconds(GetBlackHoldTime());

            // The teleport and hiding the animation happen while the screen is black.
            Transform spawnPos = SceneOnlySingleton<EsportsStoryDLC>.Instance.GetSpawnPosition(EsportsSpawnPosition.SpawnPosType.ARENA);
            WorkshopController.Get().TeleportPlayer(spawnPos);

            SceneOnlySingleton<EsportsStoryDLC>.Instance.IntervalAnimationNew.Show(false);

            if (SceneOnlySingleton<ArenaManager>.Instance.IsDisasterInterval())
            {
                // Disaster path: play goes on in the arena, so the state switches to walking, the
                // phase advances, and the screen fades back in.
                this.ctrl.SetCurrentStateAndClearPrevious(new WalkingState());
                SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.IncrementPhase();
                SceneOnlySingleton<ArenaManager>.Instance.TriggerIntervalComplete();

                yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeFromBlack, GetFadeTime());
            }
            else
            {
                // Normal path: failed-job messages are sent and the phase ends. This flow does not
                // fade back in here.
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring.SendArenaFailedJobMessages();
                SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.EndPhase();

                SceneOnlySingleton<ArenaManager>.Instance.TriggerIntervalComplete();
            }

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.DebugLogXP();

            // Clearing the handle lets a later OnStateEnter start a new flow.
            m_currFlowCoroutine = null;
        }

        private IEnumerator DoFinalResultsFlow(bool _cameFromInterval)
        {
            // The phase advances before any fade, even when the screen is already black from the
            // interval.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.IncrementPhase();
            // Started without keeping the handle. It loops forever, so it runs until the
            // controller stops its coroutines or is destroyed.
            ctrl.StartCoroutine(HidePCInternals());
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.DebugLogXP();

            if (!_cameFromInterval)
            {
                yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeToBlack, GetFadeTime());
            }

            // Scores are set while the screen is black, before the full-time screen is set up and
            // shown.
            UpdateMatchScores(true);

            yield return new WaitForSeconds(GetBlackHoldTime());

            SceneOnlySingleton<EsportsStoryDLC>.Instance.FullTimeAnimation.SetUpScreenDisplay();
            SceneOnlySingleton<EsportsStoryDLC>.Instance.FullTimeAnimation.Show();

            yield return SceneOnlySingleton<EsportsStoryDLC>.Instance.ScreenFadeManager.StartFadeAndWaitForCompletion(ScreenFadeManager.FadeType.FadeFromBlack, GetFadeTime());

            Debug.Log("ArenaState: Showing Arena final results");
            // The full-time results stay on screen for 9 seconds.
            yield return SkippableWait(9f);

            yield return ctrl.StartCoroutine(EndArenaDay());
        }

        private IEnumerator EndArenaDay()
        {
            EsportsStoryDLC sportsStoryScene = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            EsportsStoryDLC.EsportsProgression progression = sportsStoryScene.Progression;

            // The progression flag makes the message sends happen only on the first end of this
            // arena. It is set to true below whether or not messages were sent.
            bool sendEmails = (progression.ArenaLikesAlreadyAwarded == false);

            if (sendEmails)
            {
                sportsStoryScene.Scoring.SendArenaFailedJobMessages();
            }

            // EndPhase sits between the failed-job messages and the over-budget and end-arena
            // messages, so that order is kept.
            sportsStoryScene.StoryScheduler.EndPhase();

            if (sendEmails)
            {
                sportsStoryScene.Scoring.SendOverBudgetWhatsApp();
                // Send the end arena message only once the player finishes this arena
                sportsStoryScene.Scoring.SendEndArenaMessages();
            }

            progression.ArenaLikesAlreadyAwarded = true;

            // The phone is usable only while waiting for the end-day signal, and is hidden again
            // afterwards.
            SceneOnlySingleton<ArenaManager>.Instance.SetPhoneAllowed(true);
            yield return WaitForEndDayConfirmation();
            SceneOnlySingleton<ArenaManager>.Instance.SetPhoneAllowed(false);
            sportsStoryScene.HidePhone();

            // A team change shows the next-week animation with the next game for 6 seconds. The
            // final arena shows it with no game for 6 seconds. Otherwise there is a 1-second
            // pause.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.NeedToChangeTeam())
            {
                sportsStoryScene.FullTimeAnimation.ShowNextWeekAnimation(GetNextGame());
                yield return SkippableWait(6f);
            }
            else if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsFinalArena())
            {
                sportsStoryScene.FullTimeAnimation.ShowNextWeekAnimation(null);
                yield return SkippableWait(6f);
            }
            else
            {
                yield return SkippableWait(1f);
            }

            SceneOnlySingleton<ArenaManager>.Instance.ResetForNextWeekend();

            // Input is disabled and any pending action press is consumed before the day advances.
            // The saving text is shown and the back button hidden for the transition.
            PCBSInput.m_isInputEnabled = false;
            PCBSInput.m_action.ConsumeDown();
            WorkshopController.Get().slsys.savingText.SetActive(true);
            CommonUI.backButton.gameObject.SetActive(false);

            yield return CareerStatus.Get().AdvanceDay(false);
        }

        private IEnumerator HidePCInternals()
        {
            // The slots are found once, so slots created after this call are not covered by the
            // loop.
            BenchSlot[] allSlots = UnityEngine.Object.FindObjectsOfType<BenchSlot>();

            while (true)
            {
                // Every 0.1 seconds, the internals of each case in a slot are hidden again, which
                // undoes anything that made them visible in between.
                yield return new WaitForSeconds(0.1f);

                for (int i = 0; i < allSlots.Length; i++)
                {
                    BenchSlot slot = allSlots[i];
                    Case caseInSlot = slot.GetCaseInSlot();

                    if (caseInSlot != null)
                    {
                        caseInSlot.SetPCInternalsVisible(false);
                    }
                }
            }
        }

        private IEnumerator WaitForEndDayConfirmation()
        {
            while (!SceneOnlySingleton<ArenaManager>.Instance.EndDayNow())
            {
                yield return new WaitForEndOfFrame();
            }

            yield break;
        }

        /// <summary>
        /// Our team's objective score is compared with the rival's ability, and a tie counts as our
        /// win. The winner's score is always passed first. Half time uses out parameters, so the
        /// stored scores are replaced. Full time uses ref, so it starts from the stored scores.
        /// </summary>
        private void UpdateMatchScores(bool _fullTime)
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            float ourPower = progression.GetTeamObjectiveScoreForWeek();
            float rivalPower = progression.GetCurrentRival().Ability;
            int ourScore = progression.OurArenaScore;
            int rivalScore = progression.RivalArenaScore;

            if (ourPower >= rivalPower)
            {
                if (!_fullTime)
                {
                    EsportsEventResults.GetHalfTimeWinnerAndLoserScores(out ourScore, out rivalScore);
                }
                else
                {
                    EsportsEventResults.GetFullTimeWinnerAndLoserScores(ref ourScore, ref rivalScore);
                }
            }
            else if (!_fullTime)
            {
                EsportsEventResults.GetHalfTimeWinnerAndLoserScores(out rivalScore, out ourScore);
            }
            else
            {
                EsportsEventResults.GetFullTimeWinnerAndLoserScores(ref rivalScore, ref ourScore);
            }

            progression.OurArenaScore = ourScore;
            progression.RivalArenaScore = rivalScore;

            // Only at full time is the result recorded and are achievements checked. A draw counts
            // as not winning, because the check uses a strict greater-than.
            if (_fullTime)
            {
                EsportsEventResults result = EsportsEvents.GetResults(progression.CurrentEvent);
                result.AddRealResultAndCalculateOthers(ourScore, rivalScore);

                ESportsAchievements.CheckPlayedAgainstAchievement(progression.GetCurrentRival());
                ESportsAchievements.CheckMatchResultsAchievements(ourScore > rivalScore);
            }
        }

        /// <summary>
        /// Maps the current game ID to the next one: GAME_1 to GAME_2, GAME_2 to GAME_3, GAME_3 to
        /// GAME_4. Any other ID logs an error and falls back to GAME_1.
        /// </summary>
        private EsportsGameDesc GetNextGame()
        {
            string id;
            EsportsStoryDLC sportsStoryScene = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            switch (sportsStoryScene.Progression.CurrentEvent.Game.ID)
            {
                case "GAME_1":
                    id = "GAME_2";
                    break;

                case "GAME_2":
                    id = "GAME_3";
                    break;

                case "GAME_3":
                    id = "GAME_4";
                    break;

                default:
                    Debug.LogError("ArenaState:Unable to work out the next game. Crash likely. Will use GAME_1. Tell Sam.");
                    id = "GAME_1";
                    break;
            }

            return sportsStoryScene.Games.GetGame(id);
        }

        /// <summary>
        /// The case is dropped into the first DELIVERY slot that accepts it, then the loop stops.
        /// If no slot qualifies, nothing happens.
        /// </summary>
        private void DropHeldPC()
        {
            BenchSlot[] slots = Object.FindObjectsOfType<BenchSlot>();
            for (int i = 0; i < slots.Length; ++i)
            {
                BenchSlot slot = slots[i];
                if (slot.m_type == BenchSlot.Type.DELIVERY && WorkshopController.Get().CanDropCase(slot))
                {
                    WorkshopController.Get().DropCase(slot);
                    break;
                }
            }
        }

        public override void Tick()
        {
        }
    }
}
