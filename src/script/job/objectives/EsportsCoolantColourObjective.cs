/*
 * Passes when any water loop on the computer holds coolant whose colour string exactly equals the
 * colour parameter. The tag shows that colour's localised cable name.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsCoolantColourObjective : Objective
    {
        private string m_colour;

        public EsportsCoolantColourObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_colour = desc.GetSingleParam(forJob);
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            // The colour is localised through the same "Cables/" key prefix that the coloured
            // cable objective uses.
            return ("Cables/" + m_colour).Localized();
        }

        // This overriden function tests for straight colour matching and not Coolant types (i.e. Hydro).
        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Iterate through our loops
            foreach (WaterLoopSave loop in save.m_loops)
            {
                // Loops without coolant are skipped, and the first matching loop ends the search
                // with success. A computer with no loops fails.
                if (!string.IsNullOrEmpty(loop.m_coolant))
                {
                    PartDescCoolant coolant = (PartsDatabase.GetDesc(loop.m_coolant) as PartDescCoolant);
                    if (coolant.m_colour == m_colour)
                    {
                        return true;
                    }
                }
            }

            return false;
        }
    }
}
