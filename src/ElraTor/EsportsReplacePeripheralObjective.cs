/*
 * An objective that hides one peripheral at the job's stage workstation and is met when the player
 * brings it back, with monitors handled by watching for a swap. The constructor turns the first
 * parameter into a part type. The first Tick that finds the workstation hides the peripheral,
 * records the monitor slot and clears its changed flag, and later Ticks watch that flag for
 * monitors. TestSatisifiedBy reads either the recorded swap state or whether the peripheral is
 * visible again.
 */
using System;


using UnityEngine;

namespace ElraTor
{
    [Serializable]
    public class EsportsReplacePeripheralObjective : Objective
    {
        Job m_ownerJob;
        PartDesc.Type m_peripheralType;
        MonitorPerifSlot m_monitorSlot;
        bool m_monitorSwapped;
        bool m_doneSetUp;
        // Params:
        // 0 = Part type (e.g Headset, Monitor)
        public EsportsReplacePeripheralObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_ownerJob = forJob;

            bool foundIndex = false;
            // Matches the parameter against the type name table ignoring case and uses the index
            // as the enum value; with no match the type stays at its default and only a warning is
            // logged.
            for (int i = 0; i < PartDesc.s_typeNames.Length; i++)
            {
                if(string.Equals(desc.m_params[0], PartDesc.s_typeNames[i], StringComparison.OrdinalIgnoreCase))
                {
                    m_peripheralType = (PartDesc.Type)i;
                    foundIndex = true;
                    break;
                }
            }
            if (!foundIndex)
            {
                Debug.LogWarningFormat("EsportsReplacePeripheralObjective:Unable to match peripheral [{0}] in [{1}]", desc.m_params[0], desc.m_id);
            }
        }

        public override void FinaliseObjective()
        {
            base.FinaliseObjective();
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
            // Nothing to do
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            string replaceString = "Objectives/ESPORTS_DLC_REPLACE_PERIPHERAL";
            string peripheralTypeString = "PeripheralNames/" + m_peripheralType;
            string combinedMessage = string.Format(StringExt.Localized(replaceString), StringExt.Localized(peripheralTypeString));
            return combinedMessage;
        }

        public override void Tick()
        {
            base.Tick();

            //Hides it set up...as soon as the objective is drawn...or more specifcally the first tick
            if(m_doneSetUp == false)
            {
                // If the workstation is not found, setup is not marked done, so the next Tick
                // tries again.
                ExtendedWorkStation extendedWorkstation = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);

                //did we find a workstation?
                if (extendedWorkstation == null)
                {
                    if (EsportsStoryDLC.ShouldShowAllErrors())
                    {
                        Debug.LogError("EsportsReplacePeripheralObjective:Unable to find workstation, check for PC errors/warnings in the console: " + m_ownerJob.GetDesc().m_id);
                    }
                    return;
                }

                extendedWorkstation.HidePerhipheral(m_peripheralType);
                // The monitor slot is recorded for every peripheral type, though only the monitor
                // case reads it later.
                m_monitorSlot = extendedWorkstation.GetPeripheralSlot(PartDesc.Type.Monitors) as MonitorPerifSlot;
                if (m_monitorSlot == null)
                {
                    Debug.LogError("EsportsReplacePeripheralObjective:Unable to find a monitor in the slot, objective will not work.");
                }
                else
                {
                    m_monitorSlot.ResetMonitorChangedFlag();
                }

                m_doneSetUp = true;
            }
            else
            {
                //special case for monitors...we need to watch for a swap
                if (m_peripheralType == PartDesc.Type.Monitors)
                {
                    //it should still be there...as it's the monitor
                    if (m_monitorSlot == null)
                    {
                        // A missing monitor slot counts as swapped, which TestSatisifiedBy then
                        // reports as met.
                        m_monitorSwapped = true;
                        return;
                    }

                    // Only a change from not swapped to swapped shows the display, so it is turned
                    // on once per swap rather than on every Tick.
                    bool oldMonitorFlag = m_monitorSwapped;
                    m_monitorSwapped = m_monitorSlot.GetMonitorChangedFlag();
                    //if we have a change in state then show the display
                    if (m_monitorSwapped && m_monitorSwapped != oldMonitorFlag)
                    {
                        ExtendedWorkStation extendedWorkstation = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);
                        if (extendedWorkstation != null)
                        {
                            extendedWorkstation.ShowDisplayOnMonitor(true);
                        }
                    }
                }
            }
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            ExtendedWorkStation extendedWorkstation = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);

            //did we find a workstation?
            if (extendedWorkstation == null)
            {
                return false;
            }

            //monitors need special care
            if(m_peripheralType == PartDesc.Type.Monitors)
            {
                // Monitors rely on the state tracked in Tick, so before setup or any swap this is
                // false.
                return m_monitorSwapped;
            }

            // Other peripherals count as replaced once the workstation shows them as visible
            // again.
            if (extendedWorkstation.IsPeripheralVisible(m_peripheralType))
            {
                return true;
            }

            return false;
        }
    }
}
