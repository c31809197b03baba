/*
 * Objective met when the computer has an active all-in-one water cooler. It unlocks cooling parts
 * for replacement. On a random job it either clears the finished build's case ID at once, or swaps
 * the CPU cooler for a liquid cooler.
 */
using System;

[Serializable]
public class AIOWaterCooledObjective : Objective
{
	public AIOWaterCooledObjective(ObjectiveDesc desc, Job forJob) : base(desc)
	{
	}

	public override void UnlockReplaceableParts(ComputerSave save)
	{
		base.UnlockReplaceableParts(save, new PartDesc.Type[]
		{
			PartDesc.Type.AIR_COOLER,
			PartDesc.Type.CASE_FAN
		});
		// With the DLC flag set, a second pass also covers the custom-loop parts; it repeats the
		// first two types.
		if (GameController.IsElratorDLC())
		{
			base.UnlockReplaceableParts(save, new PartDesc.Type[]
			{
				PartDesc.Type.AIR_COOLER,
				PartDesc.Type.CASE_FAN,
				PartDesc.Type.CPU_BLOCK,
				PartDesc.Type.RADIATOR,
				PartDesc.Type.RESERVOIR,
				PartDesc.Type.WATER_COOLED_GPU
			});
		}
	}

	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
	{
		if (finish.GetActiveAIOWaterCooler() != null)
		{
			finish.caseID = null;
			return;
		}
		finish.cpuCoolerID = null;
		PartInstance part = RandomJobComputer.GetPart(finish, PartDesc.Type.LIQUID_COOLER);
		// If no liquid cooler is found, or it can't be installed into the finish case's Case
		// component, caseID is cleared just as in the early exit.
		if (part == null || !finish.InstallWaterCooler(part, PartsDatabase.GetPrefab(finish.caseID.GetPart()).GetComponent<Case>()))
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
		return save.GetActiveAIOWaterCooler() != null;
	}
}
