/*
 * An objective that strips every part of one type from a computer and is met once the computer
 * again holds at least a target number of parts of that type. ConditionComputer removes the parts
 * through RemovePartsFromSave, which is public and static. The description switches to a plural
 * text when more than one part is needed.
 */
using System;
using System.Collections.Generic;

using System.Linq;

using UnityEngine;

namespace ElraTor
{
    [Serializable]
    public class EsportsReplaceMissingPartObjective : Objective
    {
        int m_quantity = 1;
        PartDesc.Type m_partType;
        // Params:
        // 0 = Part type (e.g. Cooler)
        public EsportsReplaceMissingPartObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            string objectiveId = desc.m_params[0];
            m_partType = (PartDesc.Type)HTMLTableReader.GetEnumFromString(() => string.Empty, PartDesc.s_typeNames, m_desc.GetSingleParam(forJob, ref m_invalid));
            // A target of 0 is raised to 1, so the objective always asks for at least one part.
            m_quantity = desc.GetTarget();
            
            if (m_quantity == 0)
            {
                m_quantity = 1;
            }
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
            // Nothing to do
        }

        public static void RemovePartsFromSave(ComputerSave _save, PartDesc.Type _partType)
        {
            // Each case clears the save's storage for that type: most slot arrays are replaced
            // with empty arrays, single-part ids are set to null, and case fan slots are nulled in
            // place so the array keeps its length.
            switch (_partType)
            {
                case PartDesc.Type.GPU:
                    _save.pciSlots = new PartInstance[0];
                    break;
                case PartDesc.Type.HDD:
                    _save.m2Slots = new PartInstance[0];
                    _save.storageSlots = new PartInstance[0];
                    break;
                case PartDesc.Type.CPU:
                    _save.cpuID = null;
                    break;
                case PartDesc.Type.CASE_FAN:
                    for (int i = 0; i < _save.caseFanSlots.Length; i++)
                    {
                        _save.caseFanSlots[i] = null;
                    }
                    break;
                case PartDesc.Type.PSU:
                    _save.psuID = null;
                    break;
                case PartDesc.Type.RAM:
                    _save.ramSlots = new PartInstance[0];
                    break;
                case PartDesc.Type.AIR_COOLER:
                    // Removing the air cooler also clears the applied thermal paste flag.
                    _save.thermalPasteApplied = false;
                    _save.cpuCoolerID = null;
                    break;
                default:
                    Debug.LogWarningFormat("EsportsReplaceMissingPartObjective:Unsupported Part Type [{0}], speak to Sam and he will add this.", _partType);
                    break;
            }
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            UnlockReplaceableParts(save, m_partType);
        }

        /// <summary>
        /// Remove required part from the save
        /// </summary>
        /// <param name="save">computer save to condition</param>
        public override void ConditionComputer(ComputerSave save)
        {
            RemovePartsFromSave(save, m_partType);
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            string replaceString = "Objectives/ESPORTS_DLC_REPLACE_MISSING_PART";
            string partTypeString = "PartTypes/" + PartDesc.s_typeNames[(int)m_partType];
            string combinedMessage = string.Format(StringExt.Localized(replaceString), StringExt.Localized(partTypeString));

            // For more than one part the plural text takes the count first; a target of 3 passes 3
            // and then the part type name.
            if(m_quantity > 1)
            {
                replaceString = "Objectives/ESPORTS_DLC_REPLACE_MISSING_PARTS";
                string grammarFix = StringExt.Localized(replaceString);
                combinedMessage = string.Format(grammarFix, m_quantity, StringExt.Localized(partTypeString));
            }

            return combinedMessage;
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Counts the parts of the type and compares the count with the target; a target of 2
            // with one RAM stick present is not met.
            IEnumerable<PartInstance> allParts = save.GetAllParts().Where(x => x.GetPart().m_type == m_partType);
            int partCount = 0;
            foreach(PartInstance part in allParts)
            {
                partCount++;
            }
            if (partCount >= m_quantity)
            {
                return true;
            }
            return false;
        }
    }
}
