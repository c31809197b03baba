/*
 * Describes one cheat-buy row, filled column by column through ImportProp with an id, a team id, a
 * week number and a list of part ids.
 */
using System.Collections.Generic;

namespace ElraTor
{
    public class ESportsCheatBuyDesc : HTMLTableReadable
    {
        // Data
        public string m_id;
        public string m_teamId;
        public int m_weekNum;
        public List<string> m_parts = new List<string>();

        /// <summary>
        /// Returns true for a recognised column name and false for a null or unknown name. Each
        /// Part column appends rather than overwrites, so a row with three Part columns yields
        /// three part ids.
        /// </summary>
        public bool ImportProp(string name, string value, GetString errorStack)
        {
            if (name != null)
            {
                switch (name)
                {
                    case "Id":
                        m_id = value;
                        return true;
                    case "Team":
                        m_teamId = value;
                        return true;
                    case "Week":
                        m_weekNum = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case "Part":
                        m_parts.Add(value);
                        return true;
                    default:
                        break;
                }
            }

            return false;
        }
    }
}
