/*
 * Objective met when every part the job reports as new passes IsNew; with no new parts the Any
 * test is false, so it counts as met.
 */
using System;
using System.Linq;

[Serializable]
public class AllNewPartsObjective : Objective
{
	public AllNewPartsObjective(ObjectiveDesc desc, Job forJob) : base(desc)
	{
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
		return !job.GetNewParts().Any((PartInstance x) => !x.IsNew());
	}
}
