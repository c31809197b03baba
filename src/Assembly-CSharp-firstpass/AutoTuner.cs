/*
 * Tunes a computer's BIOS settings by greedy hill climbing on its 3DMark score, and does nothing
 * unless the save has all its parts. Tune drops the stored BIOS config, fetches one through
 * GetBiosConfig, turns XMP off if it is set, and then calls Step until no candidate helps. Each
 * Step tries a +1 change on every candidate setting through Get3DMark, which applies the change,
 * raises voltages, scores it and then undoes it. Step then applies the single best change for
 * real. All work mutates save.m_biosConfig in place, so the steps must run one after another on
 * the same config.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

internal class AutoTuner
{
	public AutoTuner()
	{
	}

	public static void Tune(ComputerSave save, bool includeCPU, bool includeGPU)
	{
		bool missingParts = !save.HasAllParts(null);
		if (!missingParts)
		{
			save.m_biosConfig = null;
			save.GetBiosConfig();
			bool xmp = save.m_biosConfig.m_xmp;
			if (xmp)
			{
				save.m_biosConfig.ChangeXMP(-1);
			}
			bool isLoop;
			// Step returns true only after applying a change that strictly raised the score, so
			// the loop ends on the first pass where no candidate beats the current score.
			do
			{
				isLoop = AutoTuner.Step(save, includeCPU, includeGPU);
			}
			while (isLoop);
		}
	}

	/// <summary>
	/// The baseline is the current score, and a candidate wins only if it is strictly higher, so on
	/// a tie the earlier candidate from Functions is kept. For example, with a baseline of 5000, a
	/// CPU multiplier score of 5100 and a GPU clock score of 5300, the GPU clock step is applied.
	/// </summary>
	private static bool Step(ComputerSave save, bool includeCPU, bool includeGPU)
	{
		int bestScore = save.Get3dMarkScore();
		Action<BiosConfig, int> bestFn = null;
		foreach (Action<BiosConfig, int> candidateFn in AutoTuner.Functions(includeCPU, includeGPU))
		{
			int score = AutoTuner.Get3DMark(save, candidateFn);
			bool isBetter = score > bestScore;
			if (isBetter)
			{
				bestScore = score;
				bestFn = candidateFn;
			}
		}
		bool noneBetter = bestFn == null;
		bool result;
		if (noneBetter)
		{
			result = false;
		}
		else
		{
			// Get3DMark restored the voltages after its trial, so FixVoltage must run again here
			// to give the winning change the voltage it needs.
			bestFn(save.m_biosConfig, 1);
			AutoTuner.FixVoltage(save);
			result = true;
		}
		return result;
	}

	/// <summary>
	/// The setters are yielded lazily in a fixed order: CPU multiplier, RAM clock and base clock,
	/// then GPU clock and GPU memory clock. If both flags are false, nothing is yielded and Step
	/// returns false at once.
	/// </summary>
	private static IEnumerable<Action<BiosConfig, int>> Functions(bool includeCPU, bool includeGPU)
	{
		bool includeCPU2 = includeCPU;
		if (includeCPU2)
		{
			yield return delegate(BiosConfig config, int delta)
			{
				config.ChangeCPUMultiplier(delta);
			};
			yield return delegate(BiosConfig config, int delta)
			{
				config.ChangeRAMClock(delta);
			};
			yield return delegate(BiosConfig config, int delta)
			{
				config.ChangeBaseClock(delta);
			};
		}
		bool includeGPU2 = includeGPU;
		if (includeGPU2)
		{
			yield return delegate(BiosConfig config, int delta)
			{
				config.ChangeGPUClock(delta);
			};
			yield return delegate(BiosConfig config, int delta)
			{
				config.ChangeGPUMemClock(delta);
			};
		}
		yield break;
	}

	/// <summary>
	/// The three voltages are saved first because FixVoltage only ever raises them; the -1 call
	/// alone would leave them raised.
	/// </summary>
	private static int Get3DMark(ComputerSave save, Action<BiosConfig, int> changeFn)
	{
		float cpuVoltage = save.m_biosConfig.m_cpuVoltage;
		float ramVoltage = save.m_biosConfig.m_RAMVoltage;
		int gpuVoltagePercent = save.m_biosConfig.m_gpuVoltagePercent;
		changeFn(save.m_biosConfig, 1);
		AutoTuner.FixVoltage(save);
		// A trial fails if any voltage exceeds a part's maximum or the save reports itself outside
		// its limits. Its score of -1 then stays below any baseline of zero or more.
		bool isInvalid = !AutoTuner.TestVoltage(save) || !save.IsWithinLimits(null);
		int result;
		if (isInvalid)
		{
			result = -1;
		}
		else
		{
			result = save.Get3dMarkScore();
		}
		changeFn(save.m_biosConfig, -1);
		save.m_biosConfig.m_cpuVoltage = cpuVoltage;
		save.m_biosConfig.m_RAMVoltage = ramVoltage;
		save.m_biosConfig.m_gpuVoltagePercent = gpuVoltagePercent;
		return result;
	}

	/// <summary>
	/// Each voltage is raised to at least what the current settings require. CPU and RAM voltages
	/// go up one step at a time, stopping at the requirement or at the global cap. The GPU percent
	/// becomes the largest rounded-up boost needed by any occupied PCI slot and is never lowered.
	/// For example, 110 with a required 112.3 becomes 113.
	/// </summary>
	private static void FixVoltage(ComputerSave save)
	{
		while (save.m_biosConfig.m_cpuVoltage < save.GetCPUVoltageRequirement() && save.m_biosConfig.m_cpuVoltage < OverclockConstants.s_cpuvmax)
		{
			save.m_biosConfig.ChangeCPUVoltage(1);
		}
		while (save.m_biosConfig.m_RAMVoltage < save.GetRAMVoltageRequirement(0) && save.m_biosConfig.m_RAMVoltage < OverclockConstants.s_memoryvmax)
		{
			save.m_biosConfig.ChangeRAMVoltage(1);
		}
		foreach (PartInstance partInstance in save.pciSlots)
		{
			bool isEmpty = partInstance == null;
			if (!isEmpty)
			{
				save.m_biosConfig.m_gpuVoltagePercent = Mathf.Max(save.m_biosConfig.m_gpuVoltagePercent, Mathf.CeilToInt(save.GetGPUVoltageBoostRequired(partInstance)));
			}
		}
	}

	/// <summary>
	/// The global cap in FixVoltage can still sit above a specific CPU's or RAM stick's maximum, so
	/// these per-part checks reject such configs. Every installed RAM stick must tolerate the
	/// shared RAM voltage.
	/// </summary>
	private static bool TestVoltage(ComputerSave save)
	{
		bool cpuOverVoltage = save.m_biosConfig.m_cpuVoltage > save.cpuID.GetMaxVoltage();
		bool result;
		if (cpuOverVoltage)
		{
			result = false;
		}
		else
		{
			foreach (PartInstance partInstance in save.ramSlots)
			{
				bool isEmpty = partInstance == null;
				if (!isEmpty)
				{
					bool ramOverVoltage = save.m_biosConfig.m_RAMVoltage > partInstance.GetMaxVoltage();
					if (ramOverVoltage)
					{
						return false;
					}
				}
			}
			// The GPU limit is a fixed 200 percent: a value of 200 passes and 201 fails.
			bool gpuOverVoltage = save.m_biosConfig.m_gpuVoltagePercent > 200;
			if (gpuOverVoltage)
			{
				result = false;
			}
			else
			{
				result = true;
			}
		}
		return result;
	}
}
