using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using Crosstales.ExtensionMethods;
using PCBS;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ElraTor
{
    /// <summary>
    /// Scene-scoped singleton that other code reaches through
    /// SceneOnlySingleton&lt;EsportsStoryDLC&gt;.Instance, including the nested progression, whose
    /// property setters and deserialization look up teams, events, sponsors and scoring through it.
    /// </summary>
    public class EsportsStoryDLC : SceneOnlySingleton<EsportsStoryDLC>
    {
        /// <summary>
        /// Compared by exact string equality with the active scene's name in
        /// IsCurrentSceneTheArena.
        /// </summary>
        public const string c_arenaSceneName = "EsportArena_DLC1";
        /// <summary>
        /// Compared by exact string equality with the active scene's name in
        /// IsCurrentSceneTheStarter.
        /// </summary>
        public const string c_starterSceneName = "Workshop_DLC1_Starter";

        /// <summary>
        /// Awake initialises this only when m_standAloneTestScene is false.
        /// </summary>
        [SerializeField] private StoryScheduler m_storyScheduler;
        [SerializeField] private EsportsEvents m_events;
        [SerializeField] private EsportsTeams m_teams;
        [SerializeField] private EsportsCompetitors m_competitors;
        [SerializeField] private EsportsGames m_games;
        [SerializeField] private EsportsSponsors m_sponsors;
        [SerializeField] private MobilePhoneConversationManager m_conversations;
        [SerializeField] private EsportsPlayerScoring m_scoring;
        [SerializeField] private ScreenFadeManager m_screenFade;
        [SerializeField] private EsportsConstantValues m_constants;
        [SerializeField] private ESportsCheatBuy m_cheatBuy;

        [SerializeField, Header("Calendar")] private Color m_esportsCalendarColour = Color.cyan;
        [SerializeField, Header("UI")] private JobTimer m_jobTimer;
        [SerializeField] private OnboardingManager m_onboardingManager;

        [SerializeField, Header("Post-Its")] Color m_fromManagerColour = Color.cyan;
        [SerializeField] Color m_competitorColour = Color.cyan;
        [SerializeField] Color m_fromSponsorColour = Color.cyan;
        [SerializeField] Color m_fromCEOColour = Color.cyan;

        /// <summary>
        /// Awake gives each entry its array position as its index, and
        /// GetStageWorkStationIndexForCompetitorID returns positions in this same order.
        /// </summary>
        [SerializeField, Header("ArenaScene")] private ExtendedWorkStation[] m_stageWorkstations;

        [SerializeField] private ArenaFullTimeAnimation m_arenaFullTimeAnimation;

        [SerializeField] private ArenaHalfTimeBackstageAnimation m_arenaHalfTimeBackstageAnimation;


        /// <summary>
        /// Replaced as a whole by SetProgression on load or restart, so callers should read
        /// Progression each time rather than keep a reference to an older instance.
        /// </summary>
        EsportsProgression m_progression = new EsportsProgression();

        [SerializeField, Header("Scene")]
        private SceneVisualsBase m_sceneVisuals;

        [SerializeField] private ESportsSceneConfig m_debugSceneConfig;

        [SerializeField, Header("Phone")] private PhoneController m_phoneController;

        [SerializeField, Header("Audio")] private ESportsMusicManager m_eSportsMusicManager;

        [SerializeField, Header("Misc")] private EsportsAdditionalAudio m_additionalAudio;

        /// <summary>
        /// When set, Awake skips initialising the story scheduler and Update skips ticking
        /// onboarding and jobs.
        /// </summary>
        [SerializeField] private bool m_standAloneTestScene;

        float m_disableEndKeyTimer = 0f;
        /// <summary>
        /// Holds -1 when no sound is requested. PlayNewPhoneMessageSound stores the current frame,
        /// and TickAudio plays the sound and resets the field, so several requests in one frame
        /// give one sound.
        /// </summary>
        int m_newPhoneMessageSoundRequestedFrame = -1;

        bool m_showAllErrors = true;
        bool m_debugForceAllowTeamSwitching;

        bool m_debugForceIsFinalLeague;

        bool m_isQuitting;

        /// <summary>
        /// Set by SetUpComplete. Until then Update does not tick onboarding or jobs, so no deadline
        /// can block the day before set-up finishes.
        /// </summary>
        bool m_isSetUpComplete;

        float m_leaveOfficeMessageTimer = 0f;

        /// <summary>
        /// Once true, further blocked attempts to end the day in CheckAdvanceDayAllowed send no
        /// more leave-office messages.
        /// </summary>
        bool m_sentLeaveOfficeMessage;

        /// <summary>
        /// Request flag that TickDialogues consumes by showing the delivery message box and
        /// clearing the flag.
        /// </summary>
        bool m_movedCaseDialogueRequested;

        /// <summary>
        /// Set when a blocked day end happens after the lockdown tutorial has been seen.
        /// TickDialogues shows the incomplete-jobs reminder and clears it.
        /// </summary>
        bool m_endDayEasyModeReminderRequested;

        /// <summary>
        /// Stays true until TickDialogues can open the difficulty options, which waits until no
        /// onboarding message is showing.
        /// </summary>
        bool m_requestEasyModeSettings;

        bool m_newGameDialogueRequested;

        /// <summary>
        /// Set only by SetProgression. IsNewGame reports its negation, so a restarted run also
        /// counts as loaded.
        /// </summary>
        bool m_loadedFromSave;

        /// <summary>
        /// Pools of localisation keys drawn without replacement. Each pool is refilled with ten
        /// keys and shuffled once empty, so within one cycle of ten draws no key repeats.
        /// </summary>
        List<string> m_shuffledEndDayFridayMessageList = new List<string>(16);
        List<string> m_shuffledEndDayMidweekMessageList = new List<string>(16);


        /// <summary>
        /// Rebuilt from scratch every TickJobs, so it reflects only the jobs of the most recent
        /// frame.
        /// </summary>
        List<EsportsJob> m_deadlineDayJobsPreventingDayEnd = new List<EsportsJob>();
        /// <summary>
        /// Stamped into each new progression. FixUpEasyModeData compares a loaded save's stamp
        /// against it.
        /// </summary>
        const int c_currProgressionVersion = 7;

        /// <summary>
        /// Starts as an empty delegate so HandleSponsorChange can invoke it without a null check.
        /// Handlers should be added with +=, because assigning null would make that invocation
        /// throw.
        /// </summary>
        public Action SponsorChangedEvent = () =>
        {
        };

        public bool IsStandAloneTestScene
        {
            get => m_standAloneTestScene;
        }

        public StoryScheduler StoryScheduler
        {
            get => m_storyScheduler;
        }

        public EsportsCompetitors Competitors
        {
            get => m_competitors;
        }

        public EsportsTeams Teams
        {
            get => m_teams;
        }

        public EsportsGames Games
        {
            get => m_games;
        }

        public EsportsEvents Events
        {
            get => m_events;
        }

        public EsportsSponsors Sponsors
        {
            get => m_sponsors;
        }

        public MobilePhoneConversationManager Conversations
        {
            get => m_conversations;
        }

        public EsportsPlayerScoring Scoring
        {
            get => m_scoring;
        }

        public ScreenFadeManager ScreenFadeManager
        {
            get => m_screenFade;
        }

        public EsportsConstantValues Constants
        {
            get => m_constants;
        }

        public ESportsCheatBuy CheatBuy
        {
            get => m_cheatBuy;
        }

        public Color EsportsCalendarColour
        {
            get => m_esportsCalendarColour;
        }

        public EsportsProgression Progression
        {
            get => m_progression;
        }


        /// <summary>
        /// Builds a new read-only wrapper around the array on every access. The workstation objects
        /// themselves stay mutable.
        /// </summary>
        public ReadOnlyCollection<ExtendedWorkStation> StageWorkStations
        {
            get => Array.AsReadOnly(m_stageWorkstations);
        }


        /// <summary>
        /// Returns the half-time backstage animation component.
        /// </summary>
        public ArenaHalfTimeBackstageAnimation IntervalAnimationNew
        {
            get => m_arenaHalfTimeBackstageAnimation;
        }

        public ArenaFullTimeAnimation FullTimeAnimation
        {
            get => m_arenaFullTimeAnimation;
        }

        public ESportsSceneConfig DebugSceneConfig
        {
            get => m_debugSceneConfig;
        }

        public EsportsAdditionalAudio Audio
        {
            get => m_additionalAudio;
        }


        public Color PostItFromManagerColour
        {
            get => m_fromManagerColour;
        }

        public Color PostItFromCompetitorColour
        {
            get => m_competitorColour;
        }

        public Color PostItFromSponsorColour
        {
            get => m_fromSponsorColour;
        }

        public Color PostItFromCEOColour
        {
            get => m_fromCEOColour;
        }

        public OnboardingManager Onboarding
        {
            get => m_onboardingManager;
        }

        bool ShowAllErrors
        {
            get => m_showAllErrors;
        }

        /// <summary>
        /// True from RequestEasyModeSettings until TickDialogues opens the difficulty options.
        /// </summary>
        public bool EasyModeSettingsRequested()
        {
            return m_requestEasyModeSettings;
        }

        public bool NewGameDialogueRequested
        {
            get => m_newGameDialogueRequested;
            set => m_newGameDialogueRequested = value;
        }

        /// <summary>
        /// A game counts as new until SetProgression has run once for this component.
        /// </summary>
        public bool IsNewGame()
        {
            return !m_loadedFromSave;
        }

        /// <summary>
        /// Saved run state. Team, event and sponsor descs are NonSerialized and are rebuilt from
        /// their string IDs in OnDeserialization, which calls EsportsStoryDLC.Instance, so the
        /// singleton's Teams, Events and Sponsors must already be initialised when a save is read.
        /// </summary>
        [Serializable]
        public class EsportsProgression : IDeserializationCallback
        {
            /// <summary>
            /// Set at the end of SetupNewDay. DoPostLoad checks it to choose between running the
            /// full day set-up and only setting up the scene visuals.
            /// </summary>
            [SerializeField] bool m_hasNewDayBeenSetUp;

            [NonSerialized] EsportsTeamDesc m_currentTeam;

            /// <summary>
            /// Kept alongside m_currentTeam so the desc can be looked up again after loading.
            /// </summary>
            string m_currentTeamID;

            [NonSerialized] EsportsTeamDesc m_nextTeamSelection;

            /// <summary>
            /// Kept so NextTeamSelection can resolve the desc lazily after loading.
            /// </summary>
            string m_nextTeamID;

            [NonSerialized] EsportsEventDesc m_currentEvent;

            string m_currentEventID;

            [NonSerialized] EsportsSponsorDesc m_currentSponsor;

            string m_currentSponsorID;

            /// <summary>
            /// Results of finished events in order. OnFinalMondayAndWeWonTheLastLeague reads the
            /// last entry.
            /// </summary>
            List<EsportsEventResults> m_eventResults = new List<EsportsEventResults>();

            /// <summary>
            /// IsInterval treats any value above zero as the interval, so 0 and negative values
            /// count as before the interval.
            /// </summary>
            [SerializeField] int m_currentPhase;

            /// <summary>
            /// NOT_SET until the arena sets a mode. DoPostLoad treats NOT_SET and ARENA_COMPLETE
            /// alike and starts a fresh arena in PRE_MATCH_LOCKED.
            /// </summary>
            [SerializeField] ArenaMode m_arenaMode = ArenaMode.NOT_SET;

            /// <summary>
            /// A value of -1 means the timer is not running. TickPhaseTimer counts it down and puts
            /// it back to -1 once it drops below zero.
            /// </summary>
            [SerializeField] float m_currentPhaseTimer = -1f;
            /// <summary>
            /// A value of -1 means no gameplay time has been requested. SetGameplayTimer and
            /// ResetMatchTimers write it.
            /// </summary>
            [SerializeField] float m_requestedGameplayTimer = -1f;
            [SerializeField] float m_requestedPreMatchDoorLockedTimer = -1f;


            [SerializeField] float m_arenaTimeSpentPreMatch;
            [SerializeField] float m_arenaTimeSpentInterval;

            [SerializeField] bool m_arenaLikesAlreadyAwarded;

            public const int c_maxStageWorkStations = 5;

            /// <summary>
            /// Likes for the current league only, cleared by ResetLeagueLikes when a league ends
            /// with a team choice. m_totalLikes keeps growing for the whole run.
            /// </summary>
            [SerializeField] int m_currentLikes;
            [SerializeField] int m_totalLikes;

            public const int c_maxPlayersPerTeam = 4;

            /// <summary>
            /// A new instance takes the current version. A loaded save keeps the version it was
            /// written with until UpdateVersionNumber is called.
            /// </summary>
            [SerializeField] int m_progressionVersionNumber = c_currProgressionVersion;
            [SerializeField] int m_ourArenaScore;
            [SerializeField] int m_rivalArenaScore;


            /// <summary>
            /// LinkedList&lt;T&gt; rebuilds its nodes only when its own OnDeserialization runs,
            /// which is why the progression's OnDeserialization forwards the call before it
            /// enumerates this list.
            /// </summary>
            LinkedList<MobilePhoneConversationManager.MessageList> m_activeMessageLists =
                new LinkedList<MobilePhoneConversationManager.MessageList>();

            /// <summary>
            /// One slot per stage workstation, created on first use by GetExtendedWorkStationData.
            /// Both reset methods skip slots that are still null.
            /// </summary>
            [SerializeField] ExtendedWorkStationData[] m_extendedWorkStationData =
                new ExtendedWorkStationData[c_maxStageWorkStations];


            /// <summary>
            /// IDs of every team joined in this run. JoinTeam adds each ID at most once.
            /// </summary>
            [SerializeField] List<string> m_teamsJoined = new List<string>();

            /// <summary>
            /// Indexed by competitor position 0 to 3 on the current team. Week counters are cleared
            /// on each Monday, and whole-time counters are cleared on a team change.
            /// </summary>
            [SerializeField] ObjectiveScoreInfo[] m_competitorObjectiveScoresForWeek =
                new ObjectiveScoreInfo[c_maxPlayersPerTeam];

            [SerializeField] ObjectiveScoreInfo m_managerObjectiveScoresForWeek = new ObjectiveScoreInfo();
            /// <summary>
            /// The sponsor has only a weekly counter. For this reason
            /// GetTeamObjectiveScoreForEntireTime leaves the sponsor out.
            /// </summary>
            [SerializeField] ObjectiveScoreInfo m_sponsorObjectiveScoresForWeek = new ObjectiveScoreInfo();

            [SerializeField] ObjectiveScoreInfo[] m_competitorObjectiveScoresForEntireTime =
                new ObjectiveScoreInfo[c_maxPlayersPerTeam];

            [SerializeField] ObjectiveScoreInfo m_managerObjectiveScoresForEntireTime = new ObjectiveScoreInfo();

            /// <summary>
            /// IDs are stored in upper case, and IsFailedJob upper-cases its argument, so matching
            /// ignores case.
            /// </summary>
            [SerializeField] List<string> m_failedCriticalJobs = new List<string>();

            /// <summary>
            /// Maps a competitor or manager ID to the highest gift level given to them.
            /// CreateNewProgressionForRestart passes this same object to the new run.
            /// </summary>
            [SerializeField] GiftDictionary m_giftLookUpDictionary = new GiftDictionary();

            [SerializeField] int m_numEmojisSent = 0;

            /// <summary>
            /// Each entry is an onboarding message that has already been seen. SetOnboardingMessage
            /// keeps the list free of duplicates, and a restart copies it.
            /// </summary>
            [SerializeField] List<OnboardingManager.OnboardingMessages> m_onboardingSeenMessages =
                new List<OnboardingManager.OnboardingMessages>(32);

            public const int m_numEsportsTunes = 3;
            /// <summary>
            /// Indexed 0 to m_numEsportsTunes - 1. The accessors do no range check, so a larger
            /// index throws.
            /// </summary>
            [SerializeField] bool[] m_esportsTracksPlayed = new bool[m_numEsportsTunes];
            [SerializeField] bool[] m_esportsTracksInjected = new bool[m_numEsportsTunes];

            [SerializeField] bool m_hasInjectedEsportsTunes = false;

            Email m_managerHappinessEmail;
            Email m_sponsorHappinessEmail;
            Email m_managerGiftEmail;


            [SerializeField] bool m_hasShownFirstPhoneConversation;

            /// <summary>
            /// Not part of the saved fields. The next SetupNewDay sends the queued emails and then
            /// clears the list.
            /// </summary>
            List<Email> m_emailsForTomorrowMorning = new List<Email>();

            /// <summary>
            /// FixUpEasyModeData creates this only when it is null, for saves older than the
            /// current version.
            /// </summary>
            [SerializeField] EasyModeSettings m_easyModeSettings = new EasyModeSettings();

            /// <summary>
            /// Fills every competitor slot so that the update, reset and scoring methods can use
            /// the slots without null checks.
            /// </summary>
            public EsportsProgression()
            {
                for (int i = 0; i < m_competitorObjectiveScoresForWeek.Length; i++)
                {
                    m_competitorObjectiveScoresForWeek[i] = new ObjectiveScoreInfo();
                }

                for (int i = 0; i < m_competitorObjectiveScoresForEntireTime.Length; i++)
                {
                    m_competitorObjectiveScoresForEntireTime[i] = new ObjectiveScoreInfo();
                }
            }

            public int VersionNumber
            {
                get => m_progressionVersionNumber;
            }

            /// <summary>
            /// Stamps the current version, for example after FixUpEasyModeData has brought an older
            /// save up to date.
            /// </summary>
            public void UpdateVersionNumber()
            {
                m_progressionVersionNumber = c_currProgressionVersion;
            }


            public bool HasNewDayBeenSetUp
            {
                get => m_hasNewDayBeenSetUp;
                set => m_hasNewDayBeenSetUp = value;
            }


            public EsportsTeamDesc CurrentTeam
            {
                get => m_currentTeam;
            }

            /// <summary>
            /// After loading, only m_nextTeamID survives, so the getter resolves the desc from the
            /// ID on first read. Later reads return the cached desc.
            /// </summary>
            public EsportsTeamDesc NextTeamSelection
            {
                get
                {
                    if ((m_nextTeamSelection == null) && (m_nextTeamID != null))
                    {
                        m_nextTeamSelection = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_nextTeamID);
                    }

                    return m_nextTeamSelection;
                }
                // Keeps desc and ID in step. Null clears both, which JoinTeam relies on after a
                // team change.
                set
                {
                    if (value == null)
                    {
                        m_nextTeamSelection = null;
                        m_nextTeamID = null;
                    }
                    else
                    {
                        m_nextTeamSelection = value;
                        m_nextTeamID = m_nextTeamSelection.ID;
                    }
                }
            }

            public ReadOnlyCollection<string> PrevTeamsJoined
            {
                get => m_teamsJoined.AsReadOnly();
            }


            /// <summary>
            /// Assigning the same reference does nothing, so Events.SetUpNewEvent runs only on a
            /// real change. Null clears the ID without calling SetUpNewEvent. OnDeserialization
            /// writes the field directly and so never calls SetUpNewEvent.
            /// </summary>
            public EsportsEventDesc CurrentEvent
            {
                get => m_currentEvent;
                set
                {
                    if (m_currentEvent == value)
                    {
                        return;
                    }

                    m_currentEvent = value;

                    if (m_currentEvent != null)
                    {
                        m_currentEventID = m_currentEvent.ID;

                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.SetUpNewEvent(m_currentEvent);
                    }
                    else
                    {
                        m_currentEventID = null;
                    }
                }
            }

            /// <summary>
            /// A change stores the new ID and raises SponsorChangedEvent through
            /// HandleSponsorChange. Assigning the current sponsor again raises nothing.
            /// </summary>
            public EsportsSponsorDesc CurrentSponsor
            {
                get => m_currentSponsor;
                set
                {
                    if (m_currentSponsor != value)
                    {
                        m_currentSponsor = value;
                        m_currentSponsorID = m_currentSponsor.ID;

                        SceneOnlySingleton<EsportsStoryDLC>.Instance.HandleSponsorChange();
                    }
                }
            }

            public List<EsportsEventResults> EventResults
            {
                get => m_eventResults;
            }


            public ArenaMode CurrArenaMode
            {
                get => m_arenaMode;
                set => m_arenaMode = value;
            }

            public int Phase
            {
                get => m_currentPhase;
                set => m_currentPhase = value;
            }

            public float PhaseTimer
            {
                get => m_currentPhaseTimer;
                set => m_currentPhaseTimer = value;
            }


            public float GameplayTimer
            {
                get => m_requestedGameplayTimer;
                set => m_requestedGameplayTimer = value;
            }

            public float PreMatchLockedTimer
            {
                get => m_requestedPreMatchDoorLockedTimer;
                set => m_requestedPreMatchDoorLockedTimer = value;
            }

            public float ArenaTimeSpentPreMatch
            {
                get => m_arenaTimeSpentPreMatch;
                set => m_arenaTimeSpentPreMatch = value;
            }

            public float ArenaTimeSpentInterval
            {
                get => m_arenaTimeSpentInterval;
                set => m_arenaTimeSpentInterval = value;
            }

            public bool ArenaLikesAlreadyAwarded
            {
                get => m_arenaLikesAlreadyAwarded;
                set => m_arenaLikesAlreadyAwarded = value;
            }


            /// <summary>
            /// Puts both requested timers back to -1 (not running) and zeroes the time-spent
            /// totals. PhaseTimer is left alone.
            /// </summary>
            public void ResetMatchTimers()
            {
                GameplayTimer = -1f;
                PreMatchLockedTimer = -1f;

                ArenaTimeSpentPreMatch = 0f;
                ArenaTimeSpentInterval = 0f;
            }

            /// <summary>
            /// Returns the live list. Callers add and remove message lists on it directly.
            /// </summary>
            public LinkedList<MobilePhoneConversationManager.MessageList> ActiveMessageLists
            {
                get => m_activeMessageLists;
            }


            public int LeagueLikes
            {
                get => m_currentLikes;
            }

            public int TotalLikes
            {
                get => m_totalLikes;
            }

            public int OurArenaScore
            {
                get => m_ourArenaScore;
                set => m_ourArenaScore = value;
            }

            public int RivalArenaScore
            {
                get => m_rivalArenaScore;
                set => m_rivalArenaScore = value;
            }


            /// <summary>
            /// Stored peripheral IDs and clean fraction for one stage workstation. A clean fraction
            /// of -1 means no fraction is stored.
            /// </summary>
            [Serializable]
            public class ExtendedWorkStationData
            {
                [SerializeField] public string m_keyboardPeripheralID;
                [SerializeField] public string m_mousePeripheralID;
                [SerializeField] public string m_mousePadPerhiperalID;
                [SerializeField] public string m_monitorPeripheralID;

                [SerializeField] public float m_cleanableObjectFraction = -1f;

                public ExtendedWorkStationData()
                {
                }

                /// <summary>
                /// Full clear, used on Mondays and on team changes through
                /// ResetExtendedWorkshopData.
                /// </summary>
                public void ResetStoredPeripherals()
                {
                    m_cleanableObjectFraction = -1f;
                    m_keyboardPeripheralID = null;
                    m_mousePeripheralID = null;
                    m_mousePadPerhiperalID = null;
                    m_monitorPeripheralID = null;
                }

                /// <summary>
                /// Partial clear that keeps the peripheral IDs, used on days other than Monday.
                /// </summary>
                public void ResetCleanFraction()
                {
                    m_cleanableObjectFraction = -1f;
                }
            }

            public GiftDictionary GetGiftData()
            {
                return m_giftLookUpDictionary;
            }

            /// <summary>
            /// Stores the reference as given. After a restart the old and new progressions
            /// therefore share one dictionary.
            /// </summary>
            public void SetGiftData(GiftDictionary _gifts)
            {
                m_giftLookUpDictionary = _gifts;
            }

            /// <summary>
            /// Every assignment re-checks the emoji achievements, including the copy made by
            /// CreateNewProgressionForRestart.
            /// </summary>
            public int NumEmojisSent
            {
                get => m_numEmojisSent;
                set
                {
                    m_numEmojisSent = value;
                    ESportsAchievements.CheckEmojisAchievements();
                }
            }


            public bool HasInjectedEsportsTunes
            {
                get => m_hasInjectedEsportsTunes;
                set => m_hasInjectedEsportsTunes = value;
            }

            public bool[] EsportsTracksPlayed
            {
                get => m_esportsTracksPlayed;
            }

            public Email ManagerHappinessEmail
            {
                get => m_managerHappinessEmail;
                set => m_managerHappinessEmail = value;
            }

            public Email SponsorHappinessEmail
            {
                get => m_sponsorHappinessEmail;
                set => m_sponsorHappinessEmail = value;
            }

            public Email ManagerGiftEmail
            {
                get => m_managerGiftEmail;
                set => m_managerGiftEmail = value;
            }

            public bool HasShownFirstPhoneConversation
            {
                get => m_hasShownFirstPhoneConversation;
                set => m_hasShownFirstPhoneConversation = value;
            }

            public EasyModeSettings EasyModeData
            {
                get => m_easyModeSettings;
            }

            /// <summary>
            /// Logs an error if the save already has the current version or already has easy-mode
            /// settings, but carries on either way. It creates settings only when they are null. If
            /// any WATCH_BRONZE, WATCH_SILVER or WATCH_GOLD achievement is completed, it triggers
            /// the no-cheat achievement.
            /// </summary>
            public void FixUpEasyModeData()
            {
                if (VersionNumber >= c_currProgressionVersion)
                {
                    Debug.LogError(
                        $"EsportsStoryDLC.Progression:FixUpEasyModeData:This SaveGame should already have easy mode data");
                }

                if (m_easyModeSettings != null)
                {
                    Debug.LogError(
                        $"EsportsStoryDLC.Progression:FixUpEasyModeData:This save already contains EasyModeSettings, why are you trying to fix it up?");
                }
                else
                {
                    m_easyModeSettings = new EasyModeSettings();
                }

                if (Achievements.IsCompleted("WATCH_BRONZE") || Achievements.IsCompleted("WATCH_SILVER") ||
                    Achievements.IsCompleted("WATCH_GOLD"))
                {
                    ESportsAchievements.TriggerNoCheatAchievement();
                }
            }

            /// <summary>
            /// Adds to the league and run totals alike, with no clamp. For example, league 10 and
            /// total 30 plus 5 gives 15 and 35, and a negative amount lowers both.
            /// </summary>
            public void IncrementLikes(int _amount)
            {
                m_currentLikes += _amount;
                m_totalLikes += _amount;
            }

            public void ResetLeagueLikes()
            {
                m_currentLikes = 0;
            }


            /// <summary>
            /// Returns null when there is no current event. Otherwise it maps today's day to a
            /// round of the event and asks the event for that round's rival.
            /// </summary>
            public EsportsTeamDesc GetCurrentRival()
            {
                if (CurrentEvent == null)
                {
                    return null;
                }

                int round = CurrentEvent.GetRoundForToday(CareerStatus.Get().GetToday());

                EsportsTeamDesc rival = CurrentEvent.GetRivalForRound(round);

                return rival;
            }


            /// <summary>
            /// Runs after the formatter has rebuilt the object graph. It writes the desc fields
            /// directly, so no event set-up or sponsor-change handlers fire on load.
            /// NextTeamSelection is resolved later by its getter.
            /// </summary>
            public void OnDeserialization(object sender)
            {
                if (m_currentTeamID != null)
                {
                    m_currentTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam(m_currentTeamID);
                }

                if (m_currentEventID != null)
                {
                    m_currentEvent = SceneOnlySingleton<EsportsStoryDLC>.Instance.Events.GetEvent(m_currentEventID);
                }

                if (m_currentSponsorID != null)
                {
                    m_currentSponsor = SceneOnlySingleton<EsportsStoryDLC>.Instance.Sponsors.GetSponsor(m_currentSponsorID);
                }

                // Brings the gift dictionary's lookup back in line with its serialized data before
                // anything reads gifts.
                m_giftLookUpDictionary.UpdateAfterDeserialization();

                // The list must finish its own deserialization before it can be enumerated below.
                m_activeMessageLists.OnDeserialization(sender);
                foreach (var messageList in m_activeMessageLists)
                {
                    messageList.FixUpPostDeserialization();
                }
            }

            /// <summary>
            /// The index must be 0 to 3. Both the week and whole-time counters change by the same
            /// amounts. For example, week 2/3 and whole-time 7/10 plus (1, 1) become 3/4 and 8/11,
            /// and 8 is then passed to the likes achievement check.
            /// </summary>
            public void UpdateCompetitorObjectiveInfo(int _competitorIndex, int _incrementNumCompleted,
                int _incrementNumAvailable)
            {
                m_competitorObjectiveScoresForWeek[_competitorIndex].m_numObjectivesCompleted += _incrementNumCompleted;
                m_competitorObjectiveScoresForWeek[_competitorIndex].m_numObjectivesAvailable += _incrementNumAvailable;

                m_competitorObjectiveScoresForEntireTime[_competitorIndex].m_numObjectivesCompleted +=
                    _incrementNumCompleted;
                m_competitorObjectiveScoresForEntireTime[_competitorIndex].m_numObjectivesAvailable +=
                    _incrementNumAvailable;

                ESportsAchievements.CheckCompetitorLikes(m_competitorObjectiveScoresForEntireTime[_competitorIndex]
                    .m_numObjectivesCompleted);
            }

            /// <summary>
            /// Same as the competitor update, for the single manager counter pair, with no
            /// achievement check.
            /// </summary>
            public void UpdateManagerObjectiveInfo(int _incrementNumCompleted, int _incrementNumAvailable)
            {
                m_managerObjectiveScoresForWeek.m_numObjectivesCompleted += _incrementNumCompleted;
                m_managerObjectiveScoresForWeek.m_numObjectivesAvailable += _incrementNumAvailable;

                m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted += _incrementNumCompleted;
                m_managerObjectiveScoresForEntireTime.m_numObjectivesAvailable += _incrementNumAvailable;
            }

            /// <summary>
            /// Only the weekly sponsor counter exists, so there is no whole-time update.
            /// </summary>
            public void UpdateSponsorObjectiveInfo(int _incrementNumCompleted, int _incrementNumAvailable)
            {
                m_sponsorObjectiveScoresForWeek.m_numObjectivesCompleted += _incrementNumCompleted;
                m_sponsorObjectiveScoresForWeek.m_numObjectivesAvailable += _incrementNumAvailable;
            }

            public void ResetObjectiveCountersForEndOfWeek()
            {
                for (int iComp = 0; iComp < m_competitorObjectiveScoresForWeek.Length; iComp++)
                {
                    m_competitorObjectiveScoresForWeek[iComp].Reset();
                }

                m_managerObjectiveScoresForWeek.Reset();
                m_sponsorObjectiveScoresForWeek.Reset();
            }

            /// <summary>
            /// Clears the weekly counters as well as the whole-time ones, so whole-time totals
            /// count only time spent with the current team.
            /// </summary>
            public void ResetObjectiveCountersForTeamChange()
            {
                ResetObjectiveCountersForEndOfWeek();

                for (int iComp = 0; iComp < m_competitorObjectiveScoresForEntireTime.Length; iComp++)
                {
                    m_competitorObjectiveScoresForEntireTime[iComp].Reset();
                }

                m_managerObjectiveScoresForEntireTime.Reset();
            }

            public ObjectiveScoreInfo GetSponsorObjectiveScoresForWeek()
            {
                return m_sponsorObjectiveScoresForWeek;
            }


            /// <summary>
            /// Returns the stored object itself, so changes made by the caller alter the saved
            /// counts.
            /// </summary>
            public ObjectiveScoreInfo GetCompetitorObjectiveScoresForWeek(int _competitorIndex)
            {
                if (m_competitorObjectiveScoresForWeek[_competitorIndex] == null)
                {
                    return null;
                }

                return m_competitorObjectiveScoresForWeek[_competitorIndex];
            }

            public ObjectiveScoreInfo GetCompetitorObjectiveScoresForEntireTime(int _competitorIndex)
            {
                if (m_competitorObjectiveScoresForEntireTime[_competitorIndex] == null)
                {
                    return null;
                }

                return m_competitorObjectiveScoresForEntireTime[_competitorIndex];
            }

            public ObjectiveScoreInfo GetManagerObjectiveScoresForWeek()
            {
                return m_managerObjectiveScoresForWeek;
            }

            public ObjectiveScoreInfo GetManagerObjectiveScoresForEntireTime()
            {
                return m_managerObjectiveScoresForEntireTime;
            }


            /// <summary>
            /// Counts of completed and available objectives, either for one week or for all time
            /// with the current team.
            /// </summary>
            [Serializable]
            public class ObjectiveScoreInfo
            {
                public int m_numObjectivesCompleted;
                public int m_numObjectivesAvailable;

                public ObjectiveScoreInfo()
                {
                    m_numObjectivesCompleted = 0;
                    m_numObjectivesAvailable = 0;
                }

                /// <summary>
                /// Copies both counts, giving a snapshot that later updates to the original do not
                /// change.
                /// </summary>
                public ObjectiveScoreInfo(ObjectiveScoreInfo _original)
                {
                    m_numObjectivesCompleted = _original.m_numObjectivesCompleted;
                    m_numObjectivesAvailable = _original.m_numObjectivesAvailable;
                }

                public void Reset()
                {
                    m_numObjectivesCompleted = 0;
                    m_numObjectivesAvailable = 0;
                }

                /// <summary>
                /// Returns -1 when nothing is available, so callers can tell "no objectives" from
                /// zero progress. For example, 3 completed of 4 gives 0.75.
                /// </summary>
                public float GetScoreFraction()
                {
                    if (m_numObjectivesAvailable == 0)
                    {
                        return -1f;
                    }

                    float fraction = ((float)m_numObjectivesCompleted) / m_numObjectivesAvailable;

                    return fraction;
                }

                /// <summary>
                /// A negative completed count is shown alone. Otherwise both counts are shown, for
                /// example "3/4".
                /// </summary>
                public string GetTextDisplay()
                {
                    if (m_numObjectivesCompleted < 0)
                    {
                        return m_numObjectivesCompleted.ToString();
                    }

                    return $"{m_numObjectivesCompleted}/{m_numObjectivesAvailable}";
                }
            }


            /// <summary>
            /// Lowers only the completed counts, never below zero. For example, 2 completed minus 5
            /// gives 0. Available counts are not changed.
            /// </summary>
            public void RemoveManagerLikes(int _amount)
            {
                m_managerObjectiveScoresForWeek.m_numObjectivesCompleted -= _amount;
                m_managerObjectiveScoresForWeek.m_numObjectivesCompleted = Mathf.Max(0, m_managerObjectiveScoresForWeek.m_numObjectivesCompleted);

                m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted -= _amount;
                m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted = Mathf.Max(0, m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted);
            }


            /// <summary>
            /// Weights each group's counts by its multiplier from Scoring before dividing. For
            /// example, with multipliers 1, 2 and 3, competitor totals of 6/8, manager 1/2 and
            /// sponsor 0/1 give (6+2+0)/(8+4+3) = 8/15 ≈ 0.53. It returns -1 when the weighted
            /// available total is zero.
            /// </summary>
            public float GetTeamObjectiveScoreForWeek()
            {
                EsportsPlayerScoring scoringSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring;

                float numObjCompleted = 0f;
                float numObjAvailable = 0f;

                int iComp;
                for (iComp = 0; iComp < m_competitorObjectiveScoresForWeek.Length; iComp++)
                {
                    numObjCompleted +=
                        m_competitorObjectiveScoresForWeek[iComp].m_numObjectivesCompleted *
                        scoringSettings.CompetitorMultiplier;
                    numObjAvailable +=
                        m_competitorObjectiveScoresForWeek[iComp].m_numObjectivesAvailable *
                        scoringSettings.CompetitorMultiplier;
                }

                numObjCompleted += m_managerObjectiveScoresForWeek.m_numObjectivesCompleted *
                                   scoringSettings.ManagerMultiplier;
                numObjAvailable += m_managerObjectiveScoresForWeek.m_numObjectivesAvailable *
                                   scoringSettings.ManagerMultiplier;

                numObjCompleted += m_sponsorObjectiveScoresForWeek.m_numObjectivesCompleted *
                                   scoringSettings.SponsorMultiplier;
                numObjAvailable += m_sponsorObjectiveScoresForWeek.m_numObjectivesAvailable *
                                   scoringSettings.SponsorMultiplier;


                if (numObjAvailable == 0f)
                {
                    return -1f;
                }

                float fraction = numObjCompleted / numObjAvailable;

                return fraction;
            }

            /// <summary>
            /// Same weighting as the weekly score, but without the sponsor, because the sponsor has
            /// no whole-time counter.
            /// </summary>
            public float GetTeamObjectiveScoreForEntireTime()
            {
                EsportsPlayerScoring scoringSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring;

                float numObjCompleted = 0f;
                float numObjAvailable = 0f;

                int iComp;

                for (iComp = 0; iComp < m_competitorObjectiveScoresForEntireTime.Length; iComp++)
                {
                    numObjCompleted +=
                        m_competitorObjectiveScoresForEntireTime[iComp].m_numObjectivesCompleted *
                        scoringSettings.CompetitorMultiplier;
                    numObjAvailable +=
                        m_competitorObjectiveScoresForEntireTime[iComp].m_numObjectivesAvailable *
                        scoringSettings.CompetitorMultiplier;
                }

                numObjCompleted += m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted *
                                   scoringSettings.ManagerMultiplier;
                numObjAvailable += m_managerObjectiveScoresForEntireTime.m_numObjectivesAvailable *
                                   scoringSettings.ManagerMultiplier;

                if (numObjAvailable == 0f)
                {
                    return -1f;
                }

                float fraction = numObjCompleted / numObjAvailable;

                return fraction;
            }


            /// <summary>
            /// Sums only the weighted completed counts. The int cast drops the fraction, so 7.8
            /// becomes 7.
            /// </summary>
            public int GetUpcomingLikes()
            {
                EsportsPlayerScoring scoringSettings = SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring;

                float numObjCompleted = 0f;

                for (int iComp = 0; iComp < m_competitorObjectiveScoresForWeek.Length; iComp++)
                {
                    numObjCompleted +=
                        m_competitorObjectiveScoresForWeek[iComp].m_numObjectivesCompleted *
                        scoringSettings.CompetitorMultiplier;
                }

                numObjCompleted += m_managerObjectiveScoresForWeek.m_numObjectivesCompleted *
                                   scoringSettings.ManagerMultiplier;
                numObjCompleted += m_sponsorObjectiveScoresForWeek.m_numObjectivesCompleted *
                                   scoringSettings.SponsorMultiplier;

                return (int)numObjCompleted;
            }


            /// <summary>
            /// Upper-cases the query to match the stored IDs and searches the list in order.
            /// </summary>
            public bool IsFailedJob(string _id)
            {
                _id = _id.ToUpper();

                for (int index = 0; index < m_failedCriticalJobs.Count; index++)
                {
                    if (m_failedCriticalJobs[index] == _id)
                    {
                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Adds the job's ID in upper case without checking for duplicates. Duplicates do not
            /// change the result of IsFailedJob.
            /// </summary>
            public void AddFailedJob(EsportsJob _job)
            {
                string id = _job.GetDesc().m_id.ToUpper();
                m_failedCriticalJobs.Add(id);
            }

            public void ClearFailedJobInfo()
            {
                m_failedCriticalJobs.Clear();
            }


            /// <summary>
            /// Needs CurrentTeam to be set. Competitor indices with no competitor on the team are
            /// skipped.
            /// </summary>
            public void DebugLogXP()
            {
                Debug.Log("========== Curr XP: ");

                EsportsTeamDesc teamDesc = CurrentTeam;

                for (int iComp = 0; iComp < m_competitorObjectiveScoresForWeek.Length; iComp++)
                {
                    EsportsCompetitorDesc compDesc = teamDesc.GetCompetitorByIndex(iComp);

                    if (compDesc == null)
                    {
                        continue;
                    }

                    var thisWeekData = m_competitorObjectiveScoresForWeek[iComp];
                    var wholeTimeData = m_competitorObjectiveScoresForEntireTime[iComp];
                    Debug.LogFormat("- Competitor {0} {1} {2}/{3} totalForTimeWithTeam={4}/{5}", iComp, compDesc.ID,
                        thisWeekData.m_numObjectivesCompleted, thisWeekData.m_numObjectivesAvailable,
                        wholeTimeData.m_numObjectivesCompleted, wholeTimeData.m_numObjectivesAvailable);
                }

                Debug.LogFormat("- Manager {0}/{1} totalForTimeForTeam={2}/{3}",
                    m_managerObjectiveScoresForWeek.m_numObjectivesCompleted,
                    m_managerObjectiveScoresForWeek.m_numObjectivesAvailable,
                    m_managerObjectiveScoresForEntireTime.m_numObjectivesCompleted,
                    m_managerObjectiveScoresForEntireTime.m_numObjectivesAvailable
                );
                Debug.LogFormat("- Sponsor {0}/{1}", m_sponsorObjectiveScoresForWeek.m_numObjectivesCompleted,
                    m_sponsorObjectiveScoresForWeek.m_numObjectivesAvailable
                );
            }

            /// <summary>
            /// Creates the slot on first access. The index must be 0 to c_maxStageWorkStations - 1.
            /// </summary>
            public ExtendedWorkStationData GetExtendedWorkStationData(int _index)
            {
                if (m_extendedWorkStationData[_index] == null)
                {
                    m_extendedWorkStationData[_index] = new ExtendedWorkStationData();
                }

                return m_extendedWorkStationData[_index];
            }

            public void ResetExtendedWorkshopDataForNewPhase()
            {
                for (int iWorkstation = 0;
                     iWorkstation < m_extendedWorkStationData.Length;
                     iWorkstation++)
                {
                    if (m_extendedWorkStationData[iWorkstation] != null)
                    {
                        m_extendedWorkStationData[iWorkstation].ResetCleanFraction();
                    }
                }
            }


            public void ResetExtendedWorkshopData()
            {
                for (int iWorkstation = 0;
                     iWorkstation < m_extendedWorkStationData.Length;
                     iWorkstation++)
                {
                    if (m_extendedWorkStationData[iWorkstation] != null)
                    {
                        m_extendedWorkStationData[iWorkstation].ResetStoredPeripherals();
                    }
                }
            }


            /// <summary>
            /// Keeps the highest level per ID by comparing the enum values, so an existing higher
            /// level is never lowered. The serialized copy is refreshed after every call, so a save
            /// holds the latest state.
            /// </summary>
            void AddCompetitorOrManagerGift(string _id, EsportsGift.GiftLevel _gift)
            {
                if (m_giftLookUpDictionary.Dictionary.ContainsKey(_id))
                {
                    if (_gift > m_giftLookUpDictionary.Dictionary[_id])
                    {
                        m_giftLookUpDictionary.Dictionary[_id] = _gift;
                    }
                }
                else
                {
                    m_giftLookUpDictionary.Dictionary.Add(_id, _gift);
                }

                m_giftLookUpDictionary.UpdateSerializationData();
            }

            public void AddCompetitorGift(string _id, EsportsGift.GiftLevel _gift)
            {
                AddCompetitorOrManagerGift(_id, _gift);
                ESportsAchievements.CheckGiftAchievements();
            }

            public void AddManagerGift(string _id, EsportsGift.GiftLevel _gift)
            {
                AddCompetitorOrManagerGift(_id, _gift);
                ESportsAchievements.CheckGiftAchievements();
            }

            public EsportsGift.GiftLevel GetGiftForCompetitorOrManager(string _id)
            {
                if (m_giftLookUpDictionary.Dictionary.ContainsKey(_id))
                {
                    return m_giftLookUpDictionary.Dictionary[_id];
                }

                return EsportsGift.GiftLevel.NONE;
            }

            /// <summary>
            /// Fixes the generic dictionary to string keys and gift levels under its own
            /// [Serializable] type.
            /// </summary>
            [Serializable]
            public class GiftDictionary : ElraTorSerializableDictionary<string, EsportsGift.GiftLevel>
            {
            }

            /// <summary>
            /// A second call for the same message is logged and ignored, so each message appears in
            /// the list at most once.
            /// </summary>
            public void SetOnboardingMessage(OnboardingManager.OnboardingMessages _message)
            {
                if (HasOnboardingMessageBeenSeen(_message))
                {
                    Debug.LogWarning(
                        $"SetOnboardingSeen:This message has been seen twice. Should never happen: {_message}");
                    return;
                }

                m_onboardingSeenMessages.Add(_message);
            }

            public bool HasOnboardingMessageBeenSeen(OnboardingManager.OnboardingMessages _message)
            {
                if (m_onboardingSeenMessages.Contains(_message))
                {
                    return true;
                }

                return false;
            }


            /// <summary>
            /// Order matters here. The team and ID are set first, then the pending selection is
            /// cleared, then the team's initial sponsor is assigned (raising the sponsor event if
            /// it differs), then stored peripherals are cleared and cash is reset. After that the
            /// team is recorded once and failed jobs are cleared. On the first call from
            /// SetUpNewGame the current team is null, so the same-team check passes.
            /// </summary>
            public void JoinTeam(EsportsTeamDesc _newTeam)
            {
                if (_newTeam == m_currentTeam)
                {
                    Debug.LogWarning(
                        "JoinTeam:Attempting to join a team we're already a member of, this should be impossible: " +
                        m_currentTeam.ID);
                    return;
                }

                m_currentTeam = _newTeam;
                m_currentTeamID = m_currentTeam.ID;
                NextTeamSelection = null;

                CurrentSponsor = m_currentTeam.InitialSponsor;

                SceneOnlySingleton<EsportsStoryDLC>.Instance.HandleTeamChange();

                CareerStatus.Get().ResetCash();

                if (m_teamsJoined.Contains(m_currentTeam.ID))
                {
                    Debug.LogWarning(
                        "JoinTeam:We have already joined this team previously, this should be impossible: " +
                        m_currentTeam.ID);
                }
                else
                {
                    m_teamsJoined.Add(_newTeam.ID);
                }

                ESportsAchievements.CheckTeamJoinAchievements();

                ClearFailedJobInfo();
            }

            /// <summary>
            /// Carries over only the gift dictionary (shared, not copied), the emoji count, a copy
            /// of the seen onboarding messages, and a flag that the intro pop-up was shown. Every
            /// other field starts at its default.
            /// </summary>
            public static EsportsProgression CreateNewProgressionForRestart(EsportsProgression _previousProgression)
            {
                EsportsProgression newProgression = new EsportsProgression();

                GiftDictionary previousGifts = _previousProgression.GetGiftData();
                int previousEmojis = _previousProgression.NumEmojisSent;

                newProgression.SetGiftData(previousGifts);
                newProgression.NumEmojisSent = previousEmojis;

                newProgression.m_onboardingSeenMessages =
                    new List<OnboardingManager.OnboardingMessages>(_previousProgression.m_onboardingSeenMessages);

                newProgression.EasyModeData.HasShownIntroPopUp = true;

                return newProgression;
            }


            /// <summary>
            /// The index must be 0 to m_numEsportsTunes - 1.
            /// </summary>
            public void SetEsportsTrackPlayedFirstTime(int trackIndex)
            {
                m_esportsTracksPlayed[trackIndex] = true;
            }

            public bool HasEsportsTrackPlayedFirstTime(int trackIndex)
            {
                return m_esportsTracksPlayed[trackIndex];
            }

            public void SetEsportsTrackInjected(int trackIndex)
            {
                m_esportsTracksInjected[trackIndex] = true;
            }

            public bool HasEsportsTrackInjected(int trackIndex)
            {
                return m_esportsTracksInjected[trackIndex];
            }

            public void SetEsportsTracksInjected(bool isInjected)
            {
                HasInjectedEsportsTunes = isInjected;
            }

            public bool isEsportsTracksInjected()
            {
                return HasInjectedEsportsTunes;
            }

            public void AddEmailForTomorrowMorning(Email _email)
            {
                m_emailsForTomorrowMorning.Add(_email);
            }

            /// <summary>
            /// Sends the queued emails in the order they were added, then empties the queue so none
            /// is sent twice.
            /// </summary>
            public void SendEmailsForTomorrowMorning()
            {
                for (int i = 0; i < m_emailsForTomorrowMorning.Count; i++)
                {
                    CareerStatus.Get().AddEmailMessage(m_emailsForTomorrowMorning[i]);
                }

                m_emailsForTomorrowMorning.Clear();
            }

            /// <summary>
            /// Player-chosen assists, saved with the progression. Several of them permanently
            /// disable the no-cheat achievement once CheckForNoCheatsUsed sees them.
            /// </summary>
            [Serializable]
            public class EasyModeSettings
            {
                [SerializeField] public bool m_phoneMuted;
                [SerializeField] public bool m_phoneVibrateDisabled;
                [SerializeField] bool m_freezeTimers;
                [SerializeField] bool m_freePostage;
                [SerializeField] bool m_extraBudget;
                [SerializeField] bool m_budgetLockedForThisWeek;

                /// <summary>
                /// TickDialogues shows the budget warning when the status is RequestToBeShown, then
                /// moves it to NeverShowAgain.
                /// </summary>
                public enum BudgetPopUpStatus
                {
                    NeverShown,
                    RequestToBeShown,
                    NeverShowAgain
                }

                [SerializeField] BudgetPopUpStatus m_budgetPopUpStatus;
                [SerializeField] bool m_showHiddenObjectives;
                [SerializeField] bool m_hasShownIntroPopUp;
                [SerializeField] bool m_everShownSettingsWarningPopUp;
                [SerializeField] bool m_everShownNewGameFinalPopUp;

                [SerializeField] bool m_noCheatAchievementDisabled;
                [SerializeField] bool m_anyCheatsEverEnabled;

                public EasyModeSettings()
                {
                }

                public bool FreezeTimers
                {
                    get => m_freezeTimers;
                    set => m_freezeTimers = value;
                }

                public bool FreePostage
                {
                    get => m_freePostage;
                    set => m_freePostage = value;
                }

                public bool ExtraBudget
                {
                    get => m_extraBudget;
                    set => m_extraBudget = value;
                }

                public bool BudgetLocked
                {
                    get => m_budgetLockedForThisWeek;

                    // Logs a warning only on the change from unlocked to locked. It then re-checks
                    // cheats, so locking while ExtraBudget is on disables the no-cheat achievement
                    // at once.
                    set
                    {
                        if (m_budgetLockedForThisWeek == false)
                        {
                            if (value)
                            {
                                Debug.LogWarning(
                                    $"EsportsStoryDLC.Progression:Locking the budget for the week.");
                            }
                        }

                        m_budgetLockedForThisWeek = value;
                        CheckForNoCheatsUsed();
                    }
                }

                public BudgetPopUpStatus BudgetPopUp
                {
                    get => m_budgetPopUpStatus;
                    set => m_budgetPopUpStatus = value;
                }

                public bool ShowHiddenObjectives
                {
                    get => m_showHiddenObjectives;
                    set => m_showHiddenObjectives = value;
                }

                public bool HasShownIntroPopUp
                {
                    get => m_hasShownIntroPopUp;
                    set => m_hasShownIntroPopUp = value;
                }

                public bool IsNoCheatsAchievementDisabled
                {
                    get => m_noCheatAchievementDisabled;
                    set => m_noCheatAchievementDisabled = value;
                }

                /// <summary>
                /// The only shown way to clear the disabled flag, because CheckForNoCheatsUsed can
                /// only set it.
                /// </summary>
                public void ResetNoCheatsUsed()
                {
                    IsNoCheatsAchievementDisabled = false;
                }

                public bool EverShownSettingsWarningPopUp
                {
                    get => m_everShownSettingsWarningPopUp;
                    set => m_everShownSettingsWarningPopUp = value;
                }

                public bool EverShownNewGameFinalPopUp
                {
                    get => m_everShownNewGameFinalPopUp;
                    set => m_everShownNewGameFinalPopUp = value;
                }


                /// <summary>
                /// Can only set the disabled flag, never clear it. ExtraBudget counts only while
                /// the budget is locked, and any one of the other three assists counts on its own.
                /// It runs from the BudgetLocked setter and from EndDay.
                /// </summary>
                public void CheckForNoCheatsUsed()
                {
                    if (ExtraBudget && BudgetLocked)
                    {
                        IsNoCheatsAchievementDisabled = true;
                    }

                    if (ShowHiddenObjectives)
                    {
                        IsNoCheatsAchievementDisabled = true;
                    }


                    if (FreePostage)
                    {
                        IsNoCheatsAchievementDisabled = true;
                    }

                    if (FreezeTimers)
                    {
                        IsNoCheatsAchievementDisabled = true;
                    }
                }
            }

            /// <summary>
            /// NOT_SET is -1 and INITIALISING is 0. The later members follow on from 1 in
            /// declaration order.
            /// </summary>
            public enum ArenaMode
            {
                NOT_SET = -1,
                INITIALISING = 0,
                PRE_MATCH_LOCKED,
                PRE_MATCH_LOCKED_FADE_OUT,
                PRE_MATCH_LOCKED_FADE_IN,
                PRE_MATCH,
                PRE_INTERVAL_NORMAL,
                PRE_INTERVAL_DISASTER,
                INTERVAL,
                FINISHED,
                ARENA_COMPLETE
            }
        }

        /// <summary>
        /// The data managers are initialised before SetUpNewGame, because that method looks up a
        /// team and adds events to the calendar. The music manager prefab is instantiated before
        /// ESportsMusicManager.Instance() is used. SetProgression can later replace the progression
        /// created here.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();

            ApplyUpdatedDesignConstants();

            // Gives each workstation its array position as its index, which the rest of the code
            // uses to match stored data.
            for (int i = 0; i < m_stageWorkstations.Length; i++)
            {
                m_stageWorkstations[i].SetIndex(i);
            }

            Instantiate(m_eSportsMusicManager);

            // From day 7 onward the esports tunes are handed to the base music manager. Earlier
            // days use the one-shot track in SetupNewDayDelayed and DoPostLoad.
            if (CareerStatus.Get().GetToday() >= 7)
            {
                ESportsMusicManager.Instance().AssignTunesToBaseMusicManager();
            }

            m_games.Initialise();
            m_competitors.Initialise();
            m_sponsors.Initialise();
            m_teams.Initialise();
            m_events.Initialise();

            if (!m_standAloneTestScene)
            {
                m_storyScheduler.Initialise();
            }

            m_conversations.Initialise();
            m_cheatBuy.Initialise();

            if (m_jobTimer != null)
            {
                m_jobTimer.Initialise(this);
            }

            SetUpNewGame();
        }


        /// <summary>
        /// Writes static career limits: the overdraft limits become int.MaxValue and the overdraft
        /// cost becomes 0. Because they are static, every later reader of CareerConstants sees
        /// these values.
        /// </summary>
        void ApplyUpdatedDesignConstants()
        {
            CareerConstants.s_freeOverdraft = Int32.MaxValue;
            CareerConstants.s_maxOverdraft = Int32.MaxValue;
            CareerConstants.s_hardLimit = Int32.MaxValue;
            CareerConstants.s_overdraftCost = 0;
        }

        /// <summary>
        /// Plays each track at most once per progression, because the flag is saved and checked
        /// first.
        /// </summary>
        public void PlayTrackOneShot(int trackNum)
        {
            if (Progression.HasEsportsTrackPlayedFirstTime(trackNum) == false)
            {
                ESportsMusicManager.Instance().PlayTrackESportsOneShot(trackNum);
                Progression.SetEsportsTrackPlayedFirstTime(trackNum);
            }
        }

        public void RequestMoveCaseDialogue()
        {
            m_movedCaseDialogueRequested = true;
        }

        /// <summary>
        /// Sets rent to 0, sets kudos to the last entry of LevelProgression.s_levelKudosThreshold
        /// and sets the star rating to 5. It then joins TEAM_A_1 and adds the events to the
        /// calendar. It runs from Awake and again after an end-of-game reset.
        /// </summary>
        void SetUpNewGame()
        {
            CareerStatus.GetState().m_rent = 0;

            CareerStatus.GetState().m_kudos =
                LevelProgression.s_levelKudosThreshold[LevelProgression.s_levelKudosThreshold.Length - 1];

            CareerStatus.GetState().m_starRating = 5f;
            Progression.JoinTeam(Teams.GetTeam("TEAM_A_1", true));

            Events.AddEventsToCalendar();
        }

        /// <summary>
        /// True when the scheduler gives a non-empty scene name for today.
        /// </summary>
        public bool SceneChangeNeededForNewDay()
        {
            var loadSceneName = StoryScheduler.CheckForWorkshopChange(CareerStatus.Get().GetToday());
            if (!string.IsNullOrEmpty(loadSceneName)) return true;
            
            return false;
        }
                
        /// <summary>
        /// Asks the scheduler for the same scene name. When one is given, the game is saved for
        /// that scene before the load of that scene starts.
        /// </summary>
        public void DoSceneChange()
        {
            var loadSceneName = StoryScheduler.CheckForWorkshopChange(CareerStatus.Get().GetToday());

            if (!string.IsNullOrEmpty(loadSceneName))
            {
                WorkshopController.Get().slsys.SaveCurrentGameForDLC(loadSceneName);
                LevelLoadPersistency.Instance.LoadCurrentGame(loadSceneName);
            }
        }

        /// <summary>
        /// Sets up a day in this order: build all furniture, send the emails queued the day before,
        /// run Monday processing, clear arena scores, select the event, add day-0 results, then
        /// generate messages and start the scheduler. It marks the day as set up last, so a save
        /// taken partway through still runs the set-up again in DoPostLoad.
        /// </summary>
        public void SetupNewDay(int _day)
        {
            TurnOnAllFurniture();

            Progression.SendEmailsForTomorrowMorning();

            // Day 0 is excluded, so the very first day does not run end-of-week scoring.
            if (StoryScheduler.IsMonday(_day) && (_day > 0))
            {
                DoMondayAfterArena();
            }

            Progression.OurArenaScore = 0;
            Progression.RivalArenaScore = 0;

            // When no event is found, only a warning is logged and the previous CurrentEvent stays
            // in place.
            EsportsEventDesc newEvent = Events.GetNextEvent(_day);

            if (newEvent != null)
            {
                Progression.CurrentEvent = newEvent;
            }
            else
            {
                Debug.LogWarning(
                    $"EsportsStoryDLC:SetupNewDay:Unable to find next event for day. Fine for end of League_5, otherwise this needs fixed ASAP: {_day}");
            }


            // Only day 0 gets five rounds of preset results.
            if (_day == 0)
            {
                CreateFakeResultsForVeryFirstDay();
            }

            m_events.GenerateMessagesForStartOfDay(_day);

            m_storyScheduler.StartNewDay(_day);

            if (m_sceneVisuals != null)
            {
                m_sceneVisuals.SetupScene();
            }

            Progression.HasNewDayBeenSetUp = true;
        }

        /// <summary>
        /// Waits 0.1 seconds, refreshes the slots and sets up music. It then passes the day read
        /// from CareerStatus at that moment to SetupNewDay, not the _day argument.
        /// </summary>
        public IEnumerator SetupNewDayDelayed(int _day)
        {
            yield return new WaitForSeconds(0.1f);
            WorkshopController.Get().slsys.RefreshSlots();

            if (CareerStatus.Get().GetToday() >= 7)
            {
                ESportsMusicManager.Instance().AssignTunesToBaseMusicManager();
            }
            else
            {
                PlayTrackOneShot(0);
            }

            SetupNewDay(CareerStatus.Get().GetToday());
        }

        /// <summary>
        /// True when the phase counter is above zero.
        /// </summary>
        public bool IsInterval()
        {
            return m_progression.Phase > 0;
        }

        /// <summary>
        /// The cheat check runs before the scheduler ends the day, and all conversations are then
        /// moved to their end.
        /// </summary>
        public void EndDay(int _day)
        {
            Progression.EasyModeData.CheckForNoCheatsUsed();

            m_storyScheduler.EndDay();
            m_conversations.FastForwardAllToEnd();
        }

        /// <summary>
        /// The first call fills the pool with keys _1 to _10, shuffles them and returns one,
        /// leaving 9. The eleventh call finds the pool empty and refills it.
        /// </summary>
        string GetManagerDeadlineDayMessage()
        {
            if (m_shuffledEndDayFridayMessageList.Count <= 0)
            {
                for (int i = 1; i <= 10; i++)
                {
                    string fridayMessage = "LeavingWork/GENERIC_LEAVE_TEAM_NOEXIT_" + i;
                    m_shuffledEndDayFridayMessageList.Add(fridayMessage);
                }

                m_shuffledEndDayFridayMessageList.CTShuffle();
            }

            string msg = m_shuffledEndDayFridayMessageList[0];
            m_shuffledEndDayFridayMessageList.RemoveAt(0);
            return msg;
        }

        /// <summary>
        /// Same pooling as the manager messages, using the player-deadline keys.
        /// </summary>
        string GetCompetitorDeadlineDayMessage()
        {
            if (m_shuffledEndDayMidweekMessageList.Count <= 0)
            {
                for (int i = 1; i <= 10; i++)
                {
                    string tuesdayMessage = "LeavingWork/GENERIC_LEAVE_PLAYER_DEADLINE_" + i;
                    m_shuffledEndDayMidweekMessageList.Add(tuesdayMessage);
                }

                m_shuffledEndDayMidweekMessageList.CTShuffle();
            }

            string msg = m_shuffledEndDayMidweekMessageList[0];
            m_shuffledEndDayMidweekMessageList.RemoveAt(0);
            return msg;
        }

        /// <summary>
        /// Ticks every EsportsJob and skips other job types. A critical job with a deadline on or
        /// before today and unfinished critical objectives blocks the day end. For example, a
        /// deadline of 12 with today 12 and objectives open blocks, while a deadline of 13 does
        /// not.
        /// </summary>
        void TickJobs()
        {
            m_deadlineDayJobsPreventingDayEnd.Clear();

            foreach (var job in CareerStatus.Get().GetJobs())
            {
                EsportsJob esportsJob = job as EsportsJob;

                if (esportsJob == null)
                {
                    continue;
                }

                esportsJob.Tick();


                if (esportsJob.IsACriticalJob())
                {
                    if (esportsJob.HasDeadline() && esportsJob.JobDeadline <= CareerStatus.Get().GetToday() &&
                        !esportsJob.AreAllCriticalObjectivesFinished())
                    {
                        m_deadlineDayJobsPreventingDayEnd.Add(esportsJob);
                    }
                }
            }
        }


        /// <summary>
        /// Reads the list built by the latest TickJobs. The debug config can override the block.
        /// When blocked, the refusal sound plays every time, but messages go only once. On a Friday
        /// one manager message is sent, and on other days each blocking job gets its own competitor
        /// message, drawn from the pool so the texts differ.
        /// </summary>
        public bool CheckAdvanceDayAllowed()
        {
            bool deadlineDayEndsAllowed = (m_deadlineDayJobsPreventingDayEnd.Count == 0);

            if (DebugSceneConfig.AlwaysAllowDayEnd)
            {
                deadlineDayEndsAllowed = true;
            }

            if (!deadlineDayEndsAllowed)
            {
                SoundPlayer.Get().Play2DSound(Audio.m_cannotEndDay);

                if (m_sentLeaveOfficeMessage == false)
                {
                    if (StoryScheduler.IsFriday(CareerStatus.Get().GetToday()))
                    {
                        Conversations.CreateManagerMessage(GetManagerDeadlineDayMessage(),
                            Progression.CurrentTeam);
                    }
                    else
                    {
                        for (var index = 0; index < m_deadlineDayJobsPreventingDayEnd.Count; index++)
                        {
                            EsportsJob esportsJob = m_deadlineDayJobsPreventingDayEnd[index];
                            Conversations.CreateJobMessage(GetCompetitorDeadlineDayMessage(), esportsJob.Target);
                        }
                    }

                    m_sentLeaveOfficeMessage = true;
                }

                // The lockdown tutorial is shown the first time. After that, the easy-mode
                // reminder is queued for TickDialogues.
                if (SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression
                    .HasOnboardingMessageBeenSeen(
                        OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_LOCKDOWN) == false)
                {
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Onboarding.TriggerMessage(
                        OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_LOCKDOWN, true);
                }
                else
                {
                    m_endDayEasyModeReminderRequested = true;
                }
            }

            return deadlineDayEndsAllowed;
        }

        /// <summary>
        /// Pausing is refused while the screen is fading.
        /// </summary>
        public bool AllowPause()
        {
            return !m_screenFade.IsFading();
        }

        public void SetShouldShowAllErrors(bool _show)
        {
            m_showAllErrors = _show;
        }

        public static bool ShouldShowAllErrors()
        {
            return true;
        }

        /// <summary>
        /// Searches the active EsportsSpawnPosition objects and keeps the first match in the order
        /// FindObjectsOfType returns them. It warns for each extra match, and logs an error and
        /// returns null when there is none.
        /// </summary>
        public Transform GetSpawnPosition(EsportsSpawnPosition.SpawnPosType _type)
        {
            EsportsSpawnPosition[] allSpawnPositions = GameObject.FindObjectsOfType<EsportsSpawnPosition>();

            Transform spawnPosition = null;

            for (int i = 0; i < allSpawnPositions.Length; i++)
            {
                if (allSpawnPositions[i].SpawnType == _type)
                {
                    if (spawnPosition != null)
                    {
                        Debug.LogWarning(
                            $"ESportsStoryDLC:GetSpawnPosition:Multiple positions for this type found. Only the first will be used: {_type}");
                    }
                    else
                    {
                        spawnPosition = allSpawnPositions[i].transform;
                    }
                }
            }

            if (spawnPosition == null)
            {
                Debug.LogError(
                    $"EsportsStoryDLC:GetSpawnPosition:No spawn position for this type found, crashes very likely... {_type}");
            }

            return spawnPosition;
        }

        public bool IsCurrentSceneTheArena()
        {
            return SceneManager.GetActiveScene().name == c_arenaSceneName;
        }

        public bool IsCurrentSceneTheStarter()
        {
            return SceneManager.GetActiveScene().name == c_starterSceneName;
        }


        /// <summary>
        /// On the final Monday, this reads the last event result, so at least one result must exist
        /// by then. It returns true if the debug config forces a win or the team in first place is
        /// the current team.
        /// </summary>
        public bool OnFinalMondayAndWeWonTheLastLeague()
        {
            if (IsFinalMonday(CareerStatus.Get().GetToday()))
            {
                EsportsEventResults lastResult =
                    Progression.EventResults[
                        SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Count - 1];
                if (DebugSceneConfig.ForcedWonFinalLeague || lastResult.GetTeamInPosition(0) == Progression.CurrentTeam)
                {
                    return true;
                }
            }

            return false;
        }


        /// <summary>
        /// Resets only once tomorrow is past the final Monday. For example, if the final event's
        /// last day is 40, the final Monday is 42 and a tomorrow of 43 triggers the reset.
        /// SetProgression runs before SetUpNewGame, so the new progression is the one that joins
        /// the first team. The game is then saved for that team's workshop scene and the scene is
        /// loaded.
        /// </summary>
        public bool DoGameResetAtEndOfGame(int _tomorrow)
        {
            EsportsEventDesc finalEvent = Events.GetFinalEvent();

            if (_tomorrow > GetFinalMondayDay())
            {
                Debug.LogError(
                    $"EsportsStoryDLC:DoGameResetAtEndOfGame:We are at the end of the game, reset to day 0.");

                CareerStatus.Get().ResetGame();

                EsportsProgression newProgression =
                    EsportsProgression.CreateNewProgressionForRestart(Progression);

                SetProgression(newProgression);
                SetUpNewGame();
                string starterSceneName = m_progression.CurrentTeam.WorkshopScene;
                WorkshopController.Get().slsys.SaveCurrentGameForDLC(starterSceneName, true);
                LevelLoadPersistency.Instance.LoadCurrentGame(starterSceneName);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Raises SponsorChangedEvent. The CurrentSponsor setter calls this on every real change.
        /// </summary>
        public void HandleSponsorChange()
        {
            SponsorChangedEvent();
        }

        /// <summary>
        /// A new team starts with no stored peripherals or clean fractions on the stage
        /// workstations.
        /// </summary>
        public void HandleTeamChange()
        {
            Progression.ResetExtendedWorkshopData();
        }


        /// <summary>
        /// Shifts today back by 5 and tests whether the result is a multiple of 7. Day 12 gives 7
        /// and is true. Day 4 gives -1, and C#'s % then yields -1, so it is false.
        /// </summary>
        static bool IsSaturday()
        {
            int today = CareerStatus.Get().GetToday();

            today -= 5;

            bool isSaturday = (today % 7) == 0;

            return isSaturday;
        }


        public void MaximisePhone()
        {
            m_phoneController.MaximisePhone();
        }

        public bool IsPhoneMaximised()
        {
            return m_phoneController.IsMaximised();
        }

        public void MinimisePhone()
        {
            m_phoneController.MinimisePhone();
        }

        /// <summary>
        /// The phone counts as showing when it is maximised or minimised.
        /// </summary>
        public bool IsPhoneShowing()
        {
            return (m_phoneController.IsMaximised() || m_phoneController.IsMinimised());
        }

        public void HidePhone()
        {
            m_phoneController.HidePhone();
        }

        public void DisablePhone()
        {
            m_phoneController.DisablePhone();
        }

        public bool IsPhoneDisabled()
        {
            return m_phoneController.IsPhoneDisabled();
        }

        /// <summary>
        /// When the second argument is left out, the locked-door timer is set to -1, meaning not
        /// running.
        /// </summary>
        public void SetGameplayTimer(float _gameplayTimer, float _preMatchDoorLockedTimer = -1f)
        {
            Progression.GameplayTimer = _gameplayTimer;
            Progression.PreMatchLockedTimer = _preMatchDoorLockedTimer;
        }

        public void StartPhaseTimer(float _time)
        {
            Progression.PhaseTimer = _time;
        }

        /// <summary>
        /// -1 is the sentinel for "no phase timer running", which TickPhaseTimer checks before
        /// counting down.
        /// </summary>
        public void ClearPhaseTimer()
        {
            Progression.PhaseTimer = -1f;
        }

        /// <summary>
        /// The freeze assist stops timers only in PRE_MATCH_LOCKED, PRE_MATCH and INTERVAL. The
        /// fade modes and all other modes keep running.
        /// </summary>
        public bool TimerFrozenForEasyMode()
        {
            if (Progression.EasyModeData.FreezeTimers)
            {
                if ((Progression.CurrArenaMode == EsportsProgression.ArenaMode.PRE_MATCH_LOCKED)
                    || (Progression.CurrArenaMode == EsportsProgression.ArenaMode.PRE_MATCH)
                    || (Progression.CurrArenaMode == EsportsProgression.ArenaMode.INTERVAL))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Timers pause while the game is in its UI state or while the easy-mode freeze applies.
        /// </summary>
        bool TimerShouldBePaused()
        {
            GameState state = GameController.Get().GetCurrentGameState();

            if (state == GameState.UI)
            {
                return true;
            }

            if (TimerFrozenForEasyMode())
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Time.deltaTime is scaled by Time.timeScale, so the timer also stops while TickPause
        /// holds the scale at 0. When the timer crosses zero it is put back to -1. For example,
        /// 0.02 seconds left with a delta of 0.033 gives -0.013, which becomes -1.
        /// </summary>
        void TickPhaseTimer()
        {
            if ((Progression.PhaseTimer >= 0f) && (!TimerShouldBePaused()))
            {
                Progression.PhaseTimer -= Time.deltaTime;

                if (Progression.PhaseTimer < 0f)
                {
                    Progression.PhaseTimer = -1f;
                }
            }
        }

        /// <summary>
        /// Adds five rounds of four matches over eight teams, and each team plays once per round.
        /// Each FakeResult takes a team, its score, the opponent and the opponent's score.
        /// </summary>
        void CreateFakeResultsForVeryFirstDay()
        {
            var data1 = new EsportsEventResults.FakeResult("TEAM_E_1", 0, "TEAM_C_1", 1);
            var data2 = new EsportsEventResults.FakeResult("TEAM_B_1", 1, "TEAM_A_1", 0);
            var data3 = new EsportsEventResults.FakeResult("TEAM_G_1", 0, "TEAM_H_1", 1);
            var data4 = new EsportsEventResults.FakeResult("TEAM_F_1", 0, "TEAM_D_1", 1);

            EsportsEventResults.FakeResult[] _fakeResults = new EsportsEventResults.FakeResult[]
                { data1, data2, data3, data4 };
            Events.AddARoundWithFakeResults(_fakeResults);

            var round2data1 = new EsportsEventResults.FakeResult("TEAM_A_1", 1, "TEAM_C_1", 0);
            var round2data2 = new EsportsEventResults.FakeResult("TEAM_F_1", 1, "TEAM_E_1", 0);
            var round2data3 = new EsportsEventResults.FakeResult("TEAM_B_1", 0, "TEAM_H_1", 1);
            var round2data4 = new EsportsEventResults.FakeResult("TEAM_G_1", 0, "TEAM_D_1", 1);

            EsportsEventResults.FakeResult[] _fakeResults2 = new EsportsEventResults.FakeResult[]
                { round2data1, round2data2, round2data3, round2data4 };
            Events.AddARoundWithFakeResults(_fakeResults2);

            var round3data1 = new EsportsEventResults.FakeResult("TEAM_D_1", 1, "TEAM_C_1", 0);
            var round3data2 = new EsportsEventResults.FakeResult("TEAM_H_1", 0, "TEAM_E_1", 1);
            var round3data3 = new EsportsEventResults.FakeResult("TEAM_F_1", 0, "TEAM_A_1", 1);
            var round3data4 = new EsportsEventResults.FakeResult("TEAM_B_1", 1, "TEAM_G_1", 0);

            EsportsEventResults.FakeResult[] _fakeResults3 = new EsportsEventResults.FakeResult[]
                { round3data1, round3data2, round3data3, round3data4 };
            Events.AddARoundWithFakeResults(_fakeResults3);

            var round4data1 = new EsportsEventResults.FakeResult("TEAM_G_1", 0, "TEAM_C_1", 1);
            var round4data2 = new EsportsEventResults.FakeResult("TEAM_D_1", 0, "TEAM_E_1", 1);
            var round4data3 = new EsportsEventResults.FakeResult("TEAM_H_1", 0, "TEAM_A_1", 1);
            var round4data4 = new EsportsEventResults.FakeResult("TEAM_F_1", 0, "TEAM_B_1", 1);

            EsportsEventResults.FakeResult[] _fakeResults4 = new EsportsEventResults.FakeResult[]
                { round4data1, round4data2, round4data3, round4data4 };

            Events.AddARoundWithFakeResults(_fakeResults4);

            var round5data1 = new EsportsEventResults.FakeResult("TEAM_B_1", 1, "TEAM_C_1", 0);
            var round5data2 = new EsportsEventResults.FakeResult("TEAM_G_1", 0, "TEAM_E_1", 1);
            var round5data3 = new EsportsEventResults.FakeResult("TEAM_D_1", 0, "TEAM_A_1", 1);
            var round5data4 = new EsportsEventResults.FakeResult("TEAM_F_1", 0, "TEAM_H_1", 1);

            EsportsEventResults.FakeResult[] _fakeResults5 = new EsportsEventResults.FakeResult[]
                { round5data1, round5data2, round5data3, round5data4 };

            Events.AddARoundWithFakeResults(_fakeResults5);
        }

        #region StageInteractableStuff

        /// <summary>
        /// Any job that is not an EsportsJob has no stage workstation and gives null.
        /// </summary>
        public ExtendedWorkStation FindStageWorkStationForJob(Job _job)
        {
            EsportsJob esportsJob = _job as EsportsJob;

            if (esportsJob == null)
            {
                return null;
            }

            return FindStageWorkStationForJob(esportsJob);
        }

        /// <summary>
        /// Finds the workstation through the job's target competitor.
        /// </summary>
        public ExtendedWorkStation FindStageWorkStationForJob(EsportsJob _job)
        {
            ExtendedWorkStation foundWorkstation = FindStageWorkStationForCompetitor(_job.Target);
            return foundWorkstation;
        }

        /// <summary>
        /// Returns null when no workstation currently holds a job for that competitor.
        /// </summary>
        public ExtendedWorkStation FindStageWorkStationForCompetitorID(string _id)
        {
            int index = GetStageWorkStationIndexForCompetitorID(_id);
            if (index < 0)
            {
                return null;
            }

            return m_stageWorkstations[index];
        }

        public ExtendedWorkStation FindStageWorkStationForCompetitor(EsportsCompetitorDesc _competitor)
        {
            return FindStageWorkStationForCompetitorID(_competitor.ID);
        }

        /// <summary>
        /// Returns -1 for a null or empty ID. Otherwise it checks each workstation in order, looks
        /// up the job in its slot, compares the job's target ID without regard to case, and returns
        /// the first match, or -1 if there is none.
        /// </summary>
        public int GetStageWorkStationIndexForCompetitorID(string _competitorID)
        {
            if (string.IsNullOrEmpty(_competitorID))
            {
                return -1;
            }

            for (int iWorkstation = 0; iWorkstation < StageWorkStations.Count; iWorkstation++)
            {
                ExtendedWorkStation workStation = StageWorkStations[iWorkstation];

                EsportsJob esportsJob = CareerStatus.Get().GetJob(workStation.m_slot.m_status.jobID) as EsportsJob;

                if (esportsJob == null)
                {
                    continue;
                }

                if (string.Equals(esportsJob.Target.ID, _competitorID, StringComparison.OrdinalIgnoreCase))
                {
                    return iWorkstation;
                }
            }

            return -1;
        }


        /// <summary>
        /// Returns null when there are no workstations. Any other index must be within range, so
        /// SetProgression's loop of c_maxStageWorkStations needs either none or at least that many.
        /// </summary>
        public ExtendedWorkStation GetExtendedWorkStationByIndex(int _index)
        {
            if ((StageWorkStations == null) || (StageWorkStations.Count == 0))
            {
                return null;
            }

            return StageWorkStations[_index];
        }

        #endregion


        /// <summary>
        /// Builds every furniture slot at the start of each day.
        /// </summary>
        void TurnOnAllFurniture()
        {
            foreach (var slot in WorkshopController.Get().slsys.furnitureSlots)
            {
                slot.DoBuild();
            }
        }

        /// <summary>
        /// Sends Monday performance emails. When a league ends or it is the final Monday, it hands
        /// out competitor gifts. An event with no team choice leads to manager gifts and end-game
        /// messages. A non-empty choice clears league likes and joins the selected team. An empty
        /// choice only logs an error. Whole-time counters are reset in that case, weekly counters
        /// are reset every Monday, and on the final Monday the no-cheat achievement fires if it was
        /// not disabled.
        /// </summary>
        void DoMondayAfterArena()
        {
            Scoring.CreateMondayPerformanceEmails();

            if (SceneOnlySingleton<EsportsStoryDLC>.Instance.NeedToChangeTeam() ||
                IsFinalMonday(CareerStatus.Get().GetToday()))
            {
                Scoring.GiveCompetitorGifts(Progression.CurrentTeam);

                if (Progression.CurrentEvent.EndLeagueTeamChoice == null)
                {
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring.GiveManagerGifts(
                        Progression.CurrentTeam);
                    SceneOnlySingleton<EsportsStoryDLC>.Instance.Scoring.SendEndGameMessages();
                }
                else if ((Progression.CurrentEvent.EndLeagueTeamChoice != null) &&
                         (Progression.CurrentEvent.EndLeagueTeamChoice.Length > 0))
                {
                    // Reset the like counter on league end
                    Progression.ResetLeagueLikes();

                    Progression.JoinTeam(Progression.NextTeamSelection);
                }
                else
                {
                    Debug.LogError(
                        $"ArenaState:Unable to set next team. This should never happen.");
                }

                Progression.ResetObjectiveCountersForTeamChange();
            }

            Progression.ResetObjectiveCountersForEndOfWeek();

            if (IsFinalMonday(CareerStatus.Get().GetToday()))
            {
                if (!Progression.EasyModeData.IsNoCheatsAchievementDisabled)
                {
                    ESportsAchievements.TriggerNoCheatAchievement();
                }
            }
        }

        /// <summary>
        /// Re-enables input. It runs the full day set-up only if the loaded save had not finished
        /// it, and otherwise rebuilds the scene visuals. In the arena it starts fresh or resumes
        /// the saved mode. It then restarts a running phase timer, refreshes peripherals and music,
        /// and marks set-up complete last.
        /// </summary>
        public void DoPostLoad()
        {
            PCBSInput.m_isInputEnabled = true;
            if (!Progression.HasNewDayBeenSetUp)
            {
                SetupNewDay(CareerStatus.Get().GetToday());
            }
            else
            {
                m_sceneVisuals.SetupScene();
            }

            if (IsCurrentSceneTheArena())
            {
                if ((Progression.CurrArenaMode == EsportsProgression.ArenaMode.NOT_SET) ||
                    (Progression.CurrArenaMode == EsportsProgression.ArenaMode.ARENA_COMPLETE))
                {
                    SceneOnlySingleton<ArenaManager>.Instance.SetUp(EsportsProgression.ArenaMode.PRE_MATCH_LOCKED);
                }
                else
                {
                    SceneOnlySingleton<ArenaManager>.Instance.SetUp(Progression.CurrArenaMode, true);
                }
            }

            if (Progression.PhaseTimer > 0f)
            {
                StartPhaseTimer(Progression.PhaseTimer);
            }

            for (int i = 0; i < m_stageWorkstations.Length; i++)
            {
                if (m_stageWorkstations[i] != null)
                {
                    m_stageWorkstations[i].SetUpPeripherals();
                }
            }

            if (CareerStatus.Get().GetToday() >= 7)
            {
                ESportsMusicManager.Instance().AssignTunesToBaseMusicManager();
            }
            else
            {
                PlayTrackOneShot(0);
            }

            SetUpComplete();
        }

        /// <summary>
        /// From the next Update on, onboarding and job ticking run.
        /// </summary>
        public void SetUpComplete()
        {
            StartCoroutine(DelayedOnboarding());
            m_isSetUpComplete = true;
        }

        /// <summary>
        /// Triggers the start messages after 0.11 seconds.
        /// </summary>
        public IEnumerator DelayedOnboarding()
        {
            yield return new WaitForSeconds(0.11f);
            m_onboardingManager.TriggerStartMessages();
        }

        public void SetProgression(EsportsProgression _newProgression)
        {
            m_progression = _newProgression;

            // This is a bit rubbish really, need to force a refresh of the workstation display after the
            // new progression has been set, inside of this loop the data is BS, so this is one way of forcing it.
            for (int i = 0; i < EsportsProgression.c_maxStageWorkStations; i++)
            {
                ExtendedWorkStation workstation = GetExtendedWorkStationByIndex(i);

                if (workstation != null)
                {
                    workstation.RefreshData();
                }
            }

            // From now on IsNewGame reports false, including after an end-of-game restart.
            m_loadedFromSave = true;
        }


        /// <summary>
        /// Two days after the final event's last day. For example, a last day of 40 gives 42.
        /// </summary>
        int GetFinalMondayDay()
        {
            EsportsEventDesc finalEvent = Events.GetFinalEvent();

            return finalEvent.LastDay() + 2;
        }

        public bool IsFinalMonday(int _day)
        {
            return (_day == GetFinalMondayDay());
        }

        /// <summary>
        /// True on the final event's last day.
        /// </summary>
        public bool IsFinalArena()
        {
            EsportsEventDesc finalEvent = Events.GetFinalEvent();

            return (CareerStatus.Get().GetToday() == finalEvent.LastDay());
        }


        /// <summary>
        /// On a Monday every stored peripheral is cleared. On other days only the clean fractions
        /// are cleared. The worklist then records the previous week's score, if it is an
        /// ExtendedWorkStationList.
        /// </summary>
        public void HandleDayHasAdvanced()
        {
            if (StoryScheduler.IsMonday(CareerStatus.Get().GetToday()))
            {
                Progression.ResetExtendedWorkshopData();
            }
            else
            {
                Progression.ResetExtendedWorkshopDataForNewPhase();
            }

            ExtendedWorkStationList stationList = WorkshopController.Get().worklist as ExtendedWorkStationList;

            if (stationList != null)
            {
                stationList.UpdatePreviousWeekScore();
            }
        }


        /// <summary>
        /// Sets the time scale every frame, to 0 while the game is paused and not quitting and to 1
        /// otherwise, so a time scale set elsewhere lasts only until the next Update.
        /// </summary>
        private void TickPause()
        {
            if (!m_isQuitting && GameController.Get() != null && GameController.Get().GetPaused())
            {
                Time.timeScale = 0;
            }
            else
            {
                Time.timeScale = 1;
            }
        }

        public void SetQuitting(bool _quitting)
        {
            // Quitting ignores pause setting - otherwise doesn't work due to the pause check in TickPause()
            m_isQuitting = _quitting;
            // Restores normal time at once, without waiting for the next TickPause.
            Time.timeScale = 1;
        }

        private void ShowEasyModeSettings()
        {
            InGameMenu.OpenDLCDifficultyOptions();
        }

        /// <summary>
        /// Used as the easy-mode button of the new-game dialogue. It turns on the extra budget and
        /// tells the scheduler before opening the options.
        /// </summary>
        private void ShowEasyModeSettings_EasyMode()
        {
            Progression.EasyModeData.ExtraBudget = true;
            StoryScheduler.BudgetCheatChanged();
            ShowEasyModeSettings();
        }

        private void ShowEasyModeSettings_NormalMode()
        {
            ShowEasyModeSettings();
        }

        public void RequestEasyModeSettings()
        {
            m_requestEasyModeSettings = true;
        }

        /// <summary>
        /// Shows at most one of four pop-ups per frame, in priority order: new-game dialogue,
        /// budget warning, moved case, then end-day reminder. Each request is cleared once shown. A
        /// new game offers a second button that turns on easy mode, while a returning player gets a
        /// single button.
        /// </summary>
        private void TickDialogues()
        {
            if (m_newGameDialogueRequested)
            {
                if (SceneOnlySingleton<EsportsStoryDLC>.Instance.IsNewGame())
                {
                    MessageBox.Show(
                        "EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_PLAYED_BEFORE_TITLE".Localized(),
                        "EasyMode/TUTORIAL_POPUP_EASY_NEWGAME_B_PLAYED_BEFORE_BODY_1".Localized(),
                        ShowEasyModeSettings_NormalMode, true,
                        ShowEasyModeSettings_EasyMode);
                }
                else
                {
                    MessageBox.Show(
                        "EasyMode/TUTORIAL_POPUP_EASY_RETURNED_B_TITLE".Localized(),
                        "EasyMode/TUTORIAL_POPUP_EASY_RETURNED_B_BODY_1".Localized(),
                        ShowEasyModeSettings_NormalMode);
                }

                m_newGameDialogueRequested = false;
            }
            else if (Progression.EasyModeData.BudgetPopUp ==
                     EsportsProgression.EasyModeSettings.BudgetPopUpStatus.RequestToBeShown)
            {
                MessageBox.Show("EasyMode/BUDGET_WARNING_TITLE".Localized(),
                    "EasyMode/BUDGET_WARNING_BODY".Localized(), null, true,
                    ShowEasyModeSettings);


                Progression.EasyModeData.BudgetPopUp =
                    EsportsProgression.EasyModeSettings.BudgetPopUpStatus.NeverShowAgain;
            }
            else if (m_movedCaseDialogueRequested)
            {
                MessageBox.Show("UI/DELIVERY_TITLE".Localized(), "UI/DELIVERY_BODY".Localized());
                m_movedCaseDialogueRequested = false;
            }
            else if (m_endDayEasyModeReminderRequested)
            {
                MessageBox.Show("EasyMode/INCOMPLETE_JOBS_TITLE".Localized(),
                    "EasyMode/INCOMPLETE_JOBS_BODY".Localized());
                m_endDayEasyModeReminderRequested = false;
            }

            // If the player tries to pause and we don't bring it up here, we want to show it eventually
            // So delay showing it until their pause menu is closed
            if (m_onboardingManager.AnyOnboardingShowing() == false &&
                m_onboardingManager.ShowingTheInitialOnboardingMessage() == false &&
                m_requestEasyModeSettings)
            {
                ShowEasyModeSettings();
                m_requestEasyModeSettings = false;
            }
        }

        private void OnDestroy()
        {
            m_eSportsMusicManager.Shutdown();
        }

        /// <summary>
        /// Ticks the phase timer before TickPause sets this frame's time scale. Jobs are ticked
        /// only after set-up is complete and outside the stand-alone test scene.
        /// </summary>
        private void Update()
        {
            TickPhaseTimer();
            TickAudio();
            TickPause();
            TickDialogues();
            Conversations.Tick();

            if (!m_standAloneTestScene)
            {
                if (m_isSetUpComplete)
                {
                    Onboarding.Tick();
                    TickJobs();
                }
            }
        }

        public void PlayNewPhoneMessageSound()
        {
            m_newPhoneMessageSoundRequestedFrame = Time.frameCount;
        }

        /// <summary>
        /// Consumes any request from this frame. The chat sound plays unless the phone is muted.
        /// Vibration and its sound play only when the phone is not in use and vibration is enabled.
        /// The request is cleared every frame.
        /// </summary>
        public void TickAudio()
        {
            if (m_newPhoneMessageSoundRequestedFrame != -1)
            {
                if (!Progression.EasyModeData.m_phoneMuted)
                {
                    SoundPlayer.Get().Play2DSound(Audio.m_newChatSound);
                }

                if (!m_phoneController.IsInUse() && !Progression.EasyModeData.m_phoneVibrateDisabled)
                {
                    m_phoneController.TriggerVibrate();
                    SoundPlayer.Get().Play2DSound(Audio.m_phoneVibrate);
                }
            }

            m_newPhoneMessageSoundRequestedFrame = -1;
        }


        /// <summary>
        /// The debug flag wins. Without an ArenaManager in the scene the answer is false. Otherwise
        /// the arena decides.
        /// </summary>
        public bool AllowTeamSwitching()
        {
            if (m_debugForceAllowTeamSwitching)
            {
                return true;
            }

            if (!SceneOnlySingleton<ArenaManager>.InstanceExists)
            {
                // This can happen during testing in esports workspace
                return false;
            }

            return SceneOnlySingleton<ArenaManager>.Instance.IsTeamSwitchingAllowed();
        }

        public void DebugForceAllowTeamSwitching(bool _force)
        {
        }

        /// <summary>
        /// Needs a current event unless the debug flag is set.
        /// </summary>
        public bool IsFinalLeague()
        {
            if (m_debugForceIsFinalLeague)
            {
                return true;
            }

            return Progression.CurrentEvent.IsLastEvent;
        }

        public void DebugForceIsFinalLeague(bool _force)
        {
        }

        /// <summary>
        /// Stores the choice, which DoMondayAfterArena later joins, and tells the arena if one
        /// exists.
        /// </summary>
        public void SetNextTeam(EsportsTeamDesc _team)
        {
            Progression.NextTeamSelection = _team;

            if (SceneOnlySingleton<ArenaManager>.InstanceExists)
            {
                SceneOnlySingleton<ArenaManager>.Instance.TeamSelectionMade();
            }
        }

        /// <summary>
        /// Looks at tomorrow's round in the current event. A round of -1 means tomorrow is outside
        /// the event, so the team must change. There is never a change when there is no event or
        /// the event is the last one.
        /// </summary>
        public bool NeedToChangeTeam()
        {
            if (Progression.CurrentEvent == null)
            {
                return false;
            }

            if (Progression.CurrentEvent.IsLastEvent)
            {
                return false;
            }

            int day = CareerStatus.Get().GetToday() + 1;

            int round = Progression.CurrentEvent.GetRoundForToday(day);

            if (round == -1)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The podium shows after the last event or whenever a league ends with a team change. This
        /// needs a current event.
        /// </summary>
        public bool ShouldShowPodium()
        {
            bool result = Progression.CurrentEvent.IsLastEvent || NeedToChangeTeam();

            return result;
        }
    }
}
