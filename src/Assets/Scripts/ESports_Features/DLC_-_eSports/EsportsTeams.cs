/*
 * Loads the team table from a serialized text asset into a dictionary keyed by each row's id. It
 * then lets every team description finish its own setup with that key. Initialise must run before
 * any lookup, because the dictionary stays null until then. Lookups by id or by competitor read
 * that same dictionary, and performance evaluation is handed to a separate component.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class EsportsTeams : MonoBehaviour
    {
        [SerializeField]
        private TextAsset m_teamData;

        [SerializeField]
        private EsportsTeamsPerformance m_performance;
        
        /// <summary>
        /// Filled only by Initialise; each key is the table row id and is also passed to its team
        /// as that team's ID.
        /// </summary>
        Dictionary<string, EsportsTeamDesc> m_teams;

        public Dictionary<string, EsportsTeamDesc>.ValueCollection GetTeamsIterator()
        {
            return m_teams.Values;
        }

        public void Initialise()
        {
            m_teams = HTMLTableReader.GetContents<EsportsTeamDesc>(m_teamData);
            foreach (var team in m_teams)
            {
                team.Value.Initialise(team.Key);
            }
        }

        /// <summary>
        /// Returns the EsportsTeamDesc for the given id.
        /// Returns null if the team is not found.
        /// </summary>
        public EsportsTeamDesc GetTeam(string _id, bool _showError = true)
        {
            if (m_teams.ContainsKey(_id) == false)
            {
                // The warning is optional so callers can probe for a team without logging; the
                // null return happens either way.
                if (_showError == true)
                {
                    Debug.LogWarning("EsportsTeams:GetTeam:Unable to find Team for: " + _id);
                }

                return null;
            }

            return m_teams[_id];
        }

        public void EvaluateTeamPerformance()
        {
            m_performance.EvaluateTeamPerformance();
        }

        public EsportsTeamDesc GetTeamFromCompetitor(EsportsCompetitorDesc _competitor)
        {
            // Linear scan over every team. If a competitor appears in several teams, the first
            // team met in dictionary enumeration order wins, and that order is not defined.
            foreach (var team in m_teams)
            {
                if (team.Value.Competitors.Contains(_competitor))
                {
                    return team.Value;
                }
            }

            return null;
        }
    }
}
