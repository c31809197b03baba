/*
 * Evaluates the player's team, which it looks up under the fixed id "ELRATOR". For each competitor
 * it resolves that competitor's saved game PC through the career status and passes every PC it
 * finds to a per-PC step. A competitor without a saved PC is logged and skipped, so the loop still
 * reaches the rest of the team.
 */
using UnityEngine;

namespace ElraTor
{
    public class EsportsTeamsPerformance : MonoBehaviour
    {
        public void EvaluateTeamPerformance()
        {
            EsportsTeamDesc playerTeam = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeam("ELRATOR");
            EvaluatePCs(playerTeam);
        }

        private void EvaluateSinglePC(ComputerSave _computer)
        {

        }
        
        private void EvaluatePCs(EsportsTeamDesc _team)
        {
            for (int c = 0; c < _team.Competitors.Count; ++c)
            {
                EsportsCompetitorDesc competitor = _team.Competitors[c];
                ComputerSave competitorComputer = CareerStatus.Get().GetPersistentPC(competitor.GamePC);
                if (competitorComputer == null)
                {
                    Debug.LogWarning("EsportsTeamPerformance:Unable to find a PC for: " + competitor.GamePC);
                    continue;
                }

                Debug.Log("EvaluatePC for: " + competitor.GamePC);
                EvaluateSinglePC(competitorComputer);
            }
        }
    }
}
