/*
 * An objective met when the computer contains at least one part of a set type made by a set
 * manufacturer. The constructor reads the type and manufacturer from the objective description.
 * The description text is built from localisation keys using both values, and unlocking of
 * replaceable parts is limited to that type.
 */
using System;

using System.Linq;

using UnityEngine;
using UnityEngine.UI;

namespace ElraTor
{
    [Serializable]
    public class EsportsPartMustBeBrandObjective : Objective
    {
        string m_manufacturer;
        PartDesc.Type m_partType;
        // Params:
        // 0 = Part Type e.g. CPU,  Cooler, GPU
        // 1 = Manufacturer e.g. AMD
        public EsportsPartMustBeBrandObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            // Each parameter list must hold exactly one entry; on failure the constructor logs and
            // returns, leaving the type at its default and the manufacturer null.
            if (desc.m_params == null || desc.m_params.Count != 1)
            {
                Debug.LogError("EsportsPartMustBeBrandObjective:First parameter must be a Part Type: " + desc.m_id);
                return;
            }

            if (desc.m_params2 == null || desc.m_params2.Count != 1)
            {
                Debug.LogError("EsportsPartMustBeBrandObjective:Second parameter must be a Manufacturer: " + desc.m_id);
                return;
            }

            string type = desc.m_params[0];
            m_partType = (PartDesc.Type)HTMLTableReader.GetEnumFromString(() => string.Empty, PartDesc.s_typeNames, m_desc.GetSingleParam(forJob, ref m_invalid));
            m_manufacturer = desc.m_params2[0];
            // The upper-cased value forms the Manufacturers/ key in GetDescription, so amd becomes
            // Manufacturers/AMD; the test compares ignoring case either way.
            m_manufacturer = m_manufacturer.ToUpper();
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
            // Nothing to do
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            UnlockReplaceableParts(save, m_partType);
        }

        public override string GetDescription(Job job)
        {
            string objectiveString = "Objectives/ESPORTS_DLC_PART_MUST_BE_BRAND";
            string brandString = "Manufacturers/" + m_manufacturer;
            string partTypeString = "PartTypes/" + PartDesc.s_typeNames[(int)m_partType];
            string combinedMessage = string.Format(StringExt.Localized(objectiveString), StringExt.Localized(partTypeString), StringExt.Localized(brandString));

            return combinedMessage;
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Filters all parts to the objective's type, then succeeds on the first whose
            // manufacturer matches; with no parts of that type the result is false.
            PartInstance[] allParts = save.GetAllParts().Where(x => x.GetPart().m_type == m_partType).ToArray();

            foreach (PartInstance part in allParts)
            {
                if (string.Equals(part.GetPart().m_manufacturer, m_manufacturer, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
