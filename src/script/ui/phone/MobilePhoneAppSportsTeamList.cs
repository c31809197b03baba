/*
 * Drives a phone app page that shows one esports team at a time and lets the player step through
 * them. Initialise builds the list from the DLC's team collection. ShowTeam then updates the
 * entry, the name text and the page indicator together. The next and previous buttons wrap around
 * the ends, and LateUpdate follows presses on the page indicator.
 */
namespace ElraTor
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using TMPro;

    public class MobilePhoneAppSportsTeamList : MonoBehaviour
    {
        [SerializeField] private Text m_teamName;

        [SerializeField] private MobilePhoneAppSportsTeamEntry m_teamEntry;
        [SerializeField] private GameObject m_prevButton;
        [SerializeField] private GameObject m_nextButton;
        [SerializeField] private MobilePhoneAppPageIndicator m_pageIndicator;

        private int m_currTeamIndex = 0;
        List<EsportsTeamDesc> m_teamDescriptions = new List<EsportsTeamDesc>();
        public void Initialise()
        {
            Dictionary<string, EsportsTeamDesc>.ValueCollection teams = SceneOnlySingleton<EsportsStoryDLC>.Instance.Teams.GetTeamsIterator();
            string lastType = string.Empty;
            // Only a team whose Franchise differs from the one just before it is kept, so
            // consecutive teams of one franchise collapse to the first in enumeration order.
            foreach (EsportsTeamDesc team in teams)
            {
                if (team.Franchise != lastType)
                {
                    m_teamDescriptions.Add(team);
                    lastType = team.Franchise;
                }

            }
            ShowTeam(0);
        }

        void ShowTeam(int _index)
        {
            m_currTeamIndex = _index;
            m_teamEntry.Setup(m_teamDescriptions[m_currTeamIndex]);

            m_teamName.text = m_teamDescriptions[m_currTeamIndex].GetLocalisedName();

            m_pageIndicator.ShowPage(m_currTeamIndex);
        }

        public void OnNextButtonPress()
        {
            int idx = m_currTeamIndex;
            if (idx < m_teamDescriptions.Count - 1)
            {
                idx++;
            }
            else
            {
                // Past the last team, the view wraps to the first; the previous button wraps the
                // other way.
                idx = 0;
            }

            ShowTeam(idx);

            MobilePhone.PlaySelectSound();
        }

        public void OnPrevButtonPress()
        {
            int idx = m_currTeamIndex;

            if (idx > 0)
            {
                idx--;
            }
            else
            {
                idx = m_teamDescriptions.Count - 1;
            }

            ShowTeam(idx);

            MobilePhone.PlaySelectSound();
        }

        void LateUpdate()
        {
            int indicatorPressed = m_pageIndicator.GetLastSpotPressed();
            // -1 means no spot has been pressed; pressing the spot already shown does nothing.
            if (indicatorPressed != -1 && indicatorPressed != m_currTeamIndex)
            {
                ShowTeam(indicatorPressed);
            }
        }
    }

}
