using System;
using System.Linq;
using UnityEngine;

namespace ElraTor
{
    /// <summary>
    /// The target speed is the BIOS speed plus a percentage of the remaining headroom up to the
    /// part's maximum.
    /// </summary>
    [System.Serializable]
    public class EsportsObjectiveOverclockPercentMaximum : OverclockObjective
    {
        float m_targetMultiplier;
        public EsportsObjectiveOverclockPercentMaximum(ObjectiveDesc desc, Job forJob) : base(desc, forJob)
        {
            // Target is a value of 0 to 100 percent
            m_targetMultiplier = desc.GetTarget() / 100.0f;
        }

        public override void UnlockReplaceableParts(ComputerSave save)
        {
            base.UnlockReplaceableParts(save);
        }

        protected override int CalculateTargetCPUSpeed(ComputerSave _computer, float _targetMultiplier)
        {
            // Have we not got a CPU?
            if (_computer.cpuID == null)
            {
                Debug.LogWarning("EsportsObjectiveOverclockPercentMaximum:No CPU found. This should never happen in the real game, probably the result of jumping ahead in time");
                // With no CPU, the target is 0.
                return 0;
            }

            PartDescCPU cpuInfo = _computer.cpuID.GetPart() as PartDescCPU;

            // We need the user to overclock the part if default CPU speed < max CPU speed
            // Max < Min = Overclocking
            // Max > Min = Downclocking (not supported currently as a quest, but bog standard config optionPERIPHERAL)
            int defaultCpuSpeed = _computer.GetBiosConfig().GetCPUSpeed();
            int trueMaxSpeed = cpuInfo.m_maxFreqMhz;
            // How much we need to actually add to our bios settings
            int shortfall = trueMaxSpeed - defaultCpuSpeed;

            // Let's lock out negative values (underclocking). This would require a different objective in the future.
            shortfall = Mathf.Max(0, shortfall);

            // For example, BIOS 3000, max 4000 and 50% give 500, so the target is 3500. The cast
            // truncates fractions.
            int targetCpuSpeed = (int)(shortfall * _targetMultiplier);
            // Add back the baseline back.
            targetCpuSpeed += defaultCpuSpeed;

            return targetCpuSpeed;
        }

        protected override int CalculateTargetGPUSpeed(ComputerSave _computer, float _targetMultiplier)
        {
            // Have we not got a GPU?
            PartInstance discreteGpu = _computer.GetGPU(); // We can't use GPUid as that tells us if either iGPU or discrete GPU overrides are set.
            if (discreteGpu != null)
            {
                PartDescGPU gpuInfo = discreteGpu.GetPart() as PartDescGPU;
                if (gpuInfo != null)
                {
                    // We need the user to overclock the part if default CPU speed < max CPU speed
                    // Max < Min = Overclocking
                    // Max > Min = Downclocking (not supported currently as a quest, but bog standard config option PERIPHERAL)
                    int defaultGpuSpeed = _computer.GetBiosConfig().m_gpuClock;
                    int trueMaxSpeed = gpuInfo.m_maxCoreClockFreq;
                    int shortfall = trueMaxSpeed - defaultGpuSpeed;

                    // Let's lock out negative values (underclocking). This would require a different objective in the future.
                    shortfall = Mathf.Max(0, shortfall);

                    int targetGpuSpeed = (int)(shortfall * _targetMultiplier);
                    // Add back the baseline back.
                    targetGpuSpeed += defaultGpuSpeed;

                    return targetGpuSpeed;
                }
            }
            // With no discrete GPU or GPU descriptor, the target is 0.
            Debug.LogError("EsportsObjectiveOverclockPercentMaximum:CalculateTargetGPUSpeed:Unable to find a GPU, is there a ReplaceGPU objective too? " + m_ownerJob.GetDesc().m_id);
            return 0;
        }

        /// <summary>
        /// The target is fixed from the computer's BIOS settings at finalise time. Later BIOS
        /// changes don't move it.
        /// </summary>
        public override void FinaliseObjective()
        {
            ComputerSave save = m_ownerJob.GetComputer();
            if (save == null)
            {
                Debug.LogErrorFormat("EsportsObjectiveOverclockPercentMaximum:FinaliseObjectve:Unable to find a computer for [{0}], this objective will not work correctly. ", m_ownerJob.GetId());
                // A zero target is used when the job has no computer.
                m_targetClockspeed = 0;
                return;
            }
            m_targetClockspeed = IsForCPU(this) ? CalculateTargetCPUSpeed(save, m_targetMultiplier) : CalculateTargetGPUSpeed(save, m_targetMultiplier);
        }
    }
}
