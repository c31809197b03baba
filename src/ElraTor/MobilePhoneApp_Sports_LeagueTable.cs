/*
 * Shows one event's league table at a time from the progression's list of event results, with prev
 * and next buttons stepping through that list. StartShowing jumps to the newest, last, results;
 * SetResultsIndex updates button visibility and then redraws. ShowArenaResults draws given results
 * directly without touching the index or buttons.
 */
using JetBrains.Annotations;
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneAppSportsLeagueTable : MonoBehaviour
    {
        [SerializeField]
        private Text m_leagueTitle;

        [SerializeField]
        private MobilePhoneAppSportsLeagueTableEntry[] m_leagueTableEntries;
        
        [SerializeField]
        private GameObject m_prevButtonRoot;

        [SerializeField]
        private GameObject m_nextButtonRoot;

        private int m_currResultsIndex;
        
        private void ShowResults(EsportsEventResults _results)
        {
            if (m_leagueTitle != null)
            {
                m_leagueTitle.text = _results.EventDesc.GetLocalisedName();
            }

            var leagueTable = _results.GetLeagueTable();

            // Rows beyond the table's team count are hidden; with 8 rows and 6 teams, rows 6 and 7
            // are hidden. The player's team row is found by comparing team references.
            for (int i = 0; i < m_leagueTableEntries.Length; i++)
            {
                if (i < leagueTable.Count)
                {
                    var entry = leagueTable[i];

                    m_leagueTableEntries[i].gameObject.SetActive(true);
                    m_leagueTableEntries[i].Setup(
                        entry.Team,
                        entry.Played,
                        entry.Wins,
                        entry.Losses,
                        entry.Points,
                        _results.PlayerTeam == entry.Team);
                }
                else
                {
                    m_leagueTableEntries[i].gameObject.SetActive(false);
                }
            }
        }

        private void SetResultsIndex(int _index)
        {
            m_currResultsIndex = _index;

            // Prev is hidden at index 0 and next at the last index; with 5 results, index 0 hides
            // prev and index 4 hides next, and with a single result both are hidden.
            if (_index == 0)
            {
                m_prevButtonRoot.gameObject.SetActive(false);
            }
            else
            {
                m_prevButtonRoot.gameObject.SetActive(true);

            }

            if(_index >= SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Count - 1)
            {
                m_nextButtonRoot.gameObject.SetActive(false);
            }
            else
            {
                m_nextButtonRoot.gameObject.SetActive(true);
            }

            ShowResults(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults[_index]);
        }

        [UsedImplicitly]

        public void OnPrevButton()
        {
            // The same bounds as the button visibility; the select sound only plays when the index
            // actually moves.
            if (m_currResultsIndex > 0)
            {
                SetResultsIndex(m_currResultsIndex - 1);
                MobilePhone.PlaySelectSound();
            }
        }

        [UsedImplicitly]

        public void OnNextButton()
        {
            if (m_currResultsIndex < SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Count - 1)
            {
                SetResultsIndex(m_currResultsIndex + 1);
                MobilePhone.PlaySelectSound();
            }
        }

        public void StartShowing()
        {
            SetResultsIndex(SceneOnlySingleton<EsportsStoryDLC>.Instance.Progression.EventResults.Count - 1);
        }

        /// <summary>
        /// Leaves m_currResultsIndex unchanged, so a later prev or next steps from the previously
        /// stored index.
        /// </summary>
        public void ShowArenaResults(EsportsEventResults _results)
        {
            ShowResults(_results);
        }
    }
}
