/*
 * A scene singleton test harness for the story scheduler. After a one-second coroutine wait it
 * sets the game mode to the esports DLC, loads the story table through the scheduler's Initialise,
 * and registers which team IDs belong to each league. It then branches on the inspector-chosen
 * check mode. Lines of output go through OutputLine, which writes each one both to an on-screen
 * Text and to a file on disk.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    // Test functionality for the Story Scheduler, allows testing scenarios to log out info
    // about the generaed story and other stuff
    public class StorySchedulerCheckTool : SceneOnlySingleton<StorySchedulerCheckTool>
    {
        public enum CheckMode
        {
            AllJobs,
            ObjectiveCounts
        }

        [SerializeField]
        CheckMode m_checkMode;

        [SerializeField]
        Text m_logText;

        // -- Private Members

        StreamWriter m_outputFile;

        /// <summary>
        /// Key = league ID, value = the team IDs in that league. It is filled with Add, so running
        /// the setup twice on one instance would throw on the duplicate keys.
        /// </summary>
        Dictionary<string, string[]> m_playerTeams = new Dictionary<string, string[]>();

        [SerializeField]
        int m_firstDay = -1;
        [SerializeField]
        int m_lastDay = -1;
        [SerializeField]
        string m_outputPath = @"c:/temp/StorySchedule.txt";

        EsportsPlayerScoring.HappinessLevel[] m_happinessLevels = new EsportsPlayerScoring.HappinessLevel[] {
                                                                    EsportsPlayerScoring.HappinessLevel.UNHAPPY,
                                                                    EsportsPlayerScoring.HappinessLevel.NEUTRAL,
                                                                    EsportsPlayerScoring.HappinessLevel.HAPPY
                                                                };

        // -- Unity Methods

        void Awake()
        {
            base.Awake();

            SceneOnlySingleton<EsportsStoryDLC>.Instance.SetShouldShowAllErrors(false);
        }

        public void Start()
        {
        }

        IEnumerator DelayedOutput()
        {
            // Initialise is only reached after this wait, so the DLC singleton and its scheduler
            // must already exist once the second has passed.
            yield return new WaitForSeconds(1.0f);

            // basic setup
            GameController.Get().m_gameMode = GameMode.DLC_ESPORTS;

            // read the story table in.
            SceneOnlySingleton<EsportsStoryDLC>.Instance.StoryScheduler.Initialise();

            // register teams
            m_playerTeams.Add("LEAGUE_1", new string[] { "TEAM_A_1" });
            m_playerTeams.Add("LEAGUE_2", new string[] { "TEAM_A_2", "TEAM_B_2" });
            m_playerTeams.Add("LEAGUE_3", new string[] { "TEAM_A_3", "TEAM_B_3", "TEAM_C_3" });
            m_playerTeams.Add("LEAGUE_4", new string[] { "TEAM_A_4", "TEAM_B_4", "TEAM_C_4" });

            switch (m_checkMode)
            {
                case CheckMode.AllJobs:
                    {
                        OutputStorySchedule();
                    }
                    break;
                case CheckMode.ObjectiveCounts:
                    {
                        OutputObjectiveCounts(); 
                    }
                    break;
            }

        }

        void OutputObjectiveCounts()
        {

        }

        void OutputStorySchedule()
        {
        }


        void OutputLine(string _line)
        {
            m_logText.text = m_logText.text + _line + "\n";
            // The file is opened on the first line written. File.CreateText overwrites anything
            // already at m_outputPath, so each run starts with an empty file.
            if (m_outputFile == null)
            {
                m_outputFile = File.CreateText(m_outputPath);
            }
            m_outputFile.WriteLine(_line);
            // Flushing after every line puts the output on disk without the writer ever being
            // closed.
            m_outputFile.Flush();
        }

    }
}
