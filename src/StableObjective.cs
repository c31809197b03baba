/*
 * Checks stability: the goal is met when neither the CPU-load nor the GPU-load failure estimate
 * reports an emergency shutdown.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;

[System.Serializable]
public class StableObjective : Objective {
	public StableObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// not potential for crashing is built into the computerSave's benchmark process
	}
	
	public override string GetTagContents (Job job)
	{
		return string.Empty;
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		EmergencyShutdownReason reason;
		// Only the out reason is used and the returned time is ignored; the GPU estimate runs only
		// if the CPU one reports no shutdown.
		save.GetTimeToFailureUnderCPULoad(out reason);
		if(reason != EmergencyShutdownReason.NO_SHUTDOWN) {
			return false;
		}
		save.GetTimeToFailureUnderGPULoad(out reason);
		if(reason != EmergencyShutdownReason.NO_SHUTDOWN) {
			return false;
		}
		return true;
	}
}
