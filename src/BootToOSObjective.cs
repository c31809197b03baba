/*
 * Objective met when the computer's status reports it booted to the OS; it conditions nothing and
 * has no tag text.
 */
using System;

[Serializable]
public class BootToOSObjective : Objective
{
	public BootToOSObjective(ObjectiveDesc desc, Job forJob) : base(desc)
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
		return save.m_status.bootedToOS;
	}
}
