/*
 * Objective requiring a benchmark run at or above a target score. The target first holds a random
 * count from the descriptor, and ConditionRandomComputer uses it as how many part types to
 * upgrade. DeriveRandomTarget then replaces it with the finished computer's 3DMark score.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class BenchmarkScoreObjective : Objective
{
	public BenchmarkScoreObjective(ObjectiveDesc desc, Job forJob) : base(desc)
	{
		this.m_target = desc.GetTarget();
	}

	public int GetTargetScore()
	{
		return this.m_target;
	}

	public override bool TestInvalid()
	{
		return this.m_target <= 0;
	}

	public override void UnlockReplaceableParts(ComputerSave save)
	{
		base.UnlockReplaceableParts(save, new PartDesc.Type[]
		{
			PartDesc.Type.CPU,
			PartDesc.Type.GPU,
			PartDesc.Type.RAM
		});
	}

	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
	{
		// With no params the choice is between CPU and GPU: m_target 1 drops one of them at
		// random, so only the other is upgraded; GPU upgrades touch only pciSlots[0].
		List<PartDesc.Type> list = (this.m_desc.m_params.Count <= 0) ? base.ChooseRandomTypes(this.m_target, new PartDesc.Type[]
		{
			PartDesc.Type.CPU,
			PartDesc.Type.GPU
		}) : base.ChooseRandomTypes(this.m_target, this.m_desc.m_params);
		foreach (PartDesc.Type type in list)
		{
			if (type == PartDesc.Type.CPU)
			{
				finish.cpuID = RandomJobComputer.Upgrade(finish.cpuID);
			}
			if (type == PartDesc.Type.GPU)
			{
				finish.pciSlots[0] = RandomJobComputer.Upgrade(finish.pciSlots[0]);
			}
		}
	}

	public override void DeriveRandomTarget(ComputerSave finish)
	{
		this.m_target = finish.Get3dMarkScore();
	}

	public override string GetTagContents(Job job)
	{
		return this.m_target.ToString();
	}

	public override bool TestSatisifiedBy(Job job, ComputerSave save)
	{
		// Both the run flag and the score must hold, so a lastBenchMark without ranBenchMark set
		// doesn't pass.
		return save.m_status.lastBenchMark >= this.m_target && save.m_status.ranBenchMark;
	}

	private int m_target;
}
