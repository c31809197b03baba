/*
 * Caps a job's spending: the goal is met while the summed budget value of the job's new parts
 * stays at or under the limit read from the description. The description's first slot shows the
 * limit as cash and the second shows the running invoice total.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;
using System.Linq;

[System.Serializable]
public class SpendLessThanObjective : Objective {
	
	int m_limit;

	public SpendLessThanObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		m_limit = desc.GetTarget();
	}

	private int GetInvoiceValue(Job job) {
		return job.GetNewParts().Sum(x => x.GetBudgetValue());
	}

	// special override of GetDescription to include invoice
	public override string GetDescription(Job job) {
		// The localized template is expected to take two placeholders, filled with the limit and
		// the invoice total.
		string desc = ("Objectives/" + m_type).Localized();
		string output = string.Format(desc, GetTagContents(job), GetObjectivePostText(job));
		return output;
	}
	public override string GetObjectivePostText (Job job)
	{
		return GetInvoiceValue(job).ToCash();
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// the player cannot sell parts, so nothing to do here
	}
	
	public override string GetTagContents (Job job)
	{
		return m_limit.ToCash();
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		// Reaching the limit still passes: with a limit of 500, parts summing to 500 succeed and
		// 501 fail.
		return GetInvoiceValue(job) <= m_limit;
	}
}
