using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;

[System.Serializable]
public class RunScanObjective : Objective {
	public RunScanObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
	}
	public override void ConditionComputer(ComputerSave save)
	{
		PartInstance boot = save.GetBiosConfig().GetBootDrive();
		if(boot != null && boot.m_software != null) {
			// The boot drive's software gets flagged for a scan. With no boot drive or no
			// software, nothing is flagged.
			boot.m_software.m_needsScan = true;
		}
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// there is no target, but the return objective will be no TRUE so this wont matter
		// as only THIRD party diagnostics are offered
	}
	
	public override string GetTagContents (Job job)
	{
		return string.Empty;
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		PartInstance boot = save.GetBiosConfig().GetBootDrive();
		// Fails with no boot drive or no software, so a machine that was never flagged cannot
		// pass.
		return boot != null && boot.m_software != null && !boot.m_software.m_needsScan;
	}
}
