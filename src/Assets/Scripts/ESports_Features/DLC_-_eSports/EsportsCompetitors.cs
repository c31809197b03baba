/*
 * Loads competitor descriptions from a table asset into a dictionary keyed by id, initialises each
 * with its key, and serves lookups by id. It also hands out gift and returned-PC message keys from
 * shuffled lists, drawing without repeats until a list runs out. GetCompetitor finds nothing until
 * Initialise has run.
 */
using System.Collections.Generic;
using Crosstales.ExtensionMethods;
using UnityEngine;

namespace ElraTor
{
    public class EsportsCompetitors : MonoBehaviour
    {
        [SerializeField]
        private TextAsset m_competitorData;

        [SerializeField]
        private int m_numGiftMessages = 10;

        [SerializeField]
        private int m_numReturnedPCMessages = 10;

        private Dictionary<string, EsportsCompetitorDesc> m_competitors = new Dictionary<string, EsportsCompetitorDesc>();

        private List<string> m_shuffledGiftMessages = new List<string>(16);

        private List<string> m_shuffledReturnedPCMessages = new List<string>(16);

        public void Initialise()
        {
            if (m_competitorData == null)
            {
                Debug.LogWarning("EsportsCompetitors:Initialise:No competitor data set");
                return;
            }

            // The reader's dictionary replaces the current one, so a second call reloads rather
            // than merges.
            m_competitors = HTMLTableReader.GetContents<EsportsCompetitorDesc>(m_competitorData);

            foreach (var kvp in m_competitors)
            {
                kvp.Value.Initialise(kvp.Key);
            }
        }

        public EsportsCompetitorDesc GetCompetitor(string _id, bool _showError = true)
        {
            // A null or empty id returns null without a dictionary lookup; pass false to keep the
            // log quiet when probing ids.
            if (string.IsNullOrEmpty(_id) || !m_competitors.ContainsKey(_id))
            {
                if (_showError)
                {
                    Debug.LogWarning("EsportsCompetitors:GetCompetitor:Unable to find Competitor for: " + _id);
                }

                return null;
            }

            return m_competitors[_id];
        }

        public string GetRandomGiftMessage()
        {
            return TakeFromShuffledList(m_shuffledGiftMessages, "Competitor/GENERIC_GIFT_", m_numGiftMessages);
        }

        public string GetRandomReturnedPCMessage()
        {
            return TakeFromShuffledList(m_shuffledReturnedPCMessages, "Competitor/GENERIC_RETURNED_PC_", m_numReturnedPCMessages);
        }

        private static string TakeFromShuffledList(List<string> _shuffled, string _baseLookUp, int _numMessages)
        {
            // Refills only when empty: with 3 messages it adds base+1, base+2 and base+3,
            // shuffles, and the next three calls each take the front key, so none repeats within a
            // round. A count of 0 or less still yields one key.
            if (_shuffled.Count <= 0)
            {
                for (int i = 1; i <= Mathf.Max(1, _numMessages); i++)
                {
                    _shuffled.Add(_baseLookUp + i);
                }

                _shuffled.CTShuffle();
            }

            string msg = _shuffled[0];
            _shuffled.RemoveAt(0);
            return msg;
        }
    }
}
