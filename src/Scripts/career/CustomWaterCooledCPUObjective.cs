/*
 * Asks for a custom water loop on the CPU, the GPU or both, chosen by the objective type. For
 * random jobs it fits a reservoir in the finished build's case and completes a loop through the
 * chosen parts. Whenever that cannot be done it clears the finished case. The test needs coolant
 * in every loop plus the matching water-cooled parts.
 */
using System.Linq;
using System.Collections.Generic;

[System.Serializable]
public class CustomWaterCooledCPUObjective : Objective
{
	public CustomWaterCooledCPUObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
    }

    private bool IsGPUType
    {
        // True for the GPU-only and combined types.
        get { return m_desc.m_type == Objective.Type.CWC_CPU_AND_GPU || m_desc.m_type == Objective.Type.CWC_GPU; }
    }

    private bool IsCPUType
    {
        get { return m_desc.m_type == Objective.Type.CWC_CPU_AND_GPU || m_desc.m_type == Objective.Type.CWC_CPU; }
    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        // Case fans are always unlocked; GPUs and CPU coolers only when their part is to be
        // water-cooled.
        List<PartDesc.Type> types = new List<PartDesc.Type> { 
            PartDesc.Type.CASE_FAN
        };

        if (IsGPUType)
        {
            types.Add(PartDesc.Type.GPU);
        }

        if (IsCPUType)
        {
            types.Add(PartDesc.Type.AIR_COOLER);
            types.Add(PartDesc.Type.LIQUID_COOLER);
        }

        UnlockReplaceableParts(save, types.ToArray());
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        // A build that already has a CPU block, or has no case, is not used: the case is cleared.
        if (finish.GetPart(PartDesc.Type.CPU_BLOCK) != null || finish.caseID == null)
        {
            finish.caseID = null;
            return;
        }

        // The case prefab supplies the reservoir slots used below.
        Case cse = PartsDatabase.GetPrefab(finish.caseID.GetPart()).GetComponent<Case>();
        PartInstance reservoir = RandomJobComputer.GetPart(finish, PartDesc.Type.RESERVOIR);
        if ((cse.reservoirSlots.Length == 0) || (reservoir == null))
        {
            finish.caseID = null;
            return;
        }

        RandomJobComputer.InstallReservoir(reservoir, finish, cse);
        // Clears the case if the loop through the chosen CPU and/or GPU cannot be completed.
        if (!RandomJobComputer.FinishLoop(finish, reservoir, cse, IsCPUType, IsGPUType))
        {
            finish.caseID = null;
        }
    }

    public override string GetTagContents(Job job)
    {
        return string.Empty;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // Any loop without coolant fails every type.
        if (save.m_loops.Any(x => string.IsNullOrEmpty(x.m_coolant)))
        {
            return false;
        }
        switch (m_desc.m_type)
        {
            case Type.CWC_CPU:
                return save.GetPart(PartDesc.Type.CPU_BLOCK) != null;
            case Type.CWC_GPU:
                return save.GetPart(PartDesc.Type.WATER_COOLED_GPU) != null;
            case Type.CWC_CPU_AND_GPU:
                return (save.GetPart(PartDesc.Type.CPU_BLOCK) != null) &&
                    (save.GetPart(PartDesc.Type.WATER_COOLED_GPU) != null);
            // Other objective types never pass.
            default: return false;
        }
    }
}
