/*
 * Loads esports game descriptions from a serialized text asset into a dictionary keyed by id, then
 * has each description initialise itself with its key, and serves lookups by id or the full set of
 * values. Initialise must run before GetGame or GetGamesIterator, because the dictionary stays
 * null until then; a missing id logs a warning and returns null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class EsportsGames : MonoBehaviour
    {
        [SerializeField]
        private TextAsset m_eSportsGamesDataFile;

        private Dictionary<string, EsportsGameDesc> m_eSportsGames;

        public Dictionary<string, EsportsGameDesc>.ValueCollection GetGamesIterator()
        {
            return m_eSportsGames.Values;
        }

        public void Initialise()
        {
            m_eSportsGames = HTMLTableReader.GetContents<EsportsGameDesc>(m_eSportsGamesDataFile);

            foreach (var kvp in m_eSportsGames)
            {
                kvp.Value.Initialise(kvp.Key);
            }
        }

        public EsportsGameDesc GetGame(string _id)
        {
            if (!m_eSportsGames.ContainsKey(_id))
            {
                Debug.LogWarning("EsportsGames:GetGame:Unable to find Game for: " + _id);
                return null;
            }
            return m_eSportsGames[_id];
        }
    }
}
