/*
 * Checks that a job's PC has been returned, which counts as met once the save's status is in
 * delivery; there is no target to set up and no tag text.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;

[System.Serializable]
public class ReturnPCObjective : Objective {
	
	public ReturnPCObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// can be delivered anyway
	}
	
	public override string GetTagContents (Job job)
	{
		return string.Empty;
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		return save.m_status.inDelivery;
	}
}
