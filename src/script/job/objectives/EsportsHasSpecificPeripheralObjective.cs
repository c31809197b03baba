/*
 * Requires the stage bench bound to the owning job to carry one exact peripheral part of a given
 * type. The constructor resolves the type from the first parameter and the part ID from the second
 * parameter list. If either is unusable, it sets m_badSetUp and stops; from then on the
 * description shows a fixed error text and the test always passes.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsHasSpecificPeripheralObjective : Objective
    {
        Job m_ownerJob;
        [NonSerialized] ExtendedWorkStation m_workStation;

        PartDesc.Type m_peripheralType;
        string m_partId;

        /// <summary>
        /// Set only in the constructor, and checked first by both GetDescription and
        /// TestSatisifiedBy.
        /// </summary>
        bool m_badSetUp;

        public EsportsHasSpecificPeripheralObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_ownerJob                      = forJob;

            bool foundPeriphType = false;
            // Check for peripheral type
            for (int i = 0; i < PartDesc.s_typeNames.Length; i++)
            {
                // The type name is compared case-insensitively with PartDesc.s_typeNames, and the
                // matching index is cast straight to PartDesc.Type. The name table and the enum
                // must therefore keep the same order.
                if (string.Equals(desc.m_params[0], PartDesc.s_typeNames[i], StringComparison.OrdinalIgnoreCase))
                {
                    m_peripheralType = (PartDesc.Type)i;
                    foundPeriphType = true;
                    break;
                }
            }
            if (!foundPeriphType)
            {
                Debug.LogWarningFormat("EsportsHasSpecificPeripheralObjective:Unable to match peripheral [{0}] in [{1}]", desc.m_params[0], desc.m_id);
                m_badSetUp = true;
                return;
            }

            // Do not allow multiple strings
            if (desc.m_params2.Count != 1 || string.IsNullOrEmpty(desc.m_params2[0]))
            {
                // Reached when the second parameter list does not hold exactly one non-empty part
                // ID; both zero and several entries lead here.
                Debug.LogErrorFormat("EsportsHasSpecificPeripheralObjective:Incorrect number of parameters for this objective [{0}]", desc.m_id);
                m_badSetUp = true;
                return;
            }

            m_partId = desc.m_params2[0];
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
            if (m_badSetUp)
            {
                return "ESPORTS_DLC_HAS_SPECIFIC_PERIPHERAL HAS ERRORS. MUST FIX";
            }

            const string LOC_KEY = "Objectives/ESPORTS_DLC_HAS_SPECIFIC_PERIPHERAL";
            string peripheralKey = "PeripheralNames/" + m_peripheralType;

            // The part's UI name is inserted directly from the parts database rather than through
            // a localisation key.
            string partName = PartsDatabase.GetDesc(m_partId).m_uiName;

            return string.Format(LOC_KEY.Localized(), peripheralKey.Localized(), partName);
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            if (m_badSetUp)
            {
                Debug.LogWarning("EsportsHasSpecificPeripheralObjective:TestSatisfiedBy:There were setup issues with this objective (check Console) so auto-passing. This needs fixed.");
                return true;
            }

            // Try and find our stage
            ExtendedWorkStation station = SceneOnlySingleton<EsportsStoryDLC>.Instance.FindStageWorkStationForJob(m_ownerJob);
            // Without a stage bench for the job, the objective fails. Otherwise, only the
            // peripheral of the chosen type at that bench is compared with the part ID, by exact
            // match.
            if (station == null)
            {
                return false;
            }

            // Look up the actual peripheral at this bench
            string actualId = station.GetPeripheralID(m_peripheralType);
            // Test ID
            return (actualId == m_partId);
        }
    }
}
