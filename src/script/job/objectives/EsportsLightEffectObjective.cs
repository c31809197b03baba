/*
 * Checks the computer's LED configuration for lights running a given effect, requiring either a
 * minimum count of them or all of them. The first parameter names the effect, or "ANY" to count
 * every light whatever its effect. The target gives the minimum count, with -1 meaning every light
 * must match. The computer must have booted to its operating system before any light is counted.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsLightEffectObjective : Objective
    {
        // If set, this is a shorthand for "ANY" lights which is less accurate version of STATIC at the moment.
        bool                                m_anyType;

        /// <summary>
        /// COUNT marks that no effect was chosen; it stays so for "ANY" and for an unrecognised
        /// name.
        /// </summary>
        LEDEffect                           m_targetEffect      = LEDEffect.COUNT;
        /// <summary>
        /// The value -1, whether from this default or from the target, asks for all lights to match
        /// rather than a minimum count.
        /// </summary>
        int                                 m_minLights         = -1;

        public EsportsLightEffectObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            if (string.Equals(desc.m_params[0], "STATIC", StringComparison.OrdinalIgnoreCase))
            {
                m_targetEffect = LEDEffect.STATIC;
            }
            else if (string.Equals(desc.m_params[0], "BREATHE", StringComparison.OrdinalIgnoreCase))
            {
                m_targetEffect = LEDEffect.BREATHE;
            }
            else if (string.Equals(desc.m_params[0], "FLASH", StringComparison.OrdinalIgnoreCase))
            {
                m_targetEffect = LEDEffect.FLASH;
            }
            else if (string.Equals(desc.m_params[0], "RAINBOW", StringComparison.OrdinalIgnoreCase))
            {
                m_targetEffect = LEDEffect.RAINBOW;
            }
            else if (string.Equals(desc.m_params[0], "RAMP", StringComparison.OrdinalIgnoreCase))
            {
                m_targetEffect = LEDEffect.RAMP;
            }
            else if (string.Equals(desc.m_params[0], "ANY", StringComparison.OrdinalIgnoreCase))
            {
                m_anyType = true;
            }
            else
            {
                // The objective is still created, with m_targetEffect left at COUNT.
                Debug.LogWarningFormat("EsportsLightEffectObjective:Unknown effect [{0}] in [{1}]", desc.m_params[0], desc.m_id);
            }

            m_minLights = desc.GetTarget();
            // Someone tried to get all lights in any state
            if (m_anyType && m_minLights == -1)
            {
                Debug.LogWarningFormat("EsportsLightEffectObjective:It does not make sense to ask for ALL lights to be ANY type [{0}]", desc.m_id);
            }
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            foreach (PartInstance part in save.GetAllParts())
            {
                part.UnlockJob();
            }
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        public override string GetDescription(Job job)
        {
            string description;
            if (m_anyType)
            {
                // Eg. 3 lights in any mode
                const string ANY_KEY = "Objectives/ESPORTS_DLC_LIGHTING_EFFECT_ANY";
                description = string.Format(ANY_KEY.Localized(), m_minLights);
                return description;
            }

            // Eg 3 lights in static mode
            string effectText = "Lighting/" + m_targetEffect;
            // The all-lights key carries only the effect name, while the minimum key carries the
            // count before the effect name.
            if (m_minLights == -1)
            {
                const string ALL_KEY = "Objectives/ESPORTS_DLC_LIGHTING_EFFECT_ALL";
                description = string.Format(ALL_KEY.Localized(), effectText.Localized());
            }
            else
            {
                const string MIN_KEY = "Objectives/ESPORTS_DLC_LIGHTING_EFFECT_MIN";
                description = string.Format(MIN_KEY.Localized(), m_minLights, effectText.Localized());
            }
            return description;

        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Need bios
            if (save.m_status.bootedToOS == false)
            {
                // An unbooted computer fails before its LED configuration is read.
                return false;
            }

            // Counting is per LEDConfig entry, so one named light with several configs contributes
            // several entries.
            int numberMatched = 0;
            bool allLightsMatch = true;
            // Pull out our saved lights
            foreach (string lightName in save.m_software.m_LEDConfig.GetLights())
            {
                foreach (LEDConfig light in save.m_software.m_LEDConfig.GetConfig(lightName))
                {
                    // With m_anyType set, every entry matches, so allLightsMatch stays true.
                    if (light.m_effect == m_targetEffect || m_anyType)
                    {
                        // This is what we are after
                        numberMatched++;
                    }
                    else
                    {
                        allLightsMatch = false;
                    }
                }
            }

            // In all-lights mode the count is ignored; with no lights at all, this returns true.
            if (m_minLights == -1)
            {
                return allLightsMatch;
            }

            // For example, four static entries and one flashing entry pass a target of 3 as a
            // minimum, but with a target of -1 the flashing entry fails the objective.
            if (numberMatched >= m_minLights)
            {
                return true;
            }

            return false;
        }
    }
}
