/*
 * Holds a table of cheat-buy entries read from a text asset and keyed by entry id. It answers
 * queries by id, by week, and by team plus week. Initialise must run first. Each list query
 * returns null instead of an empty list when nothing matches, so callers must null-check the
 * result.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElraTor
{
    public class ESportsCheatBuy : MonoBehaviour
    {
        [SerializeField]
        private TextAsset m_CheatBuyFile;

        Dictionary<string, ESportsCheatBuyDesc> m_cheatEntries;

        public void Initialise()
        {
            m_cheatEntries = HTMLTableReader.GetContents<ESportsCheatBuyDesc>(m_CheatBuyFile);
        }

        public ESportsCheatBuyDesc GetCheatBuyEntryFromId(string Id)
        {
            if (m_cheatEntries.ContainsKey(Id))
            {
                return m_cheatEntries[Id];
            }
            
            return null;
        }

        public ESportsCheatBuyDesc GetCheatBuyInTargetWeek(int weekNum, string Id)
        {
            // Returns null both for an unknown id and for a known id in a different week; e.g. an
            // entry with week 3 asked about week 4 gives null.
            ESportsCheatBuyDesc cheatBuy = GetCheatBuyEntryFromId(Id);
            if (cheatBuy == null || cheatBuy.m_weekNum != weekNum)
            {
                return null;
            }

            return cheatBuy;
        }

        public List<ESportsCheatBuyDesc> GetWeekEntriesByWeek(int weekNum, bool showError = true)
        {
            List<ESportsCheatBuyDesc> weekEntries = new List<ESportsCheatBuyDesc>();
            // Scans every entry, and the result order follows dictionary enumeration.
            foreach (var entry in m_cheatEntries)
            {
                if (entry.Value.m_weekNum == weekNum)
                {
                    weekEntries.Add(entry.Value);
                }
            }

            if (weekEntries.Count == 0)
            {
                return null;
            }
            
            return weekEntries;
        }

        public List<ESportsCheatBuyDesc> GetWeekEntriesByTeam(string teamId, int weekNum, bool showError = true)
        {
            List<ESportsCheatBuyDesc> weekEntries = new List<ESportsCheatBuyDesc>();
            foreach (var entry in m_cheatEntries)
            {
                // The team id comparison uses string equality, so it is exact and case-sensitive.
                if (entry.Value.m_teamId == teamId && entry.Value.m_weekNum == weekNum)
                {
                    weekEntries.Add(entry.Value);
                }
            }

            if (weekEntries.Count == 0)
            {
                return null;
            }
            
            return weekEntries;
        }
    }
}
