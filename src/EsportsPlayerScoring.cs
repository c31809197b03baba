/*
 * Turns objective results into happiness levels, and uses those levels to send end-of-round
 * messages, emails, likes and gifts. Scoring takes two steps. StoreJobScoringInfo adds one
 * available objective to the competitor, manager or sponsor tally for each objective of a scored
 * job. UpdateScoringOnFinishedJob later adds completions to the same tallies. The happiness
 * getters read these tallies from the progression singleton and map the fraction through the
 * inspector-set bands in GetHappiness. Several message methods build localization keys from the
 * level and fall back to numbered generic keys when a specific term is missing.
 */
using I2.Loc;
using UnityEngine;
using Random = UnityEngine.Random;

namespace ElraTor
{
    public class EsportsPlayerScoring : MonoBehaviour
    {
        /// <summary>
        /// NOT_SET marks a fraction that no band accepted, and NO_SCORE marks a negative fraction.
        /// The three real levels count up from 0.
        /// </summary>
        public enum HappinessLevel
        {
            NOT_SET = -2,
            NO_SCORE = -1,

            UNHAPPY = 0,
            NEUTRAL = 1,
            HAPPY = 2
        }


        /// <summary>
        /// Lower bounds for each level, given as a score fraction. GetHappiness tests happy, then
        /// neutral, then unhappy, so a happy bound below the neutral one would leave NEUTRAL
        /// unreachable. A bound of -1 turns that level off.
        /// </summary>
        [System.Serializable]
        public class ScoreBands
        {
            [Range(0, 1)]
            public float m_unhappy = 0;

            [Range(0, 1)]
            public float m_happy = 0.75f;

            [Range(0, 1)]
            public float m_neutral = 0.50f;
        }



        [Header("Happiness Bands")]
        [SerializeField] private ScoreBands m_sponsorScoreBands;

        [SerializeField] private ScoreBands m_managerScoreBands;

        [SerializeField] private ScoreBands m_competitorScoreBands;

        /// <summary>
        /// Per-role multipliers. They are only read out through the properties below.
        /// </summary>
        [Header("Objective Multipliers")]
        [SerializeField] private float m_sponsorObjectiveMultiplier = 1.0f;

        [SerializeField] private float m_managerObjectiveMultiplier = 1.0f;

        [SerializeField] private float m_competitorObjectiveMultiplier = 1.0f;


        public float ManagerMultiplier => m_managerObjectiveMultiplier;

        public float SponsorMultiplier => m_sponsorObjectiveMultiplier;

        public float CompetitorMultiplier => m_competitorObjectiveMultiplier;

        /// <summary>
        /// Maps a fraction to a level using the first band whose lower bound it reaches. With the
        /// default bands (unhappy 0, neutral 0.5, happy 0.75), 0.6 fails 0.75 and passes 0.5,
        /// giving NEUTRAL. 0.8 gives HAPPY and -0.1 gives NO_SCORE. NOT_SET plus a warning comes
        /// back only when the fraction is below every enabled bound, for example unhappy set to 0.2
        /// with a fraction of 0.1.
        /// </summary>
        private static HappinessLevel GetHappiness(ScoreBands _bands, float _fraction)
        {
            if (_fraction < 0)
            {
                return HappinessLevel.NO_SCORE;
            }
            else
            if (_bands.m_happy != -1 && _fraction >= _bands.m_happy)
            {
                return HappinessLevel.HAPPY;
            }
            else
            if (_bands.m_neutral != -1 && _fraction >= _bands.m_neutral)
            {
                return HappinessLevel.NEUTRAL;
            }
            else
            if (_bands.m_unhappy != -1 && _fraction >= _bands.m_unhappy)
            {
                return HappinessLevel.UNHAPPY;
            }

            Debug.LogWarning("EsportsPlayerScoring:Unable to find player happiness for this band, check your values: " + _fraction);
            return HappinessLevel.NOT_SET;
        }

        /// <summary>
        /// Sponsor happiness for the week, taken from the progression's weekly sponsor objective
        /// tally.
        /// </summary>
        public HappinessLevel GetSponsorHappinessForWeek()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            return GetSponsorHappinesForScore(progression.GetSponsorObjectiveScoresForWeek());
        }

        public HappinessLevel GetSponsorHappinesForScore(EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _score)
        {
            return GetHappiness(m_sponsorScoreBands, _score.GetScoreFraction());
        }

        /// <summary>
        /// Team happiness is judged with the manager bands. It uses a plain fraction that the
        /// progression computes directly, not an ObjectiveScoreInfo.
        /// </summary>
        public HappinessLevel GetTeamHappinessForWeek()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            return GetHappiness(m_managerScoreBands, progression.GetTeamObjectiveScoreForWeek());
        }

        public HappinessLevel GetTeamHappinessForEntireTime()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            return GetHappiness(m_managerScoreBands, progression.GetTeamObjectiveScoreForEntireTime());
        }

        public HappinessLevel GetManagerHappinessForWeek()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            return GetManagerHappinesForScore(progression.GetManagerObjectiveScoresForWeek());
        }

        public HappinessLevel GetManagerHappinesForScore(EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _score)
        {
            return GetHappiness(m_managerScoreBands, _score.GetScoreFraction());
        }


        public HappinessLevel GetManagerHappinessForEntireTime()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            return GetHappiness(m_managerScoreBands, progression.GetManagerObjectiveScoresForEntireTime().GetScoreFraction());
        }

        /// <summary>
        /// If there is no weekly tally for this competitor index, the result is NO_SCORE instead of
        /// a band result.
        /// </summary>
        public HappinessLevel GetCompetitorHappinessForWeek(int _competitorIndex)
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            var fraction = 0.0f;
            var info = progression.GetCompetitorObjectiveScoresForWeek(_competitorIndex);
            if (info != null)
            {
                fraction = info.GetScoreFraction();
                return GetCompetitorHappinesForScore(info);
            }
            return HappinessLevel.NO_SCORE;
        }

        public HappinessLevel GetCompetitorHappinesForScore(EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _score)
        {
            return GetHappiness(m_competitorScoreBands, _score.GetScoreFraction());
        }

        /// <summary>
        /// Unlike the weekly version, a missing tally here falls through with a fraction of 0. The
        /// default bands rate that as UNHAPPY, not NO_SCORE.
        /// </summary>
        public HappinessLevel GetCompetitorHappinessForEntireTime(int _competitorIndex)
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;

            var fraction = 0.0f;
            var info = progression.GetCompetitorObjectiveScoresForEntireTime(_competitorIndex);
            if (info != null)
            {
                fraction = info.GetScoreFraction();
            }

            var happiness = GetHappiness(m_competitorScoreBands, fraction);
            return happiness;
        }



        public void SendEndWeekMessages()
        {

        }

        public void SendArenaFailedJobMessages()
        {
            foreach (var job in CareerStatus.GetState().m_jobs)
            {
                var esportsJob = job as EsportsJob;
                if (esportsJob.IsPhoneJob() == false)
                {
                    continue;
                }

                if (esportsJob.AreAllCriticalObjectivesFinished())
                {

                }
            }
        }

        /// <summary>
        /// Competitor messages are queued before the manager and sponsor likes are added. The extra
        /// conversation starts only when the current event's ID is LEAGUE_1.
        /// </summary>
        public void SendEndArenaMessages()
        {
            SendCompetitorHappinessMessages();
            SendManagerAndSponsorLikeMessages();

            var curEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent;
            if (curEvent.ID == "LEAGUE_1")
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.StartConversation("BETA_GRASH_NEWJOB");
            }
        }

        /// <summary>
        /// Returns the localization key suffix for a level. NOT_SET reaches the default branch,
        /// logs a warning and returns the UnknownHappinessLevel text.
        /// </summary>
        public static string GetHappinessPostFix(HappinessLevel _happiness)
        {
            string postFix = "UnknownHappinessLevel:" + _happiness;
            switch (_happiness)
            {
                case HappinessLevel.NO_SCORE:
                    postFix = "NO SCORE - you should never see this";
                    break;
                case HappinessLevel.UNHAPPY:
                    postFix = "_RESULT_UNHAPPY";
                    break;
                case HappinessLevel.NEUTRAL:
                    postFix = "_RESULT_NEUTRAL";
                    break;
                case HappinessLevel.HAPPY:
                    postFix = "_RESULT_HAPPY";
                    break;
                default:
                    Debug.LogWarning("EsportsStoryDLC:GetHappinessPostFix:Unknown happiness type: " + _happiness);
                    break;
            }
            return postFix;
        }

        /// <summary>
        /// First tries a key specific to this competitor and round, made of Competitor/, the ID,
        /// the suffix and the round. If that term is absent, it uses one of twenty generic keys
        /// numbered 1 to 20, because the integer Random.Range excludes its upper bound before the
        /// +1.
        /// </summary>
        private void SendCompetitorHappinessMessage(EsportsCompetitorDesc competitor, string happinessPostFix, int messagesAreForRound, EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo _scoreInfo)
        {
            var idForCompetitor = "Competitor/" + competitor.ID + happinessPostFix + "_" + messagesAreForRound;
            string lookUpCheck;
            if (LocalizationManager.TryGetTermTranslation(idForCompetitor, out lookUpCheck) == false)
            {
                // Print standard messages
                var number = Random.Range(0, 20) + 1;
                idForCompetitor = "Competitor/GENERIC" + happinessPostFix + "_" + number;
            }

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateJobCompleteMessage(idForCompetitor, competitor, _scoreInfo);
        }

        private void SendCompetitorHappinessMessages()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            var team = progression.CurrentTeam;
            var currentEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent;
            var eventRound = currentEvent.GetRoundForToday(CareerStatus.Get().GetToday());
            var roundsOfMessagesAreFor = eventRound + 1; // Happiness includes this outcome so it is showing for the week we have played, not the next one



            // Each competitor on the current team gets a job-complete message with an empty key.
            // The message carries that competitor's weekly objective scores, looked up by its
            // index in the team.
            var comps = team.Competitors;
            for (var i = 0; i < comps.Count; ++i)
            {
                var competitor = comps[i];
                var competitorIndex = progression.CurrentTeam.GetIndexForCompetitor(competitor.ID);


                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateJobCompleteMessage(string.Empty, competitor, progression.GetCompetitorObjectiveScoresForWeek(competitorIndex));
            }
        }

        /// <summary>
        /// Upcoming likes are added before any message is built. Each message is created only when
        /// its tally had at least one objective available this week.
        /// </summary>
        private void SendManagerAndSponsorLikeMessages()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            progression.IncrementLikes(progression.GetUpcomingLikes());
            var team = progression.CurrentTeam;
            var managerInfo = progression.GetManagerObjectiveScoresForWeek();
            if (managerInfo.m_numObjectivesAvailable > 0)
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateTeamJobCompleteMessage("Team/GENERIC_MANAGER_LIKES", team, managerInfo);
            }

            var currentSponsor = progression.CurrentSponsor;
            var sponsorInfo = progression.GetSponsorObjectiveScoresForWeek();
            if (sponsorInfo.m_numObjectivesAvailable > 0)
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateSponsorJobCompleteMessage("Team/GENERIC_SPONSOR_LIKES", currentSponsor, sponsorInfo);
            }
        }

        /// <summary>
        /// Returns the smallest LikesRequiredToJoin among the current event's end-of-league team
        /// choices. An empty array returns int.MaxValue.
        /// </summary>
        private int MinLikesToJoinANewTeam()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            var teams = progression.CurrentEvent.EndLeagueTeamChoice;
            
            var smallest = int.MaxValue;
            for (int i = 0; i < teams.Length; ++i)
            {
                if (teams[i].LikesRequiredToJoin < smallest)
                {
                    smallest = teams[i].LikesRequiredToJoin;
                }
            }

            return smallest;
        }
        
        /// <summary>
        /// Acts only when cash is negative. The manager removes the round's punishment likes,
        /// capped at the number of manager objectives completed this week. For example, a
        /// punishment of 3 with 1 completed removes 1.
        /// </summary>
        public void SendOverBudgetWhatsApp()
        {
            if (CareerStatus.Get().GetCash() < 0)
            {
                // Manager Loses likes
                var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
                var team = progression.CurrentTeam;
                var currentEvent = progression.CurrentEvent;
                var info = progression.GetManagerObjectiveScoresForWeek();

                var eventRound = currentEvent.GetRoundForToday(CareerStatus.Get().GetToday());
                var punishment = team.GetPunishmentLikesForRound(eventRound);
                var actualLikeRemoval = punishment;

                if (actualLikeRemoval > info.m_numObjectivesCompleted)
                {
                    actualLikeRemoval = info.m_numObjectivesCompleted;
                }

                progression.RemoveManagerLikes(actualLikeRemoval);

                // Random.Range(1, 11) with ints picks one of ten variants, numbered 1 to 10.
                var baseKey = "LeavingWork/GENERIC_LEAVE_SPENT_BUDGET_";
                baseKey += Random.Range(1, 11);

                // When nothing is removed, the message carries no score info. Otherwise the
                // removal is encoded as a negative completed count out of 10 available.
                EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo objectiveScoreInfo = null;

                if (actualLikeRemoval != 0)
                {
                    objectiveScoreInfo = new EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo();
                    objectiveScoreInfo.m_numObjectivesCompleted = -actualLikeRemoval;
                    objectiveScoreInfo.m_numObjectivesAvailable = 10;
                }

                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateManagerMessage(baseKey, team, objectiveScoreInfo);
            }
        }

        /// <summary>
        /// Builds the Monday manager and sponsor happiness emails and stores them on the
        /// progression instead of adding them to the inbox here.
        /// </summary>
        public void CreateMondayPerformanceEmails()
        {
            var progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            var team = progression.CurrentTeam;
            var sponsor = progression.CurrentSponsor;
            var currentEvent = progression.CurrentEvent;

            var today = CareerStatus.Get().GetToday();
            var round = currentEvent.GetRoundForThisDayButIfDayIsAfterEndOfEventThenThatIsOkay(today);

            // Only runs for rounds strictly between 0 and the event's round count.
            if (round > 0 && round < currentEvent.Rounds)
            {

                var nextRound = round;
                // Integer division gives the week number, so day 15 gives week 2. The sponsor
                // message is keyed by this week, while the manager message is keyed by the round.
                var week = today / 7;
                // Cleared first, so a week with NO_SCORE leaves no manager email.
                progression.ManagerHappinessEmail = null;

                var happiness = GetTeamHappinessForWeek();
                if (happiness != HappinessLevel.NO_SCORE)
                {
                    string subject;
                    string body;
                    team.GetTeamManagerMondayMessage(happiness, nextRound, out body, out subject);

                    progression.ManagerHappinessEmail = new EsportsEmailMessageRawIDs(body, subject, team.GetEmailAddressLookUp(), string.Empty, CareerStatus.Get().GetToday());
                }

                {
                    var sponsorHappiness = GetSponsorHappinessForWeek();
                    if (sponsorHappiness != HappinessLevel.NO_SCORE)
                    {
                        string sponsorSubject;
                        string sponsorBody;
                        sponsor.GetSponsorMondayMessage(sponsorHappiness, week, out sponsorBody, out sponsorSubject);
                        progression.SponsorHappinessEmail = new EsportsEmailMessageRawIDs(sponsorBody, sponsorSubject, sponsor.GetEmailAddressLookUp(), string.Empty, CareerStatus.Get().GetToday());
                    }
                }
            }
        }

        /// <summary>
        /// Returns null on the final Monday, when there is no current event, or when the day maps
        /// to round -1. Otherwise it returns a budget email for the team's budget in that round.
        /// _day selects the round, but the email is dated with the current day.
        /// </summary>
        public Email CreateMondayBudgetEmail(int _day)
        {
            var DLC = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            if (DLC.IsFinalMonday(_day))
            {
                // Final monday email is irrelevant, we are already in your pocket
                return null;
            }
            else
            {
                EsportsEventDesc curEvent = DLC.Progression.CurrentEvent;

                if (curEvent != null)
                {
                    var eventRound = curEvent.GetRoundForToday(_day);
                    if (eventRound != -1)
                    {
                        EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
                        var budget = team.GetBudget(eventRound);

                        var lookup = team.GetTeamManagerBudgetMessageLookUp();
                        var email = new EsportsEmailBudgetMessage(lookup, "Email/BETA_MANAGER_BUDGET_SUBJECT", team.GetEmailAddressLookUp(), string.Empty, CareerStatus.Get().GetToday(), budget);
                        return email;
                    }
                }
            }

            return null;

        }

        /// <summary>
        /// The key is Job/ plus the job id plus _RESPONSE_SUCCESS or _RESPONSE_FAIL. A missing term
        /// falls back to one of five generic keys numbered 1 to 5. The email is queued for the next
        /// morning, and then side-job achievements are checked.
        /// </summary>
        public void SendSideJobMessage(EsportsJob _job, bool _failed)
        {
            var lookUp = "Job/" + _job.GetDesc().m_id;
            if (!_failed)
                lookUp += "_RESPONSE_SUCCESS";
            else
                lookUp += "_RESPONSE_FAIL";

            string lookupExistence;
            if (LocalizationManager.TryGetTermTranslation(lookUp, out lookupExistence) == false)
            {
                // Print standard messages
                int number = Random.Range(0, 5) + 1;
                if (!_failed)
                    lookUp = "Job/GENERIC_SIDE_JOB_SUCCESS_" + number;
                else
                    lookUp = "Job/GENERIC_SIDE_JOB_FAIL_" + number;
            }

            var newEmailMessage = new EsportsEmailSideJobMessage(lookUp, _job, CareerStatus.Get().GetToday());
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.AddEmailForTomorrowMorning(newEmailMessage);

            ESportsAchievements.CheckSideJob(_job);
        }

        /// <summary>
        /// NO_SCORE is treated like UNHAPPY and gets the Low gift. NOT_SET falls through and stays
        /// NONE.
        /// </summary>
        private static EsportsGift.GiftLevel GetGiftLevelFromHappinessLevel(HappinessLevel _happiness)
        {
            var gift = EsportsGift.GiftLevel.NONE;
            switch (_happiness)
            {
                case HappinessLevel.HAPPY:
                    gift = EsportsGift.GiftLevel.High;
                    break;
                case HappinessLevel.NEUTRAL:
                    gift = EsportsGift.GiftLevel.Medium;
                    break;
                case HappinessLevel.NO_SCORE:
                case HappinessLevel.UNHAPPY:
                    gift = EsportsGift.GiftLevel.Low;
                    break;
            }

            return gift;
        }

        /// <summary>
        /// The gift level comes from the competitor's score over the whole period, not just the
        /// last week.
        /// </summary>
        private EsportsGift.GiftLevel GetCompetitorGiftLevel(EsportsCompetitorDesc _competitor)
        {
            var idx = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.GetIndexForCompetitor(_competitor.ID);
            HappinessLevel happiness = GetHappiness(m_competitorScoreBands, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.GetCompetitorObjectiveScoresForEntireTime(idx).GetScoreFraction());
            return GetGiftLevelFromHappinessLevel(happiness);
        }

        /// <summary>
        /// Each competitor of the given team gets a random gift message and a gift sized by its
        /// happiness. After the loop, every conversation is fast-forwarded to its end once.
        /// </summary>
        public void GiveCompetitorGifts(EsportsTeamDesc _oldTeam)
        {
            var comps = _oldTeam.Competitors;
            for (int i = 0; i < comps.Count; ++i)
            {
                var comp = comps[i];

                // Gift Letter
                var list = SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.GetExistingMessageListOrCreateNewOne(comp.ID);
                var giftMessage = SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetRandomGiftMessage();
                list.AddOtherMessage(giftMessage);

                // Gift
                var gift = GetCompetitorGiftLevel(comp);
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.AddCompetitorGift(comp.ID, gift);
            }

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.FastForwardAllToEnd();
        }

        /// <summary>
        /// Team happiness over the whole period picks the gift level. The body key is the team's
        /// gift key, and the subject key adds _SUBJECT to it. The email is stored on the
        /// progression and sent from the CEO address.
        /// </summary>
        public void GiveManagerGifts(EsportsTeamDesc _team)
        {
            HappinessLevel happiness = GetTeamHappinessForEntireTime();
            var giftLevel = GetGiftLevelFromHappinessLevel(happiness);

            var baseKey = _team.GetManagerGiftLookUp(giftLevel);
            var subject = baseKey + "_SUBJECT";
            var message = baseKey;

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ManagerGiftEmail = new EsportsEmailMessageRawIDs(message, subject, _team.GetCEOEmailAddressLookUp(), string.Empty, CareerStatus.Get().GetToday());
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.AddManagerGift(_team.ID, giftLevel);
        }

        /// <summary>
        /// Starts each competitor's final-Monday conversation. Then it adds the CEO email, whose
        /// text depends on whether the last league was won, and triggers the restart tutorial
        /// popup.
        /// </summary>
        public void SendEndGameMessages()
        {
            EsportsTeamDesc team = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;

            for (int i = 0; i < team.Competitors.Count; ++i)
            {
                var comp = team.Competitors[i];
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.StartConversation(comp.GetFinalMondayMessageConversationID());
            }

            bool finalLeague = SceneOnlySingleton<EsportsStoryDLC>.Instance.OnFinalMondayAndWeWonTheLastLeague();
            string ceoSubject, ceoMessage;
            team.GetCEOFinalMondayEmailInfo(finalLeague, out ceoSubject, out ceoMessage);
            CareerStatus.Get().AddEmailMessage(new EsportsEmailMessageRawIDs(ceoMessage, ceoSubject, team.GetCEOEmailAddressLookUp(), string.Empty, CareerStatus.Get().GetToday()));

            SceneOnlySingleton<EsportsStoryDLC>.Instance.Onboarding.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_HOW_TO_RESTART);
        }

        /// <summary>
        /// First step of scoring. Each objective of a scored job adds one available and zero
        /// completed to its owner's tally, so UpdateScoringOnFinishedJob can later add completions
        /// against it.
        /// </summary>
        public void StoreJobScoringInfo(EsportsJob _job)
        {
            if (!_job.ShouldJobBeScored)
            {
                return;
            }

            var objectives = _job.GetObjectives();
            for (int objectiveIter = 0; objectiveIter < objectives.Count; ++objectiveIter)
            {
                var obj = objectives[objectiveIter];

                switch (obj.GetEsportsObjective().m_objectiveType)
                {
                    case EsportsObjective.EsportsObjectiveType.COMPETITOR_HIDDEN:
                    case EsportsObjective.EsportsObjectiveType.COMPETITOR:
                    {
                        // Competitor tallies are indexed by the target's position in the team, so
                        // an objective with no target cannot be counted.
                        if (_job.Target == null)
                        {
                            Debug.LogWarningFormat("EsportsPlayerScoring:This Job [{0}] has a [{1}] objective but no Target set. This Objective will not be counted.", _job.GetDesc().m_id, obj.GetEsportsObjective().m_objectiveType);
                        }
                        else
                        {
                            var idx = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.GetIndexForCompetitor(_job.Target.ID);
                            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateCompetitorObjectiveInfo(idx, 0, 1);
                        }
                    }
                        break;
                    case EsportsObjective.EsportsObjectiveType.MANAGER_HIDDEN:
                    case EsportsObjective.EsportsObjectiveType.MANAGER:
                    {
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateManagerObjectiveInfo(0, 1);
                    }
                        break;
                    case EsportsObjective.EsportsObjectiveType.SPONSOR_HIDDEN:
                    case EsportsObjective.EsportsObjectiveType.SPONSOR:
                        {
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateSponsorObjectiveInfo(0, 1);
                    }
                        break;
                }
            }
        }

        /// <summary>
        /// Second step of scoring. Each satisfied objective adds 1 completed and 0 available, and
        /// an unsatisfied one adds 0. With _awardNoScore, every objective counts as not completed,
        /// so the job stays in the available totals without raising any score. A null job does
        /// nothing.
        /// </summary>
        public static void UpdateScoringOnFinishedJob(EsportsJob _sportsJob, bool _awardNoScore = false)
        {
            if (_sportsJob != null)
            {
                if (!_sportsJob.ShouldJobBeScored)
                {
                    return;
                }

                var objectives = _sportsJob.GetObjectives();

                Debug.LogFormat("Evaluating Job [{0}] Job has {1} Objectives", _sportsJob.GetDesc().m_id, objectives.Count);

                for (int objectiveIter = 0; objectiveIter < objectives.Count; ++objectiveIter)
                {
                    var obj = objectives[objectiveIter];
                    var isSatisified = obj.IsSatisified();
                    int complete = 0;
                    if (isSatisified)
                    {
                        complete = 1;
                    }

                    // Overrides any satisfied result.
                    if (_awardNoScore)
                    {
                        complete = 0;
                        Debug.LogFormat("- Objective {0} {1} {2} {3}", objectiveIter, obj.GetType(), obj.GetEsportsObjective().m_objectiveType, " [NO SCORE DUE TO FAILING ARENA JOB]");
                    }
                    else
                        Debug.LogFormat("- Objective {0} {1} {2} {3}", objectiveIter, obj.GetType(), obj.GetEsportsObjective().m_objectiveType, isSatisified);

                    switch (obj.GetEsportsObjective().m_objectiveType)
                    {
                        case EsportsObjective.EsportsObjectiveType.COMPETITOR_HIDDEN:
                        case EsportsObjective.EsportsObjectiveType.COMPETITOR:
                            {
                                // Without a target, the competitor objective is skipped here with
                                // no log. StoreJobScoringInfo is where that case is warned about.
                                if (_sportsJob.Target != null)
                                {
                                    var idx = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.GetIndexForCompetitor(_sportsJob.Target.ID);
                                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateCompetitorObjectiveInfo(idx, complete, 0);
                                }
                            }
                            break;
                        case EsportsObjective.EsportsObjectiveType.MANAGER_HIDDEN:
                        case EsportsObjective.EsportsObjectiveType.MANAGER:
                            {
                                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateManagerObjectiveInfo(complete, 0);
                            }
                            break;
                        case EsportsObjective.EsportsObjectiveType.SPONSOR_HIDDEN:
                        case EsportsObjective.EsportsObjectiveType.SPONSOR:
                            {
                                SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.UpdateSponsorObjectiveInfo(complete, 0);
                            }
                            break;
                    }
                }
            }
        }
    }

}
