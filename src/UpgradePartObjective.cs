/*
 * Requires a part type to be improved over what the computer had when it was conditioned.
 * ConditionComputer records the reference part id and, for RAM or storage, the capacity.
 * TestSatisifiedBy then demands strictly more capacity. For other types, it asks the save whether
 * the reference part has been upgraded, given the best shop-available part of the same type.
 * Random jobs instead upgrade the finish computer's part of that type.
 */
using System.Xml.Serialization;
using UnityEngine;
using I2.Loc;
using System;
using System.Linq;

[System.Serializable]
public class UpgradePartObjective : Objective {
	
	PartDesc.Type m_partType;
	string m_refPart;
	int m_refGB;
	int m_minRamRating;

	/// <summary>
	/// Not serialized, so after loading it is found again on the next test.
	/// </summary>
	[NonSerialized]
	PartDesc m_bestPart;
	
	public UpgradePartObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		m_partType = (PartDesc.Type)HTMLTableReader.GetEnumFromString(delegate { return string.Empty; }, PartDesc.s_typeNames, desc.GetSingleParam(forJob, ref m_invalid));
	}
	public override string EliminateDupeParam() {
		return PartDesc.s_typeNames[(int)m_partType];
	}
	public override void UnlockReplaceableParts(ComputerSave save){
		UnlockReplaceableParts(save, new PartDesc.Type[] {m_partType});
	}
	
	// determine the part currently installed, so that the target can be slightly better
	public override void ConditionComputer(ComputerSave save) {
		PartInstance part = save.GetPart(m_partType);
		
		// fallback to SSD and/or M.2?
		if(part == null && m_partType == PartDesc.Type.HDD) {
			m_partType = PartDesc.Type.SSD;
			part = save.GetPart(m_partType);
			if(part == null) {
				m_partType = PartDesc.Type.M2;
				part = save.GetPart(m_partType);
			}
		}
		
		// fallback to liquid-cooled gpu?
		if(part == null && m_partType == PartDesc.Type.GPU) {
			// Unlike storage, the GPU fallback changes only the part, and m_partType stays GPU.
			part = save.GetPart(PartDesc.Type.WATER_COOLED_GPU);
		}
		
		m_refPart = part == null ? null : part.GetPartId();
		if(m_partType == PartDesc.Type.RAM) {
			m_refGB = save.GetRAM();
			m_minRamRating = save.GetMinRAMRating();
		} else if(Enumerable.Contains(PartDesc.s_storageTypes, m_partType)) {
			m_refGB = save.GetStorage();
		}
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		finish.SetPart(m_partType, RandomJobComputer.Upgrade(finish.GetPart(m_partType)));
	}
	public override string GetTagContents (Job job)
	{
		return ("PartTypes/" + m_partType).Localized();
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		if(m_partType == PartDesc.Type.RAM) {
			// Both checks are strict: an 8 GB reference needs more than 8 GB and a higher minimum
			// RAM rating.
			return save.GetRAM() > m_refGB && save.GetMinRAMRating() > m_minRamRating;
		} else if(Enumerable.Contains(PartDesc.s_storageTypes, m_partType)) {
			return save.GetStorage() > m_refGB;
		} else {
			TryPatchRefPart(save);
			if(m_bestPart == null) {
				// Relies on m_refPart having been set by ConditionComputer or by the patch above.
				PartDesc.Type refPartType = PartsDatabase.GetPartFromID(m_refPart).m_type;
				// Picks the highest-quality part of the same type that the career reports as
				// available in the shop; FirstOrDefault leaves it null when none is.
				m_bestPart = PartsDatabase.GetAllParts().Where(x => x.m_type == refPartType && CareerStatus.Get().IsAvailableInShop(x)).OrderByDescending(x => x.GetQuality()).FirstOrDefault();
			}
			return save.IsUpgraded(m_refPart, m_bestPart);
		}
	}
	
	private void TryPatchRefPart(ComputerSave save) {
		// Only a GPU objective with no recorded part is patched, using a water-cooled GPU from the
		// current save.
		if(m_refPart == null && m_partType == PartDesc.Type.GPU) {
			// to catch the case where the tutorial job is done with a water cooled GPU
			PartInstance part = save.GetPart(PartDesc.Type.WATER_COOLED_GPU);
			m_refPart = part == null ? null : part.GetPartId();
		}
	}
}
