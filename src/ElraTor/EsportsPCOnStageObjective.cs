/*
 * An objective met when the job's stage workstation holds a running computer that has booted to
 * its operating system. TestSatisifiedBy finds the workstation through the scene's esports story
 * singleton on every check and fails at the first missing condition. Conditioning and tag text do
 * nothing.
 */
using System;


using UnityEngine;

namespace ElraTor
{
    [Serializable]
    public class EsportsPCOnStageObjective : Objective
    {

        Job m_ownerJob;

        [NonSerialized]
        ExtendedWorkStation m_extendedWorkStation;

        /// <summary>
        /// The owning job is kept so each test looks up the same job's stage workstation.
        /// </summary>
        public EsportsPCOnStageObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_ownerJob = forJob;
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
            //don't condition
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            ExtendedWorkStation extendedWorkstation = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);

            //did we find a workstation?
            if (extendedWorkstation == null)
            {
                return false;
            }

            //workstation  must esports arena table
            if (!extendedWorkstation.IsEsportsArenaTable())
            {
                return false;
            }

            // The case is read from the workstation's slot, not from the save, while the boot flag
            // comes from the save passed in.
            Case currentCase = extendedWorkstation.m_slot.GetCaseInSlot();

            //If there is something in the slot...
            if (currentCase && currentCase.IsRunning())
            {
                //Has the system booted to the OS
                if (!save.m_status.bootedToOS)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }
    }
}
