/*
 * Describes one program's hardware requirements at one tier, filled from a table row by
 * ImportProp. Assess checks a computer against each category in turn and stops at the first
 * failure. GetNeedsText and GetGotText give the required and the installed values for display side
 * by side.
 */
using UnityEngine;
using System;

public class ProgramRequirementsDesc : HTMLTableReadable {

	public string m_name;
	public bool m_isGame;
	
	public Type m_type;
	
	public int m_ram;
	public int m_storage;
	
	/// <summary>
	/// Set from the Level column, then adjusted by Percent Through, which reads m_name and this
	/// value, so those columns must be imported first.
	/// </summary>
	public int m_kudosUnlock;
	
	public PartDescCPU m_cpu;
	public PartDescGPU m_gpu;
	
	public string m_uiName {
		get {
			return ("WillItRun/" + m_name).Localized();
		}
	}
	
	public enum Category {
		RAM,
		VRAM,
		Storage,
		CPU,
		GPU,
		NUM
	}
	
	public enum Type {
		min,
		rec,
		x4k
	}

	/// <summary>
	/// Returns false for an unrecognised column name, and true once a known one is stored.
	/// </summary>
	public bool ImportProp (string name, string value, GetString errorStack)
	{
		switch(name) {
			
		case "Name"					: m_name = value; break;
		case "Is Game"				: m_isGame = HTMLTableReader.GetBoolFromString(errorStack, value); break;
		case "Type"					: m_type = (Type)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(Type)), value); break;
		case "Level"				: m_kudosUnlock = HTMLTableReader.GetIntFromString(errorStack, value); break;
		case "Percent Through"		: m_kudosUnlock = LevelProgression.GetPercentThroughLevel(errorStack, m_name, m_kudosUnlock, value); break;
		case "RAM (GB)"				: m_ram = HTMLTableReader.GetIntFromString(errorStack, value); break;
		case "Storage (GB)"			: m_storage = HTMLTableReader.GetIntFromString(errorStack, value); break;
		// The as cast leaves the field null when the named part is not a CPU description; the GPU
		// case below works the same way.
		case "CPU"					: m_cpu = PartsDatabase.GetDesc(value, errorStack) as PartDescCPU; break;
		case "GPU"					: m_gpu = PartsDatabase.GetDesc(value, errorStack) as PartDescGPU; break;
			
		default:
			return false;
		}
		return true;
	}
	
	public bool Assess(ComputerSave comp) {
		// Walks the categories in enum order from RAM to GPU; NUM only ends the loop.
		for(var cat = Category.RAM; cat < Category.NUM; ++cat) {
			if(!Assess(comp, cat)) return false;
		}
		return true;
	}
	
	public bool Assess(ComputerSave comp, Category cat) {
		switch(cat) {
			
		case Category.RAM:		return comp.GetRAM() >= m_ram;
		// There is no VRAM column; the requirement is the required GPU's m_vramGb.
		case Category.VRAM:		return comp.GetVRAM() >= m_gpu.m_vramGb;
		case Category.Storage:	return comp.GetStorage() >= m_storage;
		// A missing or inactive CPU fails; otherwise the two CPUs' Test() scores are compared.
		case Category.CPU:		return comp.cpuID != null && comp.cpuID.IsActive() ? (comp.cpuID.GetPart() as PartDescCPU).Test() >= m_cpu.Test() : false;
		// Compares the computer's 3DMark GPU score (argument 1) against the required GPU's Test()
		// score.
		case Category.GPU:		return comp.Get3dMarkGPUTestScore(1) >= m_gpu.Test();
			
		default:	return false;
		}
	}
	
	public string GetNeedsText(Category cat) {
		switch(cat) {
		case Category.RAM:		return m_ram.ToGB();
		case Category.VRAM:		return m_gpu.m_vramGb.ToGB();
		case Category.Storage:	return m_storage.ToGB();
		case Category.CPU:		return m_cpu.m_uiName;
		case Category.GPU:		return m_gpu.m_uiName;
		default:				return string.Empty;
		}
	}
	public string GetGotText(ComputerSave comp, Category cat) {
		switch(cat) {
		case Category.RAM:		return comp.GetRAM().ToGB();
		case Category.VRAM:		return comp.GetVRAM().ToGB();
		case Category.Storage:	return comp.GetStorage().ToGB();
		// Shows MISSING_PART only when no CPU is fitted; an inactive CPU still shows its name.
		case Category.CPU:		return comp.cpuID == null ? I2.Loc.ScriptLocalization.WillItRun.MISSING_PART : comp.cpuID.GetPart().m_uiName;
		case Category.GPU:		return comp.GetGPU() == null ? I2.Loc.ScriptLocalization.WillItRun.MISSING_PART : comp.GetGPU().GetPart().m_uiName;
		default:				return string.Empty;
		}
	}
}
