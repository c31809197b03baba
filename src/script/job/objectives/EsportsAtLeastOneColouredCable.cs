/*
 * Checks a saved computer for enough player-chosen cables of a required colour, taking the colour
 * and the count from the objective's description. The colour parameter may hold several options
 * separated by '/', or the word "Any". The test counts the matching cables and compares the total
 * with the target quantity.
 */
using System;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsAtLeastOneColouredCable : Objective
    {
        private string m_colour;
        private int m_quantity = 1;

        public EsportsAtLeastOneColouredCable(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            // Colour we need
            m_colour = desc.GetSingleParam(forJob);

            // Number of cables of that colour we need
            m_quantity = desc.GetTarget();
            // A target of zero or below is raised to 1, so the objective always asks for at least
            // one cable.
            if (m_quantity <= 0)
            {
                m_quantity = 1;
            }
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            const string LOC_KEY = "Objectives/ESPORTS_AT_LEAST_ONE_COLOURED_CABLE";
            string quantityStr = m_quantity.ToString();
            string coloringStr = "Cables/" + m_colour;
            return string.Format(LOC_KEY.Localized(), quantityStr, coloringStr.Localized());
        }

        /// <summary>
        /// Cables not flagged as player choice are never counted. For example, with "Red/Blue" and
        /// a quantity of 2, one red and one blue player cable give a total of 2 and pass.
        /// </summary>
        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Seperate our potential chosen colours.
            string[] colours = m_colour.Split('/');

            int totalFound = 0;
            // Parse the current save to see if we have the colour we require.
            foreach (ComputerSave.CableSave cable in save.cablesInstalled)
            {
                // Is this a player choice cable?
                if (cable.m_playerChoice)
                {
                    PartDescCable cableDesc = (PartsDatabase.GetDesc(cable.m_desc) as PartDescCable);
                    // "Any" is compared with the whole parameter, so it only applies when it
                    // stands alone. In that case every player-choice cable counts.
                    if (m_colour == "Any")
                    {
                        totalFound++;
                    }
                    else
                    {
                        foreach (string colour in colours)
                        {
                            // Matching tests whether the cable's colour contains the option as a
                            // substring, not whether the two are equal.
                            if (cableDesc.m_colour.Contains(colour))
                            {
                                // We found a single cable with the correct colour.
                                totalFound++;
                            }
                        }
                    }
                }
            }
            if (totalFound < m_quantity)
            {
                return false;
            }

            return true;
        }
    }
}
