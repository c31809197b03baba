/*
 * An objective met when the computer has run OCCT and its CPU temperature under load stays below
 * its shutdown temperature; 90 under load against a shutdown of 100 passes, and equal values fail.
 */
using System;


namespace ElraTor
{
    [Serializable]
    public class EsportsRunOCCTWithoutThrottle : Objective
    {
        public EsportsRunOCCTWithoutThrottle(ObjectiveDesc desc, Job forJob) : base(desc)
        {
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
            // Nothing to do
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            return save.GetCPULoadInternalTemp() < save.GetCPUShutdownTemp() && save.m_status.ranOCCT;
        }
    }
}
