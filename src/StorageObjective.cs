/*
 * Requires total storage in GB to reach a target, read from the description or, for random jobs,
 * taken by DeriveRandomTarget from the finish computer. ConditionRandomComputer upgrades each
 * drive of that finish computer.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;

[System.Serializable]
public class StorageObjective : Objective {
	int m_target;

	public StorageObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		m_target = desc.GetTarget();
	}
	
	public override void UnlockReplaceableParts(ComputerSave save) {
		UnlockReplaceableParts(save, new PartDesc.Type[] {PartDesc.Type.HDD, PartDesc.Type.SSD, PartDesc.Type.M2});
	}

	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// Empty (null) slots are skipped; each filled slot is replaced with the result of
		// RandomJobComputer.Upgrade.
		for(int i = 0; i < finish.storageSlots.Length; ++i) {
			if(finish.storageSlots[i] != null) {
				finish.storageSlots[i] = RandomJobComputer.Upgrade(finish.storageSlots[i]);
			}
		}
	}
	public override void DeriveRandomTarget(ComputerSave finish) {
		m_target = finish.GetStorage();
	}
	
	public override string GetTagContents (Job job)
	{
		return m_target.ToGB();
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		// An at-least comparison, so matching the target exactly passes.
		return save.GetStorage() >= m_target;
	}
}
