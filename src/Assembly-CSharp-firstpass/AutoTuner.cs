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
		bool flag = !save.HasAllParts(null);
		if (!flag)
		{
			save.m_biosConfig = null;
			save.GetBiosConfig();
			bool xmp = save.m_biosConfig.m_xmp;
			if (xmp)
			{
				save.m_biosConfig.ChangeXMP(-1);
			}
			bool isLoop;
			do
			{
				isLoop = AutoTuner.Step(save, includeCPU, includeGPU);
			}
			while (isLoop);
		}
	}

	private static bool Step(ComputerSave save, bool includeCPU, bool includeGPU)
	{
		int num = save.Get3dMarkScore();
		Action<BiosConfig, int> action = null;
		foreach (Action<BiosConfig, int> action2 in AutoTuner.Functions(includeCPU, includeGPU))
		{
			int num2 = AutoTuner.Get3DMark(save, action2);
			bool flag = num2 > num;
			if (flag)
			{
				num = num2;
				action = action2;
			}
		}
		bool flag2 = action == null;
		bool result;
		if (flag2)
		{
			result = false;
		}
		else
		{
			action(save.m_biosConfig, 1);
			AutoTuner.FixVoltage(save);
			result = true;
		}
		return result;
	}

	private static IEnumerable<Action<BiosConfig, int>> Functions(bool includeCPU, bool includeGPU)
	{
		bool includeCPU2 = includeCPU;
		if (includeCPU2)
		{
			yield return delegate(BiosConfig x, int i)
			{
				x.ChangeCPUMultiplier(i);
			};
			yield return delegate(BiosConfig x, int i)
			{
				x.ChangeRAMClock(i);
			};
			yield return delegate(BiosConfig x, int i)
			{
				x.ChangeBaseClock(i);
			};
		}
		bool includeGPU2 = includeGPU;
		if (includeGPU2)
		{
			yield return delegate(BiosConfig x, int i)
			{
				x.ChangeGPUClock(i);
			};
			yield return delegate(BiosConfig x, int i)
			{
				x.ChangeGPUMemClock(i);
			};
		}
		yield break;
	}

	private static int Get3DMark(ComputerSave save, Action<BiosConfig, int> changeFn)
	{
		float cpuVoltage = save.m_biosConfig.m_cpuVoltage;
		float rAMVoltage = save.m_biosConfig.m_RAMVoltage;
		int gpuVoltagePercent = save.m_biosConfig.m_gpuVoltagePercent;
		changeFn(save.m_biosConfig, 1);
		AutoTuner.FixVoltage(save);
		bool flag = !AutoTuner.TestVoltage(save) || !save.IsWithinLimits(null);
		int result;
		if (flag)
		{
			result = -1;
		}
		else
		{
			result = save.Get3dMarkScore();
		}
		changeFn(save.m_biosConfig, -1);
		save.m_biosConfig.m_cpuVoltage = cpuVoltage;
		save.m_biosConfig.m_RAMVoltage = rAMVoltage;
		save.m_biosConfig.m_gpuVoltagePercent = gpuVoltagePercent;
		return result;
	}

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
			bool flag = partInstance == null;
			if (!flag)
			{
				save.m_biosConfig.m_gpuVoltagePercent = Mathf.Max(save.m_biosConfig.m_gpuVoltagePercent, Mathf.CeilToInt(save.GetGPUVoltageBoostRequired(partInstance)));
			}
		}
	}

	private static bool TestVoltage(ComputerSave save)
	{
		bool flag = save.m_biosConfig.m_cpuVoltage > save.cpuID.GetMaxVoltage();
		bool result;
		if (flag)
		{
			result = false;
		}
		else
		{
			foreach (PartInstance partInstance in save.ramSlots)
			{
				bool flag2 = partInstance == null;
				if (!flag2)
				{
					bool flag3 = save.m_biosConfig.m_RAMVoltage > partInstance.GetMaxVoltage();
					if (flag3)
					{
						return false;
					}
				}
			}
			bool flag4 = save.m_biosConfig.m_gpuVoltagePercent > 200;
			if (flag4)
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
