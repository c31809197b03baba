/*
 * Sets up and checks a job where one installed part is broken and must be replaced with one at
 * least as good. ConditionComputer finds the installed part of the parsed type, falling back to
 * related types. It marks that part broken and records its id, the count of comparable parts and,
 * for RAM or storage, the capacity. TestSatisifiedBy and InstalledInferiorPart compare a later
 * save against those recorded values. Until ConditionComputer has found a part, m_refPart stays
 * null and any save counts as satisfied.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;
using System.Linq;

[System.Serializable]
public class ReplacePartObjective : Objective {
	
	/// <summary>
	/// Starts as the type parsed from the objective's single parameter; ConditionComputer
	/// overwrites it with the type of the part actually found, for example WATER_COOLED_GPU for a
	/// GPU objective.
	/// </summary>
	PartDesc.Type m_partType;
	string m_refPart;
	/// <summary>
	/// Counted after the reference part is marked broken, without checking activity, so it includes
	/// that part: one GPU of quality 5 gives 1, and the test then needs exactly one active matching
	/// part of quality 5 or more.
	/// </summary>
	int m_totalPartsOfType;
	
	/// <summary>
	/// Only set for RAM or storage types, from the computer's totals at conditioning time.
	/// </summary>
	int m_refGB;
	int m_minRamRating;

	public ReplacePartObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		// The parameter string is looked up in PartDesc.s_typeNames; the error callback supplies
		// an empty string.
		m_partType = (PartDesc.Type)HTMLTableReader.GetEnumFromString(delegate { return string.Empty; }, PartDesc.s_typeNames, m_desc.GetSingleParam(forJob, ref m_invalid));
	}
	
	public override string GetObjParam() {
		return m_partType.ToString();
	}
	public override string EliminateDupeParam() {
		return m_partType.ToString();
	}
	public override void UnlockReplaceableParts(ComputerSave save){
		UnlockReplaceableParts(save, new PartDesc.Type[] {m_partType});
	}
	
	// determine the part currently installed, so that the target can be slightly better
	public override void ConditionComputer(ComputerSave save) {
		PartInstance part = save.GetPart(m_partType);

		// Fallbacks when nothing of the exact type is fitted: air cooler to liquid cooler, GPU to
		// water-cooled GPU, HDD to SSD and then M.2.
		if(part == null) {
			if(m_partType == PartDesc.Type.AIR_COOLER) {
				part = save.GetPart(PartDesc.Type.LIQUID_COOLER);
			} else if(m_partType == PartDesc.Type.GPU) {
				part = save.GetPart(PartDesc.Type.WATER_COOLED_GPU);
			} else if(m_partType == PartDesc.Type.HDD) {
				part = save.GetPart(PartDesc.Type.SSD);
				if(part == null) {
					part = save.GetPart(PartDesc.Type.M2);
				}
			}
		}
		
		if(part != null) {
			// Later checks use the found part's own type, so an HDD objective conditioned on an
			// SSD-only computer tests storage as an SSD.
			m_partType = part.GetPart().m_type;
			if(m_partType == PartDesc.Type.RAM) {
				m_refGB = save.GetRAM();
				m_minRamRating = save.GetMinRAMRating();
			} else if(Enumerable.Contains(PartDesc.s_storageTypes, m_partType)) {
				m_refGB = save.GetStorage();
			}
			
			// Breaking happens before the count below, which is why the broken part is part of
			// m_totalPartsOfType.
			part.SetBroken();
			
			m_refPart = part.GetPartId();
			m_totalPartsOfType = save.GetAllParts().Count(x => x.GetPart().m_type == m_partType && x.GetPart().GetQuality() >= part.GetPart().GetQuality());
		}
		
		// The base step runs only after the reference fields are set.
		base.ConditionComputer(save);
	}
	/// <summary>
	/// If the finish computer lacks the part, its caseID is cleared; otherwise the part is swapped
	/// for a new instance built from the same id.
	/// </summary>
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		PartInstance part = finish.GetPart(m_partType);
		
		if(part == null) {
			finish.caseID = null;
		} else {
			finish.ReplacePart(part, new PartInstance(part.GetPartId()));
		}
	}
	/// <summary>
	/// Uses m_partType as updated by ConditionComputer, so a GPU objective that fell back to a
	/// water-cooled GPU reports true.
	/// </summary>
	public override bool StartWaterCooled() {
		return Enumerable.Contains(PartDesc.s_waterCoolingTypes, m_partType);
	}
	public override string GetTagContents (Job job)
	{
		return ("PartTypes/" + PartDesc.s_typeNames[(int)m_partType]).Localized();
	}
	
	// test for satisified by a change of slot type, or quality value of a current slot, even the same part
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		if(m_refPart == null) {
			// no target part exists, so any state will count
			return true;
		}
		
		if(m_partType == PartDesc.Type.RAM) {
			// RAM still counts
			return save.GetRAM() >= m_refGB && save.GetMinRAMRating() >= m_minRamRating;
		} else if(Enumerable.Contains(PartDesc.s_storageTypes, m_partType)) {
			// drives still count
			return save.GetStorage() >= m_refGB;
		} else {
			// The count must equal m_totalPartsOfType exactly: with a total of 2, two active parts
			// of high enough quality pass, while one or three fail.
			PartDesc refPart = PartsDatabase.GetDesc(m_refPart, null);
			
			return save.GetAllParts().Count(x => x != null 
				&& x.IsActive() 
				&& x.GetPart().MatchForUpgrade(refPart.m_type) 
				&& x.GetPart().GetQuality() >= refPart.GetQuality()
			) == m_totalPartsOfType;
		}
	}
	
	// is there a worse version installed, if any type
	public override PartDesc.Type InstalledInferiorPart(ComputerSave save, Job job) {
		if(IsSatisified()) {
			return PartDesc.Type.COUNT;
		}
		if (m_partType == PartDesc.Type.RAM) {
			return save.GetRAM() < m_refGB ? PartDesc.Type.COUNT : m_partType;
		} else if(Enumerable.Contains(PartDesc.s_storageTypes, m_partType)) {
			return PartDesc.Type.COUNT;
		}
		
		// Counts active parts of the type now, against all parts of that type in the job's start
		// computer.
		int activeCount = save.GetAllParts().Count(x => 
			x.IsActive() 
			&& x.GetPart().m_type == m_partType
		);
		int start = job.GetStartComputer().GetAllParts().Count(x => 
			x.GetPart().m_type == m_partType
		);
		// The type is reported only when the start computer had some of it and the active count
		// matches; for example, 1 at start and 1 active gives the type, and 0 at start gives
		// COUNT.
		return start == 0 || activeCount != start ? PartDesc.Type.COUNT : m_partType;
	}
}
