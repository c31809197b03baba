/*
 * Requires a number of parts from one manufacturer to be newly fitted, counting save parts that
 * are absent from the job's start computer. Random jobs choose the manufacturer from a part added
 * to the finish computer. The post text shows progress as current/required when more than one part
 * is needed, using the count left by the last test.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;
using System.Linq;

[System.Serializable]
public class UseBrandObjective : Objective {
	string m_manufacturer;
	int m_numberOfParts;
	int m_currentCount;

	public UseBrandObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		m_manufacturer = desc.GetSingleParam(forJob, ref m_invalid);
		m_numberOfParts = desc.GetTarget();
		// A target of 0 becomes 1, so a single part suffices.
		if(m_numberOfParts == 0) {
			m_numberOfParts = 1;
		}
	}

	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// select a new part, at random
		PartInstance[] startParts = start.GetAllParts().ToArray();
		// Candidates are parts in the finish computer that are not in the start computer and come
		// from an official manufacturer; with none, the finish computer's caseID is cleared.
		PartInstance[] partsToChooseFrom = finish.GetAllParts().Where(x => !startParts.Contains(x) && x.GetPart().IsOfficialManufacturer()).ToArray();
		if(partsToChooseFrom.Length > 0) {
			m_manufacturer = partsToChooseFrom.ChooseRandom().GetPart().m_manufacturer;
		} else {
			finish.caseID = null;
		}
	}
	
	public override string GetTagContents (Job job)
	{
		if(GameController.IsEsportsDLC()) {
			// With the esports DLC, the upper-cased manufacturer is used as a localization key;
			// otherwise the raw name is shown.
			string key = ("Manufacturers/" + m_manufacturer.ToUpper());
			return key.Localized();
		}
		return m_manufacturer;
	}
	public override string GetObjectivePostText(Job job) {
		return m_numberOfParts <= 1 ? string.Empty : string.Format(" ({0}/{1})", m_currentCount, m_numberOfParts);
	}
	
	// make sure the job is for the RIGHT ONE, accounting for SWAPS and duplicate entries
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		var beforeParts = job.GetStartComputer().GetAllParts();
		var partsToCheck = save.GetAllParts().Where(x => !beforeParts.Contains(x));
		// Stores the count as a side effect for GetObjectivePostText: needing 2 with one new
		// matching part shows " (1/2)" and fails.
		m_currentCount = partsToCheck.Count(x => m_manufacturer == x.GetPart().m_manufacturer);
		return m_currentCount >= m_numberOfParts;
	}
}
