/*
 * Checks how many installed parts come from one manufacturer; a target of 0 means the build must
 * contain none of that brand. The manufacturer is read through GetSingleParam, and every part on
 * the computer is unlocked for the job.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsAtLeastXBrandPartsObjective : Objective
    {
        private string m_manufacturer;      
        private int m_numParts; 

        public EsportsAtLeastXBrandPartsObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            // The base m_invalid flag is passed by reference to the parameter lookup.
            m_manufacturer = desc.GetSingleParam(forJob, ref m_invalid);
            // We can have 0 parts.
            m_numParts = desc.GetTarget();
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            foreach (PartInstance install in save.GetAllParts())
            {
                install.UnlockJob();
            }
        }

        public override string GetDescription(Job job)
        {
            // More descriptive 
            if (m_numParts == 0)
            {
                const string KEY_NONE = "Objectives/ESPORTS_DLC_X_BRAND_PARTS_NONE";
                string none = m_manufacturer;
                return string.Format(KEY_NONE.Localized(), none);
            }

            const string KEY = "Objectives/ESPORTS_DLC_X_BRAND_PARTS_MIN";
            string name = m_manufacturer;
            return string.Format(KEY.Localized(), m_numParts, name);
        }

        /// <summary>
        /// The manufacturer match is exact string equality on each part's m_manufacturer. With a
        /// target of 2, three matching parts pass. With a target of 0, a single matching part fails
        /// the objective.
        /// </summary>
        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Pull out our installed parts
            IEnumerable<PartInstance> brandParts = save.GetAllParts().Where(x => (m_manufacturer == x.GetPart().m_manufacturer));
            PartInstance[] partInstances = brandParts.ToArray();

            if (m_numParts == 0)
            {
                return partInstances.Length == 0;
            }

            // How many parts do we have?
            return (partInstances.Length >= m_numParts);
        }
    }
}
