using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

// This service maintains a calendar of scheduled StoryEvents and fires them when they need to happen.
namespace ElraTor
{
    /// <summary>
    /// Keeps the story schedule loaded from the table and fires its events by day and phase.
    /// Initialise must run once before anything else; a second call throws, because every ID is
    /// added again with Dictionary.Add.
    /// </summary>
    public class StoryScheduler : MonoBehaviour
    {
        // -- Inspector Declarations

        [SerializeField]
        TextAsset m_storyScheduleTextAsset;

        // -- Private Members

        // All potential StoryEvents from the table at one point or another. Create once at Initialise()
        // Key = their unique ID.
        Dictionary<string, StoryEventBase> m_storyScheduleEvents = new Dictionary<string, StoryEventBase>();

        // we don't want our non-single player teams to compete against each other at the Arena, however, any
        // scoring related to arena matches will be awarded to the player (i.e. arena job rating etc.) based
        // on the stage they are at compared to other competitors.
        //
        // when jobs are cleared at the arena we record which workstation each competitor was at,
        // so that the competitors remain a 'step' behind the player.
        //
        Dictionary<string, int> m_arenaPrevStageWorkstationForCompetitor = new Dictionary<string, int>();

        // All the StoryEvents for each day and phase of the story. Resolved when the player progresses through the story
        Dictionary<int, List<StoryEventBase>> m_storyEventsPerDay = new Dictionary<int, List<StoryEventBase>>();

        // Messages can be non-job related (simple text messages). These are collected when the phase
        // starts and sent once the jobs for the phase have been generated.
        List<Email> m_nonJobEmailsForToday = new List<Email>(32);

        // -- Public Methods

        public StoryScheduler()
        {

        }

        /// <summary>
        /// Returns the scheduler's own dictionary, not a copy, so any change a caller makes also
        /// changes what the scheduler sees.
        /// </summary>
        public Dictionary<string, StoryEventBase> GetStoryEventDatabase()
        {
            return m_storyScheduleEvents;
        }

        // -- Public API

        // Initialise this service, inc. parsing and creating all the possible StoryEvents that occur during the game
        public void Initialise()
        {
            // read in all the potential storyEvents from the table
            Dictionary<string, StoryScheduleEventDesc> storyEventDescs = HTMLTableReader.GetContents<StoryScheduleEventDesc>(m_storyScheduleTextAsset);

            // create the appropriate type of StoryEvent object for each one
            foreach (var scheduleDesc in storyEventDescs)
            {
                // convenience!
                string storyEventID = scheduleDesc.Key;
                // Init runs before any event object is built, so each StoryEvent constructor
                // receives a desc that has already been prepared.
                StoryScheduleEventDesc desc = scheduleDesc.Value;

                // Prepare the storyEvent for execution
                desc.Init(storyEventID);

                StoryEventBase newEvent = null;

                switch (desc.m_category)
                {

                    // Set up an email that involves the creation of a job.
                    case StoryScheduleEventDesc.Category.JOB_EMAIL:
                        {
                            newEvent = new StoryEventJob(storyEventID, desc, EsportsJob.SportsJobCategory.EMAIL_Normal);
                        }
                        break;

                    // Generate a phone message event that involves the creation of a job.
                    case StoryScheduleEventDesc.Category.JOB_PHONE:
                        {
                            newEvent = new StoryEventJob(storyEventID, desc, EsportsJob.SportsJobCategory.PHONE_Normal);
                        }
                        break;

                    // Send off the specified conversation.
                    case StoryScheduleEventDesc.Category.CONVERSATION:
                        {
                            newEvent = new StoryEventConversation(storyEventID, desc);
                        }
                        break;

                    // Set up a timer event.
                    case StoryScheduleEventDesc.Category.TIMER:
                        {
                            newEvent = new StoryEventTimer(storyEventID, desc);
                        }
                        break;

                    // Send an email message on the specified phase of the day.
                    case StoryScheduleEventDesc.Category.EMAIL:
                        {
                            newEvent = new StoryEventEmail(storyEventID, desc);
                        }
                        break;

                    // Send an email that confirms a change of sponsor
                    case StoryScheduleEventDesc.Category.CHANGE_SPONSOR:
                        {
                            newEvent = new StoryEventChangeSponsor(storyEventID, desc);
                        }
                        break;

                    // Send an automatically triggered email.
                    case StoryScheduleEventDesc.Category.AUTO_EMAIL:
                        {
                            newEvent = new StoryEventAutoEmail(storyEventID, desc);
                        }
                        break;

                    // Creates and sends a new job, within given constraints rather than predefined ones
                    case StoryScheduleEventDesc.Category.JOB_EMAIL_RANDOM:
                        {
                            newEvent = new StoryEventRandomJob(storyEventID, desc);
                        }
                        break;

                    default:
                        Debug.LogWarning("StoryScheduler:Initialise:Unimplemented StoryEvent type: " + desc.m_category);
                        break;

                }

                // For now we just assume the id is unique
                m_storyScheduleEvents.Add(scheduleDesc.Key, newEvent);

                // create a day->[event1, event2..] index. Allow us to fire off events relevant for each day and phase,
                // whith minimal extra processing.
                int day = newEvent.m_storyDesc.m_day;

                // get (or create) the list for the current day
                List<StoryEventBase> eventsForDay;
                // Each day's list keeps the table's order, and lists exist only for days that have
                // at least one event.
                if (!m_storyEventsPerDay.TryGetValue(day, out eventsForDay))
                {
                    eventsForDay = new List<StoryEventBase>();
                    m_storyEventsPerDay.Add(day, eventsForDay);
                }

                // and add it to the list
                eventsForDay.Add(newEvent);
            }

        }

        /// <summary>
        /// An empty or "Any" storyline matches every team. Any other storyline must equal the
        /// current team's Franchise, ignoring case.
        /// </summary>
        private bool IsStoryEventValidForCurrentTeam(StoryEventBase _event)
        {
            // Old SAVE files will do this!
            if (string.IsNullOrEmpty(_event.m_storyDesc.m_storylineID) ||
                _event.m_storyDesc.m_storylineID == "Any")
            {
                return true;
            }

            // When there is no current team, only storyline-free or "Any" events pass.
            EsportsTeamDesc currentTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;

            // Old SAVE files will do this!
            if (currentTeam == null)
            {
                return false;
            }

            if (_event.m_storyDesc.m_storylineID.Equals(currentTeam.Franchise, System.StringComparison.InvariantCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }
        /// <summary>
        /// This only blocks an event when its prerequisite is a StoryEventJob whose job desc ID is
        /// recorded as failed. A missing prerequisite, an unknown ID or a non-job prerequisite all
        /// let the event through.
        /// </summary>
        private bool IsStoryEventValidForFailedJobs(StoryEventBase _event)
        {
            // Debug option :~ Always fire off Optional Jobs, even if there is a prerequisite lost
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.DebugSceneConfig.AlwaysTriggerOptionalJobs)
            {
                return true;
            }

            string prerequisite = _event.m_storyDesc.m_prerequisiteStoryEvent;

            if (string.IsNullOrEmpty(prerequisite))
            {
                return true;
            }

            StoryEventBase storyPrerequsite;
            // An unknown prerequisite ID is logged, and the event is still allowed.
            if (!m_storyScheduleEvents.TryGetValue(prerequisite, out storyPrerequsite))
            {
                Debug.LogWarningFormat("StoryScheduler:IsStoryEventValidForFailedJobs:Event [{0}]. Unable to find Prerequiste [{1}]: ", _event.m_id, prerequisite);
                return true;
            }
            StoryEventJob storyEventPrerequisite = storyPrerequsite as StoryEventJob;
            if (storyEventPrerequisite == null)
            {
                return true;
            }

            string jobPrerequisite = storyEventPrerequisite.m_jobDesc.m_id;
            // The failed-job check uses the prerequisite's job desc ID, not its story event ID.
            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.IsFailedJob(jobPrerequisite))
            {
                Debug.LogFormat("StoryScheduler:IsStoryEventValidForFailedJobs:Aborting Story Event [{0}], it's prerequisite was failed [{1}] ", _event.m_id, storyEventPrerequisite.m_id);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gives every competitor of the current team that got no job in this call a hidden
        /// GENERIC_ARENA job, so the arena ladder still advances. This does nothing on days with no
        /// event.
        /// </summary>
        private void AutoGenerateArenaJobs(int _day, List<int> _newJobs)
        {
            EsportsEventDesc thisEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEventThatHappensOnThisDay(_day);

            if (thisEvent == null)
            {
                return;
            }

            bool isIntervalJob = SceneOnlySingleton<EsportsStoryDLC>.Instance.IsInterval();

            // first check whether we need to generate an autojob
            // for each competitor (not the player) check if they've got a job
            // at the arena
            Dictionary<EsportsCompetitorDesc, bool> competitorsNeedingJobs = new Dictionary<EsportsCompetitorDesc, bool>();

            // register them all as 'false' initially
            EsportsTeamDesc currentTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
            // Without a current team the map stays empty, so no generic jobs are created and every
            // targeted job gets logged.
            if (currentTeam != null)
            {
                for (int i = 0; i < currentTeam.Competitors.Count; i++)
                {
                    competitorsNeedingJobs.Add(currentTeam.Competitors[i], false);
                }
            }

            // step through the new jobs and mark all the competitors with jobs ticked off.
            for (int i = 0; i < _newJobs.Count; i++)
            {
                // Only the job IDs passed in are checked. Jobs already on the desk from earlier
                // phases do not mark a competitor as covered.
                EsportsJob newJob = CareerStatus.Get().GetJob(_newJobs[i]) as EsportsJob;

                if (newJob == null)
                {
                    continue;
                }

                EsportsCompetitorDesc competitorWithNewJob = newJob.Target;

                if (competitorWithNewJob != null)
                {
                    if (!competitorsNeedingJobs.ContainsKey(competitorWithNewJob))
                    {
                        // a job for a competitor outside the current team is logged and skipped
                        Debug.LogWarning("StoryScheduler:AutoGenerateArenaJobs:There is new job for a competitor that's not part of the current Team. This will cause problems: " + competitorWithNewJob.ID);
                        continue;
                    }
                    // Competitors are matched by their desc object, so a different desc instance
                    // with the same ID counts as a stranger.
                    competitorsNeedingJobs[competitorWithNewJob] = true;
                }
            }

            // if we haven't added any story jobs to the arena then we are probably simulating
            // the arena, so the autogenerated jobs are marked as not counting towards scoring.
            bool anyNewJobs = _newJobs.Count > 0;
            // When this call created no story jobs at all, every generic job is created with
            // _noScoringJob set.
            if (!anyNewJobs)
            {
                Debug.Log("StoryScheduler:AutoGenerateArenaJobs:No story jobs at all, so any auto-generated jobs will not count towards scoring.");
            }

            // kick off a default job for all competitors missing one
            foreach (var competitor in competitorsNeedingJobs)
            {
                if (!competitor.Value)
                {
                    // Core story jobs move all the competitors (after the player) up the ladder at the Arena.
                    // This means the entire ladder works as expected for the immediate round.
                    //
                    // However, if the player doesn't select a story job, then the competitors don't get their advancement, and the ladder
                    // ends up with everyone in the wrong order. We generate a generic arena job
                    // that is only there to advance the ladder state, with the category set to PHONE_Hidden

                    JobDesc preDefinedJob = CareerDesc.GetJobDesc("GENERIC_ARENA");

                    // The competitor is both target and sender, and its persistent PC ID is forced
                    // onto the job. Passing null for _newJobs keeps the generic jobs out of the
                    // caller's list.
                    EsportsJob genericArenaJob = CheckAndAddJob(preDefinedJob, competitor.Key, true, isIntervalJob, 
                        EsportsJob.SportsJobCategory.PHONE_Hidden, StoryScheduleEventDesc.StoryEventFrom.COMPETITOR, 
                        null, competitor.Key.GetPersistentPCID(), !anyNewJobs);

                    if (genericArenaJob == null)
                    {
                        Debug.LogWarning("StoryScheduler:Failed to create default arena job for: " + competitor.Key.ID);
                        continue;
                    }
                }
            }
        }

        //
        //  Generates a new RANDOM job, and sends it out.
        //
        //  If fail, we try again
        //
        public bool CreateAndAddRandomJob(EsportsCompetitorDesc _competitor, StoryScheduleEventDesc.StoryEventFrom _fromType, EsportsJob.JobDelivery _delivery, int _difficulty, int _maxDaysAhead)
        {
            // Each attempt picks a new random desc, so a retry can succeed after a desc whose job
            // could not be built. The method gives up after 10 failures.
            int retryAmount = 10;
            //default to fail
            bool success = false;

            // The int difficulty is widened to float for the internal call.
            for (int i = 0; i < retryAmount; i++)
            {
                success = CreateAndAddRandomJobInternal(_competitor, _fromType, _delivery, _difficulty, _maxDaysAhead);

                // break out on success
                if (success)
                {
                    break;
                }
            }

            if ( ! success)
            {
                Debug.LogWarning("StoryScheduler:CreateAndAddRandomJob:Unable to create a job. Probably OG PC generation failing.");
            }

            return success;
        }

        /// <summary>
        /// Returns false either when no desc is available or when the job built from it is
        /// rejected. Either way, nothing is added for that attempt.
        /// </summary>
        bool CreateAndAddRandomJobInternal(EsportsCompetitorDesc _competitor, StoryScheduleEventDesc.StoryEventFrom _fromType, EsportsJob.JobDelivery _delivery, float _difficulty, int _maxDaysAhead)
        {
            // Passed straight through as GetRandomJobDesc's limit-critical-jobs-to-completions
            // argument. Completed, current and generated jobs are also passed in, so the random
            // pick can take them into account.
            bool limitCriticalJobsToCompletions = true;

            CareerStatus.State state = CareerStatus.GetState();

            JobDesc jobDesc = CareerDesc.Get().GetRandomJobDesc(1, 
                int.MaxValue, 1, _difficulty, false, CareerStatus.GetState().m_completedJobs, 
                CareerStatus.Get().GetCurrentJobDesc(), CareerStatus.GetState().m_generatedJobs, limitCriticalJobsToCompletions, _maxDaysAhead);


            // we might not actually find one
            EsportsJob esportsJob = null;

            // if we found one then create it
            if (jobDesc != null)
            {
                // found a job desc ok - now generate the job
                esportsJob = CheckAndAddRandomJob(jobDesc, _competitor, _fromType, _delivery);                
                // we might not have found a job because of the OG PCs
                if (esportsJob != null)
                {
                    // By this point CheckAndAddRandomJob has already put the job on the desk, so
                    // the objective fix-up changes a job the desk already holds.
                    esportsJob.FixUpRandomObjectives();
                    // this must be done after the fixup
                    esportsJob.SetSideJob();
                }
                else
                {
                    Debug.Log("StoryScheduler:CreateAndAddRandomJob:Unable to create a random job, check previous console for issues. Probably OG PC generation failing");
                    return false;
                }
            }
            else
            {
                Debug.LogWarning("StoryScheduler:CreateAndAddRandomJob:Unable to create a random jobDesc, check previous console for issues, but possibly all applicable jobs are already in use");
                return false;
            }

            return true;            
        }

        private EsportsJob CheckAndAddRandomJob(JobDesc _jobDesc, EsportsCompetitorDesc _fromCompetitor, StoryScheduleEventDesc.StoryEventFrom _fromType, EsportsJob.JobDelivery _delivery)
        {
            // random jobs have no target; _fromCompetitor is only the sender
            EsportsJob job = EsportsJob.Generate(CareerStatus.Get().GetNextJobId(), _jobDesc, null, _fromCompetitor, true, false, EsportsJob.SportsJobCategory.EMAIL_Normal, _fromType, -1, false, _delivery); // Sent as an email being from a competitor.
            job = CheckAndAddJobInternal(job, null);
            return job;
        }

        // Create a new job from the JobDesc and competitor and add it
        private EsportsJob CheckAndAddJob(JobDesc _jobDesc, EsportsCompetitorDesc _competitor, bool _autoGenerated, bool _isIntervalJob, EsportsJob.SportsJobCategory _category, StoryScheduleEventDesc.StoryEventFrom _fromType, List<int> _newJobs, string _forcedPersistID, bool _noScoringJob)

        {
            // create new job using JobDesc and Competitor
            EsportsJob job = EsportsJob.Generate(CareerStatus.Get().GetNextJobId(), _jobDesc, _competitor, _competitor, _autoGenerated, _isIntervalJob, _category, _fromType, -1,  false, 
                        EsportsJob.JobDelivery.Default, _forcedPersistID, _noScoringJob);
            
            return CheckAndAddJobInternal(job, _newJobs);
        }

        // Create a new job from the story event and add it
        private EsportsJob CheckAndAddJob(StoryEventWithJob _storyEvent, bool _autoGenerated, bool _isIntervalJob, List<int> _newJobs)
        {
            // create new job using JobDesc and Competitor
            EsportsJob job = EsportsJob.Generate(CareerStatus.Get().GetNextJobId(), _storyEvent.m_jobDesc, _storyEvent.m_storyDesc.m_target, _storyEvent.m_storyDesc.m_fromCompetitor, 
                                    _autoGenerated, _isIntervalJob, _storyEvent.m_jobCategory, _storyEvent.m_storyDesc.m_eventFrom, _storyEvent.m_criticalJobDeadlineDay,
                                    _storyEvent.m_hideCriticalDeadline, _storyEvent.m_jobDelivery);

            // The story event ID is stored on the job so that the follow-up check at day end can
            // match tomorrow's prerequisite against it.
            job.StoryEventID = _storyEvent.m_id;

            return CheckAndAddJobInternal(job, _newJobs);
        }

        /// <summary>
        /// Returns null for an invalid job before anything is recorded, listed or added to the
        /// desk, so every caller must handle null.
        /// </summary>
        private EsportsJob CheckAndAddJobInternal(EsportsJob _job, List<int> _newJobs)
        {
            // obtain the list of already generated jobs
            List<string> generatedJobsDescList = CareerStatus.Get().GetGeneratedJobs();

            if (!_job.IsValid())
            {
                return null;
            }

            // Add the generated job to the list if it's a story one
            // we only want to stop duplicates of story jobs
            if (_job.GetDesc().m_isStory)
            {
                // Only story descs are recorded as generated. Non-story descs never reach this
                // list, so the generated-job check never blocks them.
                generatedJobsDescList.Add(_job.GetDesc().m_id);
            }

            // add new job to the new job list
            if (_newJobs != null)
            {
                // The ID is listed before the job goes on the desk. With a null list, the job is
                // only added to the desk.
                _newJobs.Add(_job.GetId());
            }

            // add job to the player desk
            CareerStatus.Get().AddJob(_job);

            return _job;
        }

        // Setup the daily schedule for the given day
        private void GenerateJobsForStartOfDayAndPhase(int _day, int _phase)
        {
            // each day might have multiple jobs within it so allocate the maximum amount a dayONCE here and do not allocate anymore.
            List<StoryEventWithJob> jobsForTheDay = new List<StoryEventWithJob>(32);

            // Check whether we have a quest for today, plant it on the desk in the according phase.
            bool isIntervalJob = SceneOnlySingleton<EsportsStoryDLC>.Instance.IsInterval();

            // Both lists are read once, before the scan. Every event is judged against the state
            // at the start of the phase.
            List<string> alreadyCompletedJobs = CareerStatus.Get().GetCompletedJobs();
            List<string> alreadyGeneratedJobs = CareerStatus.Get().GetGeneratedJobs();

            // collects the ids of the jobs that are added here, so that the arena jobs
            // can be generated for the competitors that are still missing one.
            List<int> backgroundSpawningArenaCharactersForThisWeekCurrentPosition = new List<int>();

            // step through all the events to find out if there's a job to present here, and check the phase we are currently in.
            foreach (var storyEvent in m_storyScheduleEvents.Values)
            {
                // only work with events that have a job attached.
                StoryEventWithJob storyEventWithJob = storyEvent as StoryEventWithJob;

                if (storyEventWithJob == null)
                {
                    continue;
                }

                // the job might not exist in a base form
                if (storyEventWithJob.m_jobDesc == null)
                {
                    continue;
                }

                // if this isn't the day or the phase, we don't need to process the job
                if (storyEventWithJob.m_storyDesc.m_phase != _phase ||
                    storyEventWithJob.m_storyDesc.m_day != _day)
                {
                    continue;
                }

                // Once a story job desc has been generated, its event is skipped on every later
                // visit to the same day and phase.
                if (alreadyGeneratedJobs.Contains(storyEventWithJob.m_jobDesc.m_id))
                {
                    continue;
                }

                // conditions where jobs are NOT valid.

                // Contingincy1) Prerequisite is not complete
                if (!(storyEventWithJob.m_jobDesc.m_preRequisite == string.Empty ||
                                                alreadyCompletedJobs.Contains(storyEventWithJob.m_jobDesc.m_preRequisite)))
                {
                    continue;
                }

                // Contingincy 2) The event belongs to a different storyline than the current team
                if (!IsStoryEventValidForCurrentTeam(storyEvent))
                {
                    continue;
                }
                // Contingincy 3) The prerequisite job was failed, so this job could never be completed.
                if (!IsStoryEventValidForFailedJobs(storyEvent))
                {
                    continue;
                }

                // Add the job to the list to be added after all conditions have been checked.
                jobsForTheDay.Add(storyEventWithJob);
            }

            // Actually implement the creation the generated jobs
            // convert what is effectively a DTO (StoryEvent) into its actual runtime entity (EsportsJob)
            // there could in theory be multiple story jobs created here
            for (int i = 0; i < jobsForTheDay.Count; i++)
            {
                StoryEventWithJob storyEvent = jobsForTheDay[i];

                // Jobs are created only after every event has been filtered, and each created ID
                // is collected for the arena step that follows.
                CheckAndAddJob(storyEvent, false, isIntervalJob, backgroundSpawningArenaCharactersForThisWeekCurrentPosition);
            }

            // and add the jobs that we need to auto-generate for every competitor at the arena
            // that doesn't have a job - we need this for scoring.
            AutoGenerateArenaJobs(_day, backgroundSpawningArenaCharactersForThisWeekCurrentPosition);
        }

        // start (or continue) an scheduled event from the schedule - email, conversation, timer etc
        private void BeginOtherScheduledEventsForDayAndPhase(int _day, int _phase)
        {
            // get all the events (potentially laid out in the spreadsheet in any order) for the given day from a precompiled index
            List<StoryEventBase> eventsForDay = GetEventsForDay(_day);

            // A null result means the day has no events at all. It is not an error.
            if (eventsForDay == null)
            {
                // nothing to do
                return;
            }

            foreach (var storyEventForDay in eventsForDay)
            {
                // Only the phase and storyline filters apply here. The failed-prerequisite check
                // is used only when job events are turned into jobs.
                if (storyEventForDay.m_storyDesc.m_phase == _phase &&
                    IsStoryEventValidForCurrentTeam(storyEventForDay))
                {
                    // skip jobs, they are handled separately
                    StoryEventJob jobEventForDay = storyEventForDay as StoryEventJob;
                    // Only StoryEventJob is skipped. Every other event type, including random
                    // jobs, goes through Trigger.
                    if (jobEventForDay != null)
                    {
                        continue;
                    }

                    // trigger off other story events for this day, email/conversation/timer etc.
                    Email storyEmail = storyEventForDay.Trigger();

                    // record emails so we can send them off once the jobs for the phase are generated
                    if (storyEmail != null)
                    {
                        m_nonJobEmailsForToday.Add(storyEmail);
                    }
                }
            }
        }

        // non-job based emails are created when the events are triggered
        // and sent here after the jobs for the phase have been generated.
        private void SendDelayedEmails()
        {
            // The creation time is stamped at send time, not at trigger time, so the displayed
            // time matches when the email actually arrives.
            for (int i = 0; i < m_nonJobEmailsForToday.Count; i++)
            {
                // update the creation time of the message (for the time of day display in game)
                m_nonJobEmailsForToday[i].UpdateCreationTime();

                CareerStatus.Get().AddEmailMessage(m_nonJobEmailsForToday[i]);
            }

            // clean up for next time
            m_nonJobEmailsForToday.Clear();
        }

        /// <summary>
        /// Only jobs whose deadline is exactly this day are touched. This runs every phase, so the
        /// reveal happens in the first phase of the deadline day.
        /// </summary>
        private void UpdateExistingJobsForStartOfDayAndPhase(int _day)
        {
            // Iterate over all the current active jobs on the player desk
            IEnumerable<Job> jobs = CareerStatus.Get().GetJobs();

            foreach (Job job in jobs)
            {
                EsportsJob espJob = job as EsportsJob;

                if (espJob == null)
                {
                    continue;
                }

                if (espJob.JobDeadline != _day)
                {
                    continue;
                }

                // hidden time limit objectives are revealed on the deadline day
                List<Objective> objectives = espJob.GetObjectives();

                for (int i = 0; i < objectives.Count; i++)
                {
                    Objective objective = objectives[i];

                    // OnAccept is called only for hidden time-limit objectives, and only after
                    // ClearHidden, so each one starts its time limit as it is revealed.
                    if (objective.IsHidden() && objective.GetType() == Objective.Type.TIME_LIMIT)
                    {
                        objective.ClearHidden();
                        objective.OnAccept(job);                        
                    }
                }
            }
        }

        /// <summary>
        /// Returns null with a warning for a competitor that was never recorded. It also returns
        /// null without a warning when the recorded index is -1.
        /// </summary>
        public ExtendedWorkStation GetPrevWorkStationForCompetitor(string _id)
        {
            if (!m_arenaPrevStageWorkstationForCompetitor.ContainsKey(_id))
            {
                Debug.LogWarning("StoryScheduler:GetPrevWorkStationForCompetitor:Unable to find previous workstation for this competitor. Should never happen: " + _id);
                return null;
            }

            int index = m_arenaPrevStageWorkstationForCompetitor[_id];

            if (index == -1)
            {
                return null;
            }

            return SceneOnlySingleton<EsportsStoryDLC>.Instance.GetExtendedWorkStationByIndex(index);
        }

        // used to prevent bench competitors swapping into slots where they have been assigned to be moved on the following day
        public bool IsBenchSlotReserved(int _index)
        {
            // A slot counts as reserved whenever any recorded competitor holds its index. The map
            // is rebuilt by ClearJobs.
            if (m_arenaPrevStageWorkstationForCompetitor.ContainsValue(_index))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the scene to switch to, or null when the current scene already fits the day.
        /// </summary>
        public string CheckForWorkshopChange(int _day)
        {
            // Workshop change
            EsportsEventDesc eventOnTheDay = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEventThatHappensOnThisDay(_day);
            if (eventOnTheDay != null)
            {
                // should this be the arena scene? if not we need to switch the workshop to the arena
                if (!SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
                {
                    // Any day that has an event moves play to the arena scene.
                    return "EsportArena_DLC1";
                }
            }
            else
            {
                // today is not an event date, but we are in the arena, we should switch back to the team's workshop
                if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
                {
                    // determine team
                    EsportsTeamDesc teamToOpenWith = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.NextTeamSelection;

                    // failsafe
                    if (teamToOpenWith == null)
                    {
                        // The next team selection takes priority over the current team when
                        // leaving the arena.
                        teamToOpenWith = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam;
                    }

                    // test achievement
                    ESportsAchievements.CheckNewWorkshop(teamToOpenWith.WorkshopScene);
                    // The achievement check runs before the scene change is returned, using the
                    // workshop of the team that was chosen.
                    return teamToOpenWith.WorkshopScene;
                }
            }

            return null;
        }

        /// <summary>
        /// The order matters. Event emails are held back until the jobs for the phase exist, and
        /// hidden objectives are updated last so that jobs created in this phase are included.
        /// </summary>
        private void StartNewPhase(int _day, int _phase)
        {            
            // record the new phase
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.Phase = _phase;

            // start an scheduled event other than a job
            BeginOtherScheduledEventsForDayAndPhase(_day, _phase);

            // start new jobs e.g. appear in [PHONE or EMAIL] or on [DESK]
            GenerateJobsForStartOfDayAndPhase(_day, _phase);

            // send the non-job-based emails created earlier
            SendDelayedEmails();

            // update existing jobs, e.g. reveal hidden objectives
            UpdateExistingJobsForStartOfDayAndPhase(_day);
        }

        // phone jobs, all email jobs or expired email jobs are cleared and failed jobs recorded
        private void ClearJobs(ClearJobsType _clearType)
        {
            // You can't modify the collection while iterating over it, so instead we cache off
            // the jobs and use that to process the changes after the main iteration.
            List<EsportsJob> jobsToClear = new List<EsportsJob>();

            // jobs that expired, so that the relevant messages can be sent
            List<EsportsJob> expiredJobsToClear = new List<EsportsJob>();

            // whenever there are any jobs, the recorded arena positions are rebuilt from the jobs being cleared
            if (CareerStatus.GetState().m_jobs.Count > 0)
            {
                // When the desk has any jobs, the arena record is wiped and rebuilt only from jobs
                // cleared in the arena below. When the desk is empty, the previous record
                // survives.
                m_arenaPrevStageWorkstationForCompetitor.Clear();
            }

            // pick the jobs to remove
            foreach (var job in CareerStatus.GetState().m_jobs)
            {
                EsportsJob espJob = job as EsportsJob;

                // test for whether to remove the job
                bool isPhoneJob = espJob.IsPhoneJob();
                bool shouldRemove = false;

                switch (_clearType)
                {
                    case ClearJobsType.PhoneAll:
                        {
                            shouldRemove = isPhoneJob;
                        }
                        break;

                    case ClearJobsType.EmailAll:
                        {
                            // remove only jobs that are email NOT phone jobs (done at the end of the week!)
                            shouldRemove = !isPhoneJob;
                        }
                        break;

                    case ClearJobsType.EmailExpiredDeadline:
                        {
                            // remove only jobs that have a deadline that has expired

                            int today = CareerStatus.Get().GetToday();

                            // A job is removed at the end of its deadline day, and also on any
                            // later day, because the check uses >=.
                            if (espJob.HasDeadline() && today >= espJob.JobDeadline)
                            {
                                shouldRemove = true;

                                // keep track of the expired jobs so we can fire off the relevant event messages
                                expiredJobsToClear.Add(espJob);
                            }
                        }
                        break;
                }

                if (!shouldRemove)
                {
                    continue;
                }

                // update completion of objectives
                espJob.UpdateCompletion();

                // side jobs are always recorded as failed,
                // other jobs are failed when not all criticals were finished

                if (espJob.IsASideJob())
                {
                    // A cleared side job is always recorded as failed, even if its objectives were
                    // finished. Completion is updated first, so the critical check below sees the
                    // current state.
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.AddFailedJob(espJob);
                }
                else
                {
                    if (!espJob.AreAllCriticalObjectivesFinished())
                    {
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.AddFailedJob(espJob);
                    }
                }

                if (espJob != null)
                {
                    jobsToClear.Add(espJob);
                }
                else
                {
                    // don't think there's a legit reason to get here
                    Debug.LogWarning("StoryScheduler:ClearPhoneJobs:Attempting to clear a job that's not the correct type: " + job.GetId());
                }

            }

            // step through all the jobs that are going to be cleared out
            for (int i = 0; i < jobsToClear.Count; i++)
            {
                EsportsJob jobToClear = jobsToClear[i];

                // Scoring defaults to off. In the arena, only duplicates or unfinished critical
                // jobs turn it on; elsewhere, only side jobs do.
                bool shouldTakeIntoAccountForScoring = false;

                // if we're finishing off on the arena, we need to preserve the current positions
                // of the pcs so that we can keep track of which team members are ahead in the ladder
                if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsCurrentSceneTheArena())
                {
                    // Only targeted jobs cleared in the arena scene are recorded, so random jobs
                    // with no target never reserve a workstation.
                    if (jobToClear.Target != null)
                    {
                        // determine the current stage workstation index on the ladder
                        int currentStageWorkStationIndex = SceneOnlySingleton<EsportsStoryDLC>.Instance.GetStageWorkStationIndexForCompetitorID(jobToClear.Target.ID);

                        // check whether we already recorded this competitor or this workstation
                        bool hasThisCompetitor = false;
                        bool lookingAtThisIndexAlreadyForAnotherCompetitor = false;
                        hasThisCompetitor = m_arenaPrevStageWorkstationForCompetitor.ContainsKey(jobToClear.Target.ID);
                        // An index of -1 is exempt from the duplicate-value check, so several
                        // competitors can each be recorded with -1.
                        if (currentStageWorkStationIndex != -1)
                        {
                            lookingAtThisIndexAlreadyForAnotherCompetitor = m_arenaPrevStageWorkstationForCompetitor.ContainsValue(currentStageWorkStationIndex);
                        }

                        // When the competitor or the index is already recorded, the first record
                        // is kept, and this job's abandonment counts for scoring.
                        if (hasThisCompetitor || lookingAtThisIndexAlreadyForAnotherCompetitor)
                        {
                            Debug.LogError("StoryScheduler:ClearJobs:There are multiple jobs for a competitor at the Arena, this should never happen. Seeing this suggests that something went wrong setting up the arena (possibly the issue we fixed prior to the first HotFix");

                            if (lookingAtThisIndexAlreadyForAnotherCompetitor)
                            {
                                Debug.LogError("This was due to a duplicate value");
                            }
                            if (hasThisCompetitor)
                            {
                                Debug.LogError("This was (also) due to a duplicate key");
                            }

                            shouldTakeIntoAccountForScoring = true;
                        }
                        else
                        {
                            // Maps the competitor ID to the stage workstation it held when its job
                            // was cleared. GetPrevWorkStationForCompetitor and IsBenchSlotReserved
                            // read this later.
                            m_arenaPrevStageWorkstationForCompetitor.Add(jobToClear.Target.ID, currentStageWorkStationIndex);
                        }
                        // critical jobs whose critical objectives were not finished
                        if (jobToClear.IsACriticalJob() &&
                            !jobToClear.AreAllCriticalObjectivesFinished())
                        {
                            shouldTakeIntoAccountForScoring = true;
                        }
                    }
                }
                else  // everything that doesn't involve the 'arena'
                {
                    if (jobToClear.IsASideJob())
                    {
                        shouldTakeIntoAccountForScoring = true;
                    }
                }

                // actually clear the job down based on the circumstances.
                jobToClear.OnAbandonJob(shouldTakeIntoAccountForScoring);
            }

            // flush any outstanding conversation
            // this stops ongoing conversations dragging onto the next phase.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.FastForwardAllToEnd();

            // now everything is cleared down, we can clear down the workshop ready for the fresh jobs
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.ResetExtendedWorkshopDataForNewPhase();

            // send a message for expired jobs that have follow up jobs
            for (int i = 0; i < expiredJobsToClear.Count; i++)
            {
                EsportsJob expiredJob = expiredJobsToClear[i];

                // The expired-job message is sent only after the conversations are fast-forwarded
                // and the workshop is reset. It goes only to non-side jobs that have a follow-up
                // tomorrow.
                if (!expiredJob.IsASideJob() && AreThereFollowUpJobsForThisJobTomorrow(expiredJob.JobDeadline, expiredJob))
                {                    
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Conversations.CreateJobCompleteMessage(SceneOnlySingleton<EsportsStoryDLC>.Instance.Competitors.GetRandomReturnedPCMessage(),
                        expiredJob.Target, null, 0.1f);
                }
            }
        }

        /// <summary>
        /// Returns true only for tomorrow's EMAIL_Normal event that targets the same competitor and
        /// names this job's story event as its prerequisite, ignoring case. Events whose job desc
        /// counts as a side job by name are excluded.
        /// </summary>
        private bool AreThereFollowUpJobsForThisJobTomorrow(int _today, EsportsJob _job)
        {
            int tomorrow = _today + 1;

            List<StoryEventBase> eventsForTomorrow = GetEventsForDay(tomorrow);

            if (eventsForTomorrow != null)
            {
                for (int i = 0; i < eventsForTomorrow.Count; i++)
                {
                    StoryEventBase eventForTomorrow = eventsForTomorrow[i];

                    StoryEventWithJob eventJob = eventForTomorrow as StoryEventWithJob;
                    if (eventJob == null)
                    {
                        continue;
                    }

                    // only interested in this job category
                    if (eventJob.m_jobCategory != EsportsJob.SportsJobCategory.EMAIL_Normal)
                    {
                        continue;
                    }

                    // Targets are compared by reference, so tomorrow's event must hold the same
                    // competitor object.
                    if (eventForTomorrow.m_storyDesc.m_target != _job.Target)
                    {
                        continue;
                    }

                    string prereqID = _job.StoryEventID;
                    string prereqOtherID = eventForTomorrow.m_storyDesc.m_prerequisiteStoryEvent;
                    if (!string.Equals(prereqID, prereqOtherID, System.StringComparison.OrdinalIgnoreCase))
                    {
                        continue;
                    }

                    // check if tomorrow's job is a side job
                    if (EsportsJob.CheckNameForSideJob(eventJob.m_jobDesc))
                    {
                        continue;
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The phase is incremented before the phone jobs are cleared. Email jobs stay on the desk.
        /// </summary>
        public void EndPhase()
        {
            // stop the phase timer
            SceneOnlySingleton<EsportsStoryDLC>.Instance.ClearPhaseTimer();

            // go to the next phase
            SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.Phase = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.Phase + 1;

            // remove all PHONE jobs
            ClearJobs(ClearJobsType.PhoneAll);
        }

        public void IncrementPhase()
        {
            // EndPhase must run first, because StartNewPhase reads the phase number it has just
            // incremented.
            EndPhase();
            StartNewPhase(CareerStatus.Get().GetToday(), SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.Phase);
        }

        public void EndDay()
        {
            // Friday clears every email job whatever its deadline. Other days remove only expired
            // email jobs. Phone jobs are cleared only by EndPhase.
            if (IsFriday(CareerStatus.Get().GetToday()))
            {
                EndWeek();
            }
            else
            {
                // remove only the expired jobs from the desk, and keep the remains for tomorrow
                ClearJobs(ClearJobsType.EmailExpiredDeadline);
            }
        }

        /// <summary>
        /// The delivery-slot PCs are moved only after the jobs that might reference them have been
        /// abandoned.
        /// </summary>
        private void EndWeek()
        {
            // Is EMAIL jobs rather ALL jobs so phone calls are unaffected
            ClearJobs(ClearJobsType.EmailAll);

            // this must happen after the jobs are cleared
            WorkshopController.Get().MoveAllDeliverySlotPCsToStorage();
        }

        // Cheat is available in game that we should update
        public void BudgetCheatChanged()
        {
            // The budget is recomputed for today, so the cash is reset and topped up again even in
            // mid-week.
            AwardBudget(CareerStatus.Get().GetToday());
        }

        private void AwardBudget(int _day)
        {
            EsportsStoryDLC.EsportsProgression progression = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
            // ResetCash runs before any budget is added, so when no round is found, the cash stays
            // reset and nothing is added.
            CareerStatus.Get().ResetCash();

            EsportsEventDesc currentEventDesc = progression.CurrentEvent;
            bool assignedBudget = false;
            if (currentEventDesc != null && progression.CurrentTeam != null)
            {
                // GetRoundForToday returns -1 on days with no round, such as weekends.
                int round = currentEventDesc.GetRoundForToday(_day);

                // no valid round on weekend
                if (round != -1)
                {
                    // default value
                    int budget = progression.CurrentTeam.GetBudget(round);
                    // The easy-mode budget replaces the default budget; it is not added on top.
                    if (progression.EasyModeData.ExtraBudget)
                    {
                        budget = progression.CurrentTeam.GetEasyBudget(round);
                    }
                    CareerStatus.Get().AddCash(budget);
                    assignedBudget = true;
                }
            }

            // The warning appears whenever there is no current event, no current team or no round
            // for the day.
            if (!assignedBudget)
            {
                Debug.LogWarning("StoryScheduler:StartNewDay:Unable to award budget. This is fine if it's final week of the game, otherwise it needs fixed");
            }
        }

        // for each new day, everything to prepare for that day occurs.
        public void StartNewDay(int _day)
        {
            // Order of a new day: Saturday messages, then the Monday budget, then phase 0, then
            // the hidden-objective reveal. The reveal runs last so that phase 0 jobs are included.
            Debug.LogWarningFormat("******************** Starting new day: ({0}) currLeague={1} currTeam={2}", _day, SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent != null ? SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentEvent.ID : "none", SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam != null ? SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.CurrentTeam.ID : "none");

            // Send End Week messages (do this since we no longer show the post-event popup).
            if (IsSaturday(_day))
            {
                SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring.SendEndWeekMessages();
            }

            // On Mondays we reset the financial expenses, providing the relevant budget.
            if (IsMonday(_day))
            {
                // Progression reset
                EsportsStoryDLC.EsportsProgression progress = SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression;
                // The budget lock is released every Monday, before the new budget is awarded.
                progress.EasyModeData.BudgetLocked = false;

                AwardBudget(_day);

                // Budget popup message, not shown on day 0
                // and only when extra budget is on and the player hasn't chosen to never show it again
                if (_day != 0 &&
                    progress.EasyModeData.ExtraBudget &&
                    progress.EasyModeData.BudgetPopUp != EsportsStoryDLC.EsportsProgression.EasyModeSettings.BudgetPopUpStatus.NeverShowAgain)
                {
                    // The request is made only after day 0, only with the extra budget on, and
                    // only if the player has not picked never-show-again.
                    progress.EasyModeData.BudgetPopUp = EsportsStoryDLC.EsportsProgression.EasyModeSettings.BudgetPopUpStatus.RequestToBeShown;
                }
            }

            // start the first phase of the day
            StartNewPhase(_day, 0);

            // update status of hidden objectives.
            UpdateEasyModeHiddenObjectives(_day);
        }

        // update the reveal status of the objectives of the jobs on the desk
        private void UpdateEasyModeHiddenObjectives(int _today)
        {
            // Iterate over all the current active jobs on the player desk, update objectives revealment process
            foreach (var job in CareerStatus.Get().GetJobs())
            {
                EsportsJob espJob = job as EsportsJob;

                if (espJob != null)
                {
                    bool expired = false;
                    // A job counts as expired on its deadline day and every day after it.
                    if (_today >= espJob.JobDeadline)
                    {
                        expired = true;
                    }

                    foreach (var objective in espJob.GetObjectives())
                    {
                        objective.GetEsportsObjective().UpdateRevealStatus(espJob, objective, _today, expired);
                    }
                }
            }
        }

        // returns the events for the given day, or null if there are none
        public List<StoryEventBase> GetEventsForDay(int _day)
        {
            // Returns the index's own list, or null when the day has no events. Editing the
            // returned list edits the schedule.
            List<StoryEventBase> eventList;

            if (!m_storyEventsPerDay.TryGetValue(_day, out eventList))
            {
                return null;
            }

            return eventList;
        }

        /// <summary>
        /// Returns the highest phase index used on the day among events that pass the storyline
        /// filter, not a count. For example, phases 0, 1 and 2 give 2, and a day with no events
        /// gives 0.
        /// </summary>
        public int NumberOfPhasesForDay(int _day)
        {
            // step through the story event schedule and work out the maximum phase for the day
            int maxPhase = 0;
            // This scans every event rather than the per-day index.
            foreach (var storyEvent in m_storyScheduleEvents.Values)
            {
                if (storyEvent.m_storyDesc.m_day == _day &&
                    IsStoryEventValidForCurrentTeam(storyEvent))
                {
                    if (storyEvent.m_storyDesc.m_phase > maxPhase)
                    {
                        maxPhase = storyEvent.m_storyDesc.m_phase;
                    }
                }
            }

            return maxPhase;
        }


        /// <summary>
        /// Days 0, 7 and 14 are Mondays. For negative days, C# % keeps the sign, so only multiples
        /// of 7 match.
        /// </summary>
        public static bool IsMonday(int _day)
        {
            // day 0 is a Monday
            int remainder = _day % 7;
            return remainder == 0;
        }

        /// <summary>
        /// Day 4 gives (4 + 3) % 7 = 0, so days 4, 11 and 18 are Fridays.
        /// </summary>
        public static bool IsFriday(int _day)
        {
            // day 0 is a Monday
            int remainder = (_day + 3) % 7;
            return remainder == 0;
        }

        /// <summary>
        /// Day 5 gives (5 + 2) % 7 = 0, so days 5, 12 and 19 are Saturdays.
        /// </summary>
        public static bool IsSaturday(int _day)
        {
            // day 0 is a Monday
            int remainder = (_day + 2) % 7;
            return remainder == 0;
        }

        /// <summary>
        /// Day 6 gives (6 + 1) % 7 = 0, so days 6, 13 and 20 are Sundays.
        /// </summary>
        public static bool IsSunday(int _day)
        {
            // day 0 is a Monday
            int remainder = (_day + 1) % 7;
            return remainder == 0;
        }

        /// <summary>
        /// Counts the days until the next Friday, giving 0 on Friday itself. For example, Monday
        /// gives 4, Thursday gives 1, Saturday gives 6 and Sunday gives 5.
        /// </summary>
        public static int DaysUntilTheWeekend(int _day)
        {
            // For days 0 to 3, C# % returns a negative remainder. For example, day 0 gives -4, so
            // the first branch returns 4.
            int remainder = (_day - 4) % 7;
            if (remainder <= 0)
            {
                return -remainder;
            }
            else
            {
                // Day 5 gives remainder 1, so 7 - 1 = 6 days to the next Friday.
                return 7 - remainder;
            }
        }

        /// <summary>
        /// The names select which jobs ClearJobs removes. PhoneAll removes only phone jobs, while
        /// both Email types remove only non-phone jobs.
        /// </summary>
        public enum ClearJobsType
        {
            EmailAll,
            EmailExpiredDeadline,
            PhoneAll
        }
    }
}
