/*
 * Describes a CPU part built from spreadsheet rows. ImportProp turns named columns into fields,
 * and the other methods read those fields. GetCompatiblity checks the socket against the installed
 * motherboard. Test turns the imported coefficients into a benchmark score, which GetQuality
 * reuses. The temperature methods scale from wattage using HeatConstants. The shop and
 * hardware-info methods fill a shared list with alternating label and value strings, so scores,
 * temperatures and listings only mean something once the matching columns have been imported.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PartDescCPU : PartDesc
{
    public PartDescCPU()
    {
    }

    /// <summary>
    /// With no motherboard installed, any CPU is accepted. reason is written only when the caller
    /// passes a non-null string, so passing null skips building the message; the socket check
    /// receives the same ref.
    /// </summary>
    public override Compatibility GetCompatiblity(ComputerSave computer, ref string reason)
    {

		if (computer.motherboardID != null)
        {
			PartDescMotherboard pdm = computer.motherboardID.GetPart() as PartDescMotherboard;
            // A motherboard ID whose part is not a PartDescMotherboard has no socket to compare,
            // so the CPU is reported incompatible and a warning is logged.
            if (pdm == null)
            {
                if (reason != null)
                {
                    reason = string.Format("Motherboard {0} doesn't have a PartDescMotherboard", computer.motherboardID.GetPartId());
                }
                Debug.LogWarningFormat("Motherboard {0} doesn't have a PartDescMotherboard", computer.motherboardID.GetPartId());
                return Compatibility.INCOMPATIBLE;
            }

			if(!m_socket.IsCompatible(pdm.m_socket, m_uiName, ref reason))
            {
                return Compatibility.INCOMPATIBLE;
            }
        }
        return Compatibility.COMPATIBLE;
    }

    public override float GetQuality()
    {
        return Test();
    }

    /// <summary>
    /// Idle and load temperatures use the same linear form: start Celsius plus (wattage minus the
    /// start scale) times a per-watt factor. A CPU drawing less than s_cpuWattStartScale therefore
    /// comes out below s_cpuWattStartCelsius. The load version differs only in its factor.
    /// </summary>
    public float GetIdleTemp()
    {
        return HeatConstants.s_cpuWattStartCelsius + ((m_wattage - HeatConstants.s_cpuWattStartScale) * HeatConstants.s_cpuWattToIdleCelsius);
    }

    public float GetLoadTemp()
    {
        return HeatConstants.s_cpuWattStartCelsius + ((m_wattage - HeatConstants.s_cpuWattStartScale) * HeatConstants.s_cpuWattToCelsius);
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        // Base properties take priority, so a name the base class accepts never reaches the CPU
        // table.
        if (base.ImportProp(name, value, errorStack)) return true;

        // The name-to-case table is static and built on first use, so every CPU instance shares
        // it. The numbers here must match the switch cases below.
        if(m_sPropNames == null)
        {
            m_sPropNames = new Dictionary<string, int>(19);
            m_sPropNames.Add("Frequency", 0);
            m_sPropNames.Add("Cores", 1);
            m_sPropNames.Add("CPU Socket", 2);
            m_sPropNames.Add("Wattage", 3);
            m_sPropNames.Add("Number of dies", 4);
            m_sPropNames.Add("Chipset", 5);
            m_sPropNames.Add("Series", 6);
            m_sPropNames.Add("Voltage", 7);
            m_sPropNames.Add("Max Voltage", 8);
            m_sPropNames.Add("Default Memory Speed", 9);
            m_sPropNames.Add("Thermal Throttling", 10);
            m_sPropNames.Add("Max Freq", 11);
            m_sPropNames.Add("Can Overclock", 12);
            m_sPropNames.Add("Multiplier Step", 13);
            m_sPropNames.Add("Max Memory Channels", 14);
            m_sPropNames.Add("CoreClockMultiplier", 15);
            m_sPropNames.Add("MemChannelsMultiplier", 16);
            m_sPropNames.Add("MemClockMultiplier", 17);
            m_sPropNames.Add("FinalAdjustment", 18);
        }

        int propType;
        // Null or unknown names fall through to return false, so the caller can treat them as
        // unhandled.
        if(name != null && m_sPropNames.TryGetValue(name, out propType))
        {
            switch(propType)
            {
                case 0:
                    m_freqMhz = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 1:
                    m_cores = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 2:
                    m_socket = (CpuSocket)HTMLTableReader.GetEnumFromString(errorStack, CpuSocketExt.s_names, value);
                    return true;
                case 3:
                    m_wattage = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 4:
                    m_numberDies = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 5:
                    m_chipSet = value;
                    return true;
                case 6:
                    m_series = value;
                    return true;
                case 7:
                    m_voltage = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 8:
                    m_maxVoltage = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 9:
                    m_defaultMemorySpeed = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 10:
                    m_thermalLimit = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 11:
                    m_maxFreqMhz = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 12:
                    m_canOverclock = HTMLTableReader.GetBoolFromString(errorStack, value);
                    return true;
                case 13:
                    m_multiplierStep = HTMLTableReader.GetFloatFromString(errorStack, value);
                    // The check reads m_canOverclock as it stands when this column arrives, so it
                    // compares real data only if "Can Overclock" was imported before "Multiplier
                    // Step". A mismatch is logged, but the step value is still kept.
                    if(m_canOverclock != (m_multiplierStep != 0))
                    {
                        Debug.LogErrorFormat("CPU overclock ({0}) does not reflect in multiplier step (x{1}) in {2}",
                            m_canOverclock, m_multiplierStep, errorStack());
                    }
                    
                    return true;
                case 14:
                    m_maxMemoryChannels = HTMLTableReader.GetIntFromString(errorStack, value);
                    return true;
                case 15:
                    m_coefCoreClock = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 16:
                    m_coefMemChannel = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 17:
                    m_coefMemClock = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
                case 18:
                    m_adjustment = HTMLTableReader.GetFloatFromString(errorStack, value);
                    return true;
            }
        }
        return false;
    }

    public float Test()
    {
        // Scores the CPU at its base frequency, its maximum memory channels and its default memory
        // speed.
        return Test(m_freqMhz, m_maxMemoryChannels, m_defaultMemorySpeed);
    }

    public float Test(int freqMhz, int memChannels, int memFreq)
    {
        // A linear score, for example coefficients 0.01, 2 and 0.005 with adjustment 10, at 3600
        // MHz, 2 channels and 2400 MHz, give 36 + 4 + 12 + 10 = 62. Any result below
        // s_min3DMarkFPS is raised to that floor.
        float fps = (m_coefCoreClock * freqMhz) + (m_coefMemChannel * memChannels) + (m_coefMemClock * memFreq) + m_adjustment;
        return Mathf.Max(fps, OverclockConstants.s_min3DMarkFPS);
    }

    public override void GetHWInfoProps(List<string> props, ShopPropsPurpose purpose)
    {
        // Starts with the base shop properties, then appends cores, socket and wattage as
        // label/value pairs.
        base.GetShopProps(props, purpose);
        props.Add( I2.Loc.ScriptLocalization.ShopProp.CPU_Cores );
        props.Add(m_cores + "");
        props.Add( I2.Loc.ScriptLocalization.ShopProp.CPU_Socket );
        props.Add(m_socket.GetUIName());
        props.Add( I2.Loc.ScriptLocalization.ShopProp.Wattage );
        props.Add(m_wattage.ToWattage() );
    }

    public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
    {
        // Puts series and frequency first, then whatever GetHWInfoProps appends. The final order
        // is series, frequency, base properties, cores, socket, wattage.
        props.Add( I2.Loc.ScriptLocalization.ShopProp.CpuSeries );
        props.Add(m_series);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.CPU_Freq );
        props.Add(m_freqMhz.ToHZ());
        GetHWInfoProps(props, purpose);

    }

    public int          m_freqMhz;
    public int          m_maxFreqMhz;
    public int          m_cores;
    public CpuSocket    m_socket;
    public int          m_wattage;
    public float        m_numberDies;
    public string       m_chipSet = null;
    public string       m_series = null;
    public float        m_voltage;
    public float        m_maxVoltage;
    public int          m_defaultMemorySpeed;
    public float        m_multiplierStep;
    public bool         m_canOverclock;
    public int          m_thermalLimit;
    public int          m_maxMemoryChannels;

    /// <summary>
    /// The four benchmark coefficients are private and set only by ImportProp. While they are zero,
    /// the linear part of Test is zero.
    /// </summary>
    float m_coefCoreClock;
    float m_coefMemChannel;
    float m_coefMemClock;
    float m_adjustment;

    private static Dictionary<string, int> m_sPropNames;
}
