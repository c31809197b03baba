/*
 * Holds a computer's BIOS overclocking settings (base clock, CPU multiplier and voltage, RAM clock
 * and voltage, XMP, GPU clocks and voltage, boot drive) and keeps them consistent with the
 * installed parts. Update has to run first: it stores the ComputerSave that the other methods
 * read. It also resets each group of settings to stock when the motherboard, CPU, RAM or GPU part
 * id or silicon lottery differs from the last snapshot. The Change methods step one setting in the
 * direction of dir and return false when the change is refused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class BiosConfig
{
    public int m_baseClock = OverclockConstants.s_defaultBaseClock;
    public float m_cpuMultiplier;
    public float m_cpuVoltage;

    /// <summary>
    /// Chosen from the motherboard's memory speed list at the default base clock; GetRAMSpeed
    /// scales it by the current base clock.
    /// </summary>
    int m_RAMClock;

    public float m_RAMVoltage;

    public bool m_xmp = false;

    public int m_gpuClock = 0;
    public int m_gpuMemClock = 0;
    public int m_gpuVoltagePercent = 100;


    PartInstance m_bootDrive;

    /// <summary>
    /// Snapshot that Update compares against; a missing part is stored as a null id and a lottery
    /// of 0.
    /// </summary>
    string m_lastCPUId;
    float m_lastCPULottery;
    string m_lastRAMId;
    float m_lastRAMLottery;
    string m_lastMBId;
    float m_lastMBLottery;
    string m_lastGPUId;
    float m_lastGPULottery;

    /// <summary>
    /// Null until Update is called, so every other method depends on Update having run.
    /// </summary>
    [NonSerialized]
    ComputerSave m_computer;

    /// <summary>
    /// Create a clone of the current BIOS settings.
    /// </summary>
    /// <returns></returns>
    public BiosConfig Clone()
    {
        // Shallow copy: the clone shares the boot drive and computer references.
        return (BiosConfig)MemberwiseClone();
    }

    /// <summary>
    /// Update BIOS settings based on computer save.
    /// </summary>
    /// <param name="save">Computer Save to update with.</param>
    public void Update(ComputerSave save)
    {
        m_computer = save;
        // With no motherboard nothing is reset and the snapshot is not refreshed, although the
        // save is still stored.
        if (save.motherboardID == null) return;

        bool mbChanged =
          save.motherboardID.GetPartId() != m_lastMBId ||
          save.motherboardID.GetSiliconLottery() != m_lastMBLottery;
        PartInstance ramInstance = save.GetBaseRAMInstance();
        // A missing RAM, CPU or GPU always counts as changed, so its settings are re-derived on
        // every Update while it is absent.
        bool ramChanged =
          ramInstance == null ||
          ramInstance.GetPartId() != m_lastRAMId ||
          ramInstance.GetSiliconLottery() != m_lastRAMLottery;
        PartInstance cpuInstance = save.GetPart(PartDesc.Type.CPU);
        bool cpuChanged =
          cpuInstance == null ||
          cpuInstance.GetPartId() != m_lastCPUId ||
          cpuInstance.GetSiliconLottery() != m_lastCPULottery;
        // GPU settings follow the lowest-quality card found across the PCI slots.
        PartInstance gpuInstance = ComputerSave.FindPartWithLowestQuality(save.pciSlots);
        bool gpuChanged =
          gpuInstance == null ||
          gpuInstance.GetPartId() != m_lastGPUId ||
          gpuInstance.GetSiliconLottery() != m_lastGPULottery;

        // mbChanged also feeds every condition below, so a motherboard swap resets all groups.
        if (mbChanged)
        {
            m_baseClock = OverclockConstants.s_defaultBaseClock;
            m_xmp = false;
        }

        if (mbChanged || cpuChanged)
        {
            // With no CPU the multiplier becomes 0 while the voltage keeps its previous value.
            m_cpuMultiplier = 0;
            if (cpuInstance != null)
            {
                PartDescCPU cpu = cpuInstance.GetPart() as PartDescCPU;
                // Derived so that the default base clock times the multiplier equals the CPU's
                // rated frequency, which makes GetCPUSpeed report the stock speed.
                m_cpuMultiplier = cpu.m_freqMhz / (float)OverclockConstants.s_defaultBaseClock;
                m_cpuVoltage = cpu.m_voltage;
            }
        }

        if (mbChanged || ramChanged)
        {
            SetRAMClock();
        }

        if (mbChanged || gpuChanged)
        {
            if (gpuInstance != null)
            {
                PartDescGPU gpu = gpuInstance.GetPart() as PartDescGPU;
                m_gpuClock = gpu.m_coreClockFreq;
                m_gpuMemClock = gpu.m_memClockFreq;
            }
            else
            {
                m_gpuClock = m_gpuMemClock = 0;
            }
        }

        // The boot drive is chosen again when it is unset or no longer in any storage slot.
        if (m_bootDrive == null || !m_computer.ContainsPartInAnyStorageSlot(m_bootDrive))
        {
            SetDefaultBootDrive();
        }

        m_lastCPUId = cpuInstance == null ? null : cpuInstance.GetPartId();
        m_lastRAMId = ramInstance == null ? null : ramInstance.GetPartId();
        m_lastMBId = save.motherboardID.GetPartId();
        m_lastGPUId = gpuInstance == null ? null : gpuInstance.GetPartId();

        m_lastCPULottery = cpuInstance == null ? 0 : cpuInstance.GetSiliconLottery();
        m_lastRAMLottery = ramInstance == null ? 0 : ramInstance.GetSiliconLottery();
        m_lastMBLottery = save.motherboardID.GetSiliconLottery();
        m_lastGPULottery = gpuInstance == null ? 0 : gpuInstance.GetSiliconLottery();
    }

    /// <summary>
    /// Processed speed shown in BIOS. Based on current multiplier / step from base speed.
    /// </summary>
    int GetRAMClock()
    {
        // Multiplying before dividing keeps precision; the result is truncated to an int.
        return m_RAMClock * m_baseClock / OverclockConstants.s_defaultBaseClock;
    }

    void SetRAMClock()
    {
        PartDescRAM ram = m_computer.GetBaseRAM();
        int targetSpeed = 0;

        // XMP targets the kit's rated speed; the voltage is set at the end from the chosen clock.
        if (m_xmp && ram != null)
        {
            targetSpeed = ram.m_speedMhz;
        }
        else
        {
            // Without XMP the target is the lowest of the board default, the CPU default (if a CPU
            // is present) and the RAM rating, and the voltage goes back to the kit's rating, or
            // 1.35 with no RAM.
            targetSpeed = (m_computer.motherboardID.GetPart() as PartDescMotherboard).m_defaultMemorySpeed;

            PartInstance cpu = m_computer.GetPart(PartDesc.Type.CPU);
            if (cpu != null)
                targetSpeed = Mathf.Min(targetSpeed, (cpu.GetPart() as PartDescCPU).m_defaultMemorySpeed);

            if (ram != null)
                targetSpeed = Mathf.Min(targetSpeed, ram.m_speedMhz);

            m_RAMVoltage = ram == null ? 1.35f : ram.m_voltage;
        }

        PartDescMotherboard mobo = m_computer.motherboardID.GetPart() as PartDescMotherboard;
        List<int> speeds = mobo.m_memorySpeeds;
        // Starts at the first listed speed and stops at the first entry above the target, so
        // speeds [2133, 2400, 2666] give 2400 for a target of 2500, and 2133 for any target below
        // 2133; the list must not be empty.
        m_RAMClock = speeds[0];

        foreach (int speed in speeds)
        {
            if (speed > targetSpeed) break;
            m_RAMClock = speed;
        }

        if (m_xmp)
        {
            m_RAMVoltage = m_computer.GetRAMVoltageRequirement(m_RAMClock);
        }
    }

    public PartInstance GetBootDrive()
    {
        return m_bootDrive;
    }

    public void SetDefaultBootDrive()
    {
        // Takes the first non-null storage entry, or null when none exist.
        m_bootDrive = m_computer.allStorageSlots.FirstOrDefault(x => x != null);
    }

    /// <summary>
    /// Process speed shown in BIOS. Based on current multiplier / step from base speed.
    /// </summary>
    /// <returns>integer clock speed, in megahertz</returns>
    public int GetCPUSpeed()
    {
        // The float product is truncated toward zero.
        return (int)(m_baseClock * m_cpuMultiplier);
    }

    public int GetRAMSpeed()
    {
        return m_RAMClock * m_baseClock / OverclockConstants.s_defaultBaseClock;
    }

    /// <summary>
    /// A dir of 0 only reports whether XMP can be toggled; any nonzero dir flips it and recomputes
    /// the RAM clock.
    /// </summary>
    public bool ChangeXMP(int dir)
    {
        // xmp requires stock frequency
        if (m_computer.GetBaseRAM() == null) return false;
        if (m_baseClock != OverclockConstants.s_defaultBaseClock) return false;

        if (dir != 0)
        {
            m_xmp = !m_xmp;
            SetRAMClock();
        }

        return true;
    }

    public bool ChangeBaseClock(int dir)
    {
        if (!AllowOverclock()) return false;

        m_baseClock += dir;
        m_baseClock = Mathf.Clamp(m_baseClock, OverclockConstants.s_minBaseClock, OverclockConstants.s_maxBaseClock);

        // Leaving the stock base clock turns XMP off and recomputes the RAM clock and voltage,
        // since ChangeXMP only allows XMP at stock.
        if (m_baseClock != OverclockConstants.s_defaultBaseClock && m_xmp)
        {
            m_xmp = false;
            SetRAMClock();
        }
        return true;
    }

    public bool ChangeCPUMultiplier(int dir)
    {
        if (!AllowOverclock()) return false;

        PartDescCPU cpu = m_computer.cpuID == null ? null : m_computer.cpuID.GetPart() as PartDescCPU;

        // AllowOverclock has already ensured a CPU with a nonzero step. The upper bound is the
        // multiplier that reaches s_maxCPUMultiplierPercentage percent of the rated frequency at
        // the default base clock.
        m_cpuMultiplier += cpu.m_multiplierStep * dir;
        m_cpuMultiplier = Mathf.Clamp(m_cpuMultiplier, OverclockConstants.s_minCPUMultiplier,
                                      (cpu.m_freqMhz * OverclockConstants.s_maxCPUMultiplierPercentage / 100) / OverclockConstants.s_defaultBaseClock);

        return true;
    }

    public bool ChangeRAMClock(int dir)
    {
        if (m_xmp)
        {
            return false;
        }
        List<int> speeds = (m_computer.motherboardID.GetPart() as PartDescMotherboard).m_memorySpeeds;

        // Moves to the next listed speed above or below the current one by scanning upward or
        // downward; at either end the clock stays put but true is still returned.
        if (dir > 0)
        {
            for (int i = 0; i < speeds.Count; i++)
            {
                if (m_RAMClock < speeds[i])
                {
                    m_RAMClock = speeds[i];
                    break;
                }
            }
        }
        else if (dir < 0)
        {
            for (int i = speeds.Count - 1; i >= 0; i--)
            {
                if (m_RAMClock > speeds[i])
                {
                    m_RAMClock = speeds[i];
                    break;
                }
            }
        }
        return true;
    }

    public bool ChangeCPUVoltage(int dir)
    {
        if (!AllowOverclock()) return false;

        // Steps 0.05 V per unit of dir, then clamps.
        m_cpuVoltage += (dir * 0.05f);
        m_cpuVoltage = Mathf.Clamp(m_cpuVoltage, OverclockConstants.s_cpuMinVoltage, OverclockConstants.s_cpuvmax);

        return true;
    }

    public bool ChangeRAMVoltage(int dir)
    {
        // Locked under XMP, because SetRAMClock derives the voltage from the XMP clock.
        if (m_xmp)
        {
            return false;
        }
        m_RAMVoltage += (dir * 0.05f);
        m_RAMVoltage = Mathf.Clamp(m_RAMVoltage, OverclockConstants.s_ramMinVoltage, OverclockConstants.s_memoryvmax);
        return true;
    }

    public bool ChangeGPUClock(int dir)
    {
        // Steps 100 per unit of dir; no bound is applied here.
        m_gpuClock += dir * 100;

        return true;
    }

    public bool ChangeGPUMemClock(int dir)
    {
        m_gpuMemClock += dir * 100;

        return true;
    }

    public bool ChangeGPUVoltage(int dir)
    {
        PartDescGPU gpu = m_computer.GetGPU() == null ? null : m_computer.GetGPU().GetPart() as PartDescGPU;

        if (gpu != null)
        {
            // Stays within 100 to 100 plus the card's maximum increase, moving one percent per
            // unit of dir.
            m_gpuVoltagePercent = Mathf.Clamp(m_gpuVoltagePercent + dir, 
                100, 100 + gpu.m_maxVoltageIncrease);
            return true;
        }

        return false;
    }

    public bool ChangeBootDrive(int dir)
    {
        PartInstance[] drives = m_computer.allStorageSlots.Where(x => x != null && x.IsActive()).ToArray();

        if (drives.Any())
        {
            int count = drives.Count();
            // IndexOf returns -1 for a drive not in the list, so dir +1 selects index 0; adding
            // count keeps the modulo non-negative, e.g. 3 drives, index 0, dir -1 gives (0 - 1 +
            // 3) % 3 = 2.
            m_bootDrive = drives.ElementAt((Array.IndexOf(drives, m_bootDrive) + dir + count) % count);
            return true;
        }

        return false;
    }

    public bool AllowOverclock()
    {
        // Gates base clock, multiplier and CPU voltage: it needs an overclockable motherboard and
        // an active CPU with a nonzero multiplier step. The RAM and GPU settings do not check it.
        PartDescMotherboard mb = m_computer.motherboardID == null ? null : m_computer.motherboardID.GetPart() as PartDescMotherboard;

        if (mb == null || !mb.m_canOverclock)
        {
            return false;
        }

        PartDescCPU cpu = m_computer.cpuID == null ? null : m_computer.cpuID.GetPart() as PartDescCPU;
        if (cpu == null || cpu.m_multiplierStep == 0 || !m_computer.cpuID.IsActive())
        {
            return false;
        }

        return true;
    }
}
