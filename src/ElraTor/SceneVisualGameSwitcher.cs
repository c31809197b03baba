/*
 * Shows the one of five game-specific objects whose slot matches a game's ID, and hides the rest.
 * SetGame first deactivates all five, then activates the object for the ID "GAME_1" to "GAME_5",
 * ignoring case. A null game leaves all five hidden, and so does an unknown ID, which also logs a
 * warning. All five fields must be assigned, since each one is deactivated unconditionally.
 */
using UnityEngine;

namespace ElraTor
{
    public class SceneVisualGameSwitcher : MonoBehaviour
    {
        [SerializeField]
        private GameObject m_game1 = null;
        [SerializeField]
        private GameObject m_game2 = null;
        [SerializeField]
        private GameObject m_game3 = null;
        [SerializeField]
        private GameObject m_game4 = null;
        [SerializeField]
        private GameObject m_game5 = null;

        public void SetGame(EsportsGameDesc _game)
        {
            // Deactivating everything first means an earlier game's object never stays visible
            // next to the new one.
            m_game1.SetActive(false);
            m_game2.SetActive(false);
            m_game3.SetActive(false);
            m_game4.SetActive(false);
            m_game5.SetActive(false);
            if (_game != null)
            {
                if (_game.ID.Equals("GAME_1", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    m_game1.SetActive(true);
                }
                else if (_game.ID.Equals("GAME_2", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    m_game2.SetActive(true);
                }
                else if (_game.ID.Equals("GAME_3", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    m_game3.SetActive(true);
                }
                else if (_game.ID.Equals("GAME_4", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    m_game4.SetActive(true);
                }
                else if (_game.ID.Equals("GAME_5", System.StringComparison.InvariantCultureIgnoreCase))
                {
                    m_game5.SetActive(true);
                }
                else
                {
                    Debug.LogWarning("SceneVisualGameSwitcher:Unable to match Game ID: " + _game.ID);
                }
            }
        }
    }
}
