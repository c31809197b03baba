using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsCleanLiquidObjective : Objective
    {
        private Job m_ownerJob;
        /// <summary>
        /// This stays false until a station exists and the spill has been placed, so the spill is
        /// created only once per objective.
        /// </summary>
        private bool m_createdSpill = false;

        public EsportsCleanLiquidObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            // The job is not fully instantiated when this constructor is called
            // So we need to store the job ref so that FinaliseObjective has the job
            m_ownerJob = forJob;
        }
        
        public override void FinaliseObjective()
        {
            base.FinaliseObjective();
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override void Tick()
        {
            base.Tick();

            // Create our spill once
            if (!m_createdSpill)
            {
                // Try and find the stage our job is bound to.
                ExtendedWorkStation station = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);
                // If the station isn't available yet, returning leaves the flag false, and a later
                // Tick tries again.
                if (station == null)
                {
                    return;
                }
                // Small spill
                station.CreateCleanableObject(1);
                m_createdSpill = true;
            }
            
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Before the spill exists the stage looks clean, so that state must not count as done.
            if (m_createdSpill == false)
            {
                return false;
            }

            EsportsStoryDLC instance = SceneOnlySingleton<EsportsStoryDLC>.Instance;

            // Find our specific stage so we can check the cleaning state
            ExtendedWorkStation station = instance.FindStageWorkStationForJob(m_ownerJob);
            if (station != null)
            {
                // Is our stage clean?
                if (station.IsObjectCleanedUp())
                {
                    return true;
                }
            }
            // This runs on every failing test, including when no station is found, so the tutorial
            // popup trigger fires repeatedly while the stage is dirty.
            instance.Onboarding.TriggerMessage(OnboardingManager.OnboardingMessages.TUTORIAL_POPUP_CLEANINGJOB);
            return false;
        }
    }
}
