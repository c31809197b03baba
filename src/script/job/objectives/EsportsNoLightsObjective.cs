/*
 * Passes when every colour-changeable light on a booted computer has its effect turned off and its
 * colour black. Lights that cannot change colour are ignored, and every part on the computer is
 * unlocked for the job.
 */
using System;
using UnityEngine;

namespace ElraTor
{
    [System.Serializable]
    public class EsportsNoLightsObjective : Objective
    {
        public EsportsNoLightsObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return string.Empty;
        }

        /// <summary>
        /// A colour counts as black when no channel exceeds 0.01. For example, (0.005, 0, 0.01) is
        /// black and (0.02, 0, 0) is not.
        /// </summary>
        static bool IsBlack(ColorSerializable _colour)
        {
            if (_colour.m_r > 0.01f ||
                _colour.m_g > 0.01f ||
                _colour.m_b > 0.01f)
            {
                return false;
            }
            return true;
        }
        
        public override void UnlockReplaceableParts(ComputerSave save)
        {
            foreach (PartInstance part in save.GetAllParts())
            {
                part.UnlockJob();
            }
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            // Need bios
            if (save.m_status.bootedToOS == false)
            {
                // Without booting to the OS, the LED configuration is not checked and the
                // objective fails.
                return false;
            }

            // Starts true, so a booted computer with no changeable lights passes.
            bool computerHasNoValidLights = true;
            // Pull out our saved lights
            foreach (string lightName in save.m_software.m_LEDConfig.GetLights())
            {
                foreach (LEDConfig light in save.m_software.m_LEDConfig.GetConfig(lightName))
                {
                    // Not the device we're concerned about. Continue
                    if (light.m_allowChangeColour == false)
                    {
                        continue;
                    }

                    // Check the essentials - effect must be off and colour must be black
                    if (light.m_effect != LEDEffect.OFF)
                    {
                        computerHasNoValidLights = false;
                    }
                    if (IsBlack(light.m_colour) == false)
                    {
                        computerHasNoValidLights = false;
                    }
                    if (computerHasNoValidLights == false)
                    {
                        // The break leaves only the inner loop; later lights are still visited,
                        // but the flag never returns to true.
                        break;
                    }
                }
            }

            return computerHasNoValidLights;
        }
    }
}
