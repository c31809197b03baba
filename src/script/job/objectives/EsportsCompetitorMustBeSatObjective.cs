/*
 * Requires the stage workstation bound to the owning job to be a particular bench, chosen by the
 * target number.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsCompetitorMustBeSatObjective : Objective
    {
        private Job m_ownerJob;
        PerifBenchID m_benchID;

        public EsportsCompetitorMustBeSatObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_ownerJob = forJob;

            // Stage benches start at bench index 5
            int stationNumber = m_desc.GetTarget() - 1;
            // Target numbers count from 1 and map onto bench IDs from 5 upward: target 1 gives
            // bench 5, and target 3 gives bench 7.
            m_benchID = (PerifBenchID)(5 + stationNumber);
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
            const string LOC_KEY = "Objectives/ESPORTS_DLC_MUST_BE_SAT";
            // The description shows the raw target number, not the bench ID.
            return string.Format(LOC_KEY.Localized(), m_desc.GetTarget());
        }
        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            ExtendedWorkStation station = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);
            // If no stage workstation is found for the job, the objective is unmet.
            if (station == null)
            {
                return false;
            }
            return (station.m_benchID == m_benchID);
        }
    }
    
}
