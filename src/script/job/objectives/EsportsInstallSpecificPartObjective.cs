using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsInstallSpecificPartObjective : InstallPartObjective
    {
        public EsportsInstallSpecificPartObjective(ObjectiveDesc desc, Job forJob) : base(desc, forJob)
        {
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        /// <summary>
        /// The count of m_partId must reach m_numberToInstall, and extra copies still pass. For
        /// example, with a target of 2, installing 3 passes.
        /// </summary>
        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Empty save (where we need to install a part) will always be zero.
            int numParts = save.GetNumberInstalled(m_partId);
            return (numParts >= m_numberToInstall);
        }
    }

}
