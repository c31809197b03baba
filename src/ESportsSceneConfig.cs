/*
 * Scene component carrying start-up and debug settings for the eSports scenes. The forced start
 * day and team come from inspector fields unless a quick-start object exists in the scene, in
 * which case its choice replaces both. Of the feature getters, only ExternalBetaBuild reads its
 * serialized field; the others return fixed values regardless of what their inspector fields hold.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace ElraTor
{
    public class ESportsSceneConfig : MonoBehaviour
    {
        [SerializeField]
        private bool m_disableConfigForTestScenes = false;
       
        //-----------------------------------------
        // Overall Setup
        //-----------------------------------------
        [SerializeField] 
        private bool m_externalBetaBuild = false;

        //-----------------------------------------
        // Actual DLC Scenes
        //-----------------------------------------
        [SerializeField]
        private int m_forcedStartDay = -1;          // -1 means dont force the day, use whatever the day is in the career (in gameplay this would be the first day)
        /// <summary>
        /// Default team id returned by GetForcedStartDayAndTeam when no quick-start object is
        /// present.
        /// </summary>
        [SerializeField]
        private string m_forceStartTeam = "TEAM_A_1"; 
        [SerializeField]
        private bool m_startInFastWork = true;            // Force the player to start with FastWork active
        [SerializeField]
        private bool m_startWithFullInventory = false;    // regardless of starting day, the player will have this experiences
        [SerializeField]
        private bool m_showOnboarding = true;             // true to show each scene that the player would normally see

        //-----------------------------------------
        // Debug Test Scenes (keep this small)
        //-----------------------------------------
        [SerializeField]
        private bool m_fastArenaFades = false;
        [SerializeField]
        private bool m_muteMusic = false;
        [SerializeField]
        private bool m_autoAcceptAllJobs = false;
        [SerializeField]
        private bool m_alwaysAllowDayEnd = false;
        [SerializeField]
        private bool m_alwaysDoHalfTimeDisaster = false;
        [SerializeField]
        private bool m_alwaysTriggerOptionalJobs = false;
        [SerializeField]
        private bool m_autoInstallAllSoftwareOnAllPCs = true;
        [SerializeField]
        private bool m_instantPhoneMessageDelivery = false;  // this doesnt skip weeks like DebugTeamQuickStart
        
        [SerializeField] 
        private bool m_forceWonLeagueOnFinalMonday = false;

        [SerializeField] 
        private EsportsPlayerScoring.HappinessLevel m_forcedHappinessLevel = EsportsPlayerScoring.HappinessLevel.NOT_SET;
        
        [Header("Easy Mode")]
        [SerializeField]
        private bool m_revealHiddenObjectivesCheatActive = false;

        /// <summary>
        /// Writes the inspector day and team first, then searches the scene for a
        /// DebugTeamQuickStart. If one is found, its chosen day and team replace both values, and
        /// the choice is logged at error level so it stands out. SelfDestruct is then called on the
        /// quick-start object. E.g. inspector values -1 and TEAM_A_1, with a quick start choosing
        /// day 5 and another team, return day 5 and that team.
        /// </summary>
        public void GetForcedStartDayAndTeam(out int _day, out string _team)
        {
            _day = m_forcedStartDay;
            _team = m_forceStartTeam;
            
            // this will override the inspector settings
            DebugTeamQuickStart quickStart = FindObjectOfType<DebugTeamQuickStart>();
            if (quickStart != null)
            {
                Debug.LogError("EsportsSceneConfig:GetForcedStartDayAndTime:Found a Quick Start setting, so will use that:" + quickStart.Chosen);
                _day = quickStart.Chosen.m_day;
                _team = quickStart.Chosen.m_team;
                quickStart.SelfDestruct();
            }
        }

        public bool FastArenaFades
        {
            // Returns false whatever m_fastArenaFades holds; the other fixed getters below
            // likewise ignore their matching fields.
            get { return false; }
        }

        public bool ShowOnboarding
        {
            get { return true; }
        }
        
        public bool StartWithFullInventory
        {
            get { return false; }
        }
        
        public bool AutoAcceptAllJobs
        {
            get { return false; }
        }

        public bool AlwaysAllowDayEnd
        {
            get { return false; }
        }
        
        public bool AlwaysTriggerOptionalJobs
        {
            get { return false; }
        }
        
        public bool AlwaysDoHalfTimeDisaster
        {
            get { return false; }
        }

        public bool AutoInstallAllSoftware
        {
            get { return false; }
        }

        public bool InstantPhoneMessageDelivery
        {
            get { return false; }
        }

        /// <summary>
        /// The only feature getter backed by its serialized field, so the inspector toggle directly
        /// controls what callers read.
        /// </summary>
        public bool ExternalBetaBuild
        {
            get { return m_externalBetaBuild; }
        }

        public bool ForcedWonFinalLeague
        {
            get { return false; }
        }
        
        public EsportsPlayerScoring.HappinessLevel ForcedHappinessLevel
        {
            // Always NOT_SET, so callers never receive a forced happiness level from this
            // component.
            get { return EsportsPlayerScoring.HappinessLevel.NOT_SET; }
        }
        
        public bool ForceActiveRevealHiddenObjectivesCheat
        {
            get { return false; }
        }

        [UsedImplicitly]
        private void Awake()
        {
            if (m_disableConfigForTestScenes)
                return;
        }
    }
}
