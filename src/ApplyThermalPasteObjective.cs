/*
 * Objective met once thermal paste is applied. ConditionComputer clears the flag on the save, so
 * the test stays false until paste is applied again.
 */
using System;

[Serializable]
public class ApplyThermalPasteObjective : Objective
{
	public ApplyThermalPasteObjective(ObjectiveDesc desc, Job forJob) : base(desc)
	{
	}

	public override void ConditionComputer(ComputerSave save)
	{
		save.thermalPasteApplied = false;
	}

	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
	{
	}

	public override string GetTagContents(Job job)
	{
		return string.Empty;
	}

	public override bool TestSatisifiedBy(Job job, ComputerSave save)
	{
		return save.thermalPasteApplied;
	}
}
