/*
 * Checks that a benchmark has been run, which counts as met once the save's status records it;
 * random computers need no setup and the tag text is empty.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;

[System.Serializable]
public class RunBenchmarkObjective : Objective {
	public RunBenchmarkObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
	}
	public override void UnlockReplaceableParts(ComputerSave save) {
		// Makes the PSU and all cooler types replaceable for this job through the base overload
		// that takes a type list.
		UnlockReplaceableParts(save, new PartDesc.Type[] {PartDesc.Type.PSU, PartDesc.Type.AIR_COOLER, PartDesc.Type.LIQUID_COOLER, PartDesc.Type.CASE_FAN});
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// the objective is it has been run after all events, so nothing to do
	}
	
	public override string GetTagContents (Job job)
	{
		return string.Empty;
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		return save.m_status.ranBenchMark;
	}
}
