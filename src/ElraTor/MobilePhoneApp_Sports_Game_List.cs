/*
 * Pages through all games one at a time, wrapping at both ends, and keeps the page indicator in
 * step. Initialise copies the games into an array and shows the first; prev and next buttons and
 * indicator spot presses, polled in LateUpdate, all go through ShowGame.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    public class MobilePhoneAppSportsGameList : MonoBehaviour
    {
        [SerializeField]
        private Text m_gameName;

        [SerializeField]
        private MobilePhoneAppSportsGameEntry m_gameEntry;

        [SerializeField]
        private GameObject m_prevButton;

        [SerializeField]
        private GameObject m_nextButton;

        [SerializeField]
        private MobilePhoneAppPageIndicator m_pageIndicator;

        private EsportsGameDesc[] m_gameDescriptions;

        private int m_currGameIndex;

        public void Initialise()
        {
            var gamesIterator = SceneOnlySingleton<EsportsStoryDLC>.Instance.Games.GetGamesIterator();

            // The array is sized from Count and filled in iteration order, which defines the page
            // indices the indicator uses.
            m_gameDescriptions    = new EsportsGameDesc[gamesIterator.Count];
            int i = 0;

            foreach (EsportsGameDesc game in gamesIterator)
            {
                m_gameDescriptions[i] = game;
                i++;
            }

            ShowGame(0);
        }

        private void ShowGame(int _index)
        {
            m_currGameIndex = _index;
            m_gameEntry.Setup(m_gameDescriptions[m_currGameIndex]);
            m_gameName.text = m_gameDescriptions[m_currGameIndex].GetLocalisedName();
            m_pageIndicator.ShowPage(m_currGameIndex);
        }

        public void OnNextButtonPress()
        {
            int index = m_currGameIndex;

            // Wraps around: with 4 games, next from index 3 gives 0, and prev from index 0 gives
            // 3.
            if (index < m_gameDescriptions.Length - 1)
            {
                index++;
            }
            else
            {
                index = 0;
            }

            MobilePhone.PlaySelectSound();

            ShowGame(index);
        }

        public void OnPrevButtonPress()
        {
            int index = m_currGameIndex;

            if (index > 0)
            {
                index--;
            }
            else
            {
                index = m_gameDescriptions.Length - 1;
            }

            MobilePhone.PlaySelectSound();

            ShowGame(index);
        }

        private void LateUpdate()
        {
            // ShowGame calls ShowPage, which resets the pressed spot to -1, so each press is
            // handled once; a press on the spot already shown is ignored and stays recorded until
            // the next page change.
            int spotPressed = m_pageIndicator.GetLastSpotPressed();

            if (spotPressed != -1 && spotPressed != m_currGameIndex)
            {
                ShowGame(spotPressed);
            }
        }
    }
}
