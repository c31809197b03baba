/*
 * Fills one label per slot with the latest score of the current team's competitor at that index,
 * read from that competitor's phone message list. A label is cleared and its root hidden when
 * there is no team, no competitor, no message list, no score, or a score with no objectives.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class ExtendedWorkStationList : MonoBehaviour
    {
        // one label per competitor of the current team, in the team's order
        [SerializeField]
        private Text[] m_previousWeekScoreLabels = new Text[0];

        /// <summary>
        /// May be shorter than the labels; slots without a root only get their text updated.
        /// </summary>
        [SerializeField]
        private GameObject[] m_previousWeekScoreRoots = new GameObject[0];

        public void UpdatePreviousWeekScore()
        {
            EsportsStoryDLC story = SceneOnlySingleton<EsportsStoryDLC>.Instance;
            EsportsTeamDesc team = story.Progression.CurrentTeam;

            for (int i = 0; i < m_previousWeekScoreLabels.Length; i++)
            {
                EsportsStoryDLC.EsportsProgression.ObjectiveScoreInfo scoreInfo = null;

                EsportsCompetitorDesc competitor = (team != null) ? team.GetCompetitorByIndex(i) : null;
                if (competitor != null)
                {
                    // the week's result is the last thumbs the competitor sent after the arena
                    MobilePhoneConversationManager.MessageList messageList = story.Conversations.FindMessageList(competitor.ID);
                    if (messageList != null)
                    {
                        scoreInfo = messageList.GetLatestScoreInfo();
                    }
                }

                bool show = (scoreInfo != null && scoreInfo.m_numObjectivesAvailable > 0);

                if (m_previousWeekScoreLabels[i] != null)
                {
                    m_previousWeekScoreLabels[i].text = show ? scoreInfo.GetTextDisplay() : string.Empty;
                }

                if (i < m_previousWeekScoreRoots.Length && m_previousWeekScoreRoots[i] != null)
                {
                    m_previousWeekScoreRoots[i].SetActive(show);
                }
            }
        }
    }
}
