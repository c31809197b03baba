/*
 * Highlights one spot in a row of page spots and records the last spot pressed so a list can poll
 * it.
 */
namespace ElraTor
{
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class MobilePhoneAppPageIndicator : MonoBehaviour
    {
        [SerializeField]
        private GameObject[] m_highlightSpots;

        /// <summary>
        /// -1 means no press is pending; ShowPage resets it, so a press is consumed once the owner
        /// changes page.
        /// </summary>
        private int m_lastSpotPressed = -1;

        public int GetLastSpotPressed()
        {
            return m_lastSpotPressed;
        }

        public void ShowPage(int _page)
        {
            m_lastSpotPressed = -1;

            for (int i = 0; i < m_highlightSpots.Length; i++)
            {
                // A page outside the spot range leaves every spot unhighlighted.
                m_highlightSpots[i].SetActive(i == _page);
            }
        }

        public void SetSpotPressed(int _index)
        {
            m_lastSpotPressed = _index;
        }
    }
}
