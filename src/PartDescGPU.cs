/*
 * Describes a graphics card. ImportProp fills plain fields plus a four-entry coefficient table
 * from "GT…" columns. Test combines that table with clock speeds into a score, and GetQuality
 * reuses it. GetCompatiblity checks length against the case. When another GPU already sits in a
 * PCI slot, it also checks that the motherboard supports the pairing and that both cards match.
 * The temperature methods derive external heat from wattage, and the shop methods emit label/value
 * string pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PartDescGPU : PartDesc
{
    public PartDescGPU()
    {
    }

    public override Compatibility GetCompatiblity(ComputerSave computer, ref string reason)
    {
        // The case check runs only when a case is installed. A maximum length of 0 means the case
        // sets no limit.
        if (computer.caseID != null)
        {
            PartDescCase pdc = (PartDescCase)computer.caseID.GetPart();
            // For example a 300 mm card in a case allowing 280 fails here with WONT_FIT instead of
            // INCOMPATIBLE.
            if ((pdc.m_maxGPULength != 0) && (m_length > pdc.m_maxGPULength))
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.Too_Large, m_uiName, m_length, pdc.m_maxGPULength);
                }
                return Compatibility.WONT_FIT;
            }
        }

        // The first occupied PCI slot counts as the card already installed. The pairing rules
        // below apply only when that slot holds a GPU and a motherboard is present.
        PartInstance secondGpu = computer.pciSlots.FirstOrDefault(x => x != null);
        PartDescGPU pdgSlot = secondGpu == null ? null : secondGpu.GetPart() as PartDescGPU;
        if (pdgSlot != null && computer.motherboardID != null)
        {
            // We're trying to fit two GPU together
            PartDescMotherboard pdm = computer.motherboardID.GetPart() as PartDescMotherboard;
            // This card's own m_useSLI decides which support the motherboard must offer: SLI when
            // true, Crossfire when false.
            if (m_useSLI && !pdm.m_supportSLI)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.No_Motherboard_Support_SLI, pdm.m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }

            if (!m_useSLI && !pdm.m_supportCrossfire)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.No_Motherboard_Support_Crossfire, pdm.m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }

            // Both the installed card and this card must allow multi-GPU, and they must agree on
            // chipset string and VRAM size. The first failing rule supplies the reason.
            if (!pdgSlot.m_doubleGPU)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.MultiGPU_Not_Supported, pdgSlot.m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }

            if (!m_doubleGPU)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.MultiGPU_Not_Supported, m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }

            if(pdgSlot.m_chipSet != m_chipSet)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.Incompatible_ChipSets, m_uiName, pdgSlot.m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }

            if(pdgSlot.m_vramGb != m_vramGb)
            {
                if (reason != null)
                {
                    reason = string.Format(I2.Loc.ScriptLocalization.Inventory.Incompatible_VRAM, m_uiName, pdgSlot.m_uiName);
                }
                return Compatibility.INCOMPATIBLE;
            }
        }
        return Compatibility.COMPATIBLE;
    }

    public override float GetQuality()
    {
        return Test();
    }

    public float GetIdleInternalTemp()
    {
        // Internal temperatures are fixed values that do not depend on wattage or load settings.
        return 32f;
    }

    public float GetLoadInternalTemp()
    {
        return 50f;
    }

    public float GetIdleExternalTemp()
    {
        // External heat scales linearly with wattage, with separate idle and load factors.
        return m_wattage * HeatConstants.s_gpuWattToIdleCelsius;
    }

    public float GetLoadExternalTemp()
    {
        return m_wattage * HeatConstants.s_gpuWattToCelsius;
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        // Base properties take priority. "GT" columns come next, and everything else goes through
        // the name table.
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        else if (name.StartsWith("GT"))
        {
            // The third character picks the row (test 1 → row 0, anything else → row 1). Names
            // containing "Single" use column 0, the others column 1. So "GT1 Single Core" lands in
            // entry 0 and a "GT2" core column without "Single" lands in entry 3.
            int row = (name[2] == '1') ? 0 : 1;
            int col = name.IndexOf("Single") == -1 ? 1 : 0;
            
            float floatInCell = HTMLTableReader.GetFloatFromString(errorStack, value);

            if (name.IndexOf("Core") != -1)
            {
                m_testScores[row*2 + col].m_coreClock = floatInCell;
            }
            else if (name.IndexOf("Mem") != -1)
            {
                m_testScores[row*2 + col].m_memClock = floatInCell;
            }
            else if (name.IndexOf("Adjustment") != -1)
            {
                m_testScores[row*2 + col].m_adjustment = floatInCell;
            }
            else
            {
                // An unrecognised GT column is logged but still reported as handled, so it is not
                // passed on to other importers.
                Debug.LogErrorFormat("Column '{0}' wasn't something I recognised at {1}", name, errorStack());
            }

            return true;
        }
        else
        {
            // The table is static and built on first use, shared by every GPU instance. Its
            // numbers must match the switch cases below.
            if (m_sPropNames == null)
            {
                m_sPropNames = new Dictionary<string, int>(15);
                m_sPropNames.Add("VRAM (GB)",               0);
                m_sPropNames.Add("Slot Size",               1);
                m_sPropNames.Add("Wattage",                 2);
                m_sPropNames.Add("Base Core Clock Freq",    3);
                m_sPropNames.Add("Base Mem Clock Freq",     4);
                m_sPropNames.Add("GPU % Power Increase",    5);
                m_sPropNames.Add("GPU Thermal Throttling",  6);
                m_sPropNames.Add("GPU max clock",           7);
                m_sPropNames.Add("GPU max mem clock",       8);
                m_sPropNames.Add("Length",                  9);
                m_sPropNames.Add("Chipset",                 10);
                m_sPropNames.Add("Chipset Brand",           11);
                m_sPropNames.Add("Chipset Series",          12);
                m_sPropNames.Add("Double GPU supported",    13);
                m_sPropNames.Add("Double GPU SLI",          14);
            }

            int propNum;
            if(m_sPropNames.TryGetValue(name, out propNum))
            {
                switch(propNum)
                {
                    case 0:
                        m_vramGb = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 1:
                        m_slotSize = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 2:
                        m_wattage = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 3:
                        m_coreClockFreq = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 4:
                        m_memClockFreq = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 5:
                        m_maxVoltageIncrease = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 6:
                        m_thermalLimit = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 7:
                        m_maxCoreClockFreq = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 8:
                        m_maxMemClockFreq = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 9:
                        m_length = HTMLTableReader.GetIntFromString(errorStack, value);
                        return true;
                    case 10:
                        m_chipSet = value;
                        return true;
                    case 11:
                        m_chipSetBrand = value;
                        return true;
                    case 12:
                        m_chipSetSeries = value;
                        return true;
                    case 13:
                        m_doubleGPU = HTMLTableReader.GetBoolFromString(errorStack, value);
                        return true;
                    case 14:
                        m_useSLI = HTMLTableReader.GetBoolFromString(errorStack, value);
                        return true;
                }
            }
        }
        return false;
    }

    public override void GetHWInfoProps(List<string> props, ShopPropsPurpose purpose)
    {
        // Emits length and wattage. A multi-GPU card also gets the MultiGPU label followed by SLI
        // or CrossFire as its value.
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Length);
        props.Add(m_length.ToMM());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Wattage);
        props.Add(m_wattage.ToWattage());
        if(m_doubleGPU)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.MultiGPU);
            if(m_useSLI)
            {
                props.Add(I2.Loc.ScriptLocalization.ShopProp.SLI);
            }
            else
            {
                props.Add(I2.Loc.ScriptLocalization.ShopProp.CrossFire);
            }
        }
    }

    public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
    {
        // The order is base properties, VRAM, core frequency, memory frequency, then the
        // hardware-info entries.
        base.GetShopProps(props, purpose);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.GPU_VRAM);
        props.Add(m_vramGb.ToGB());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.GPU_CoreFreq);
        props.Add(m_coreClockFreq.ToHZ());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.GPU_MemFreq);
        props.Add(m_memClockFreq.ToHZ());
        GetHWInfoProps(props, purpose);
    }

    [Serializable]
    private struct TestCoef
    {
        public float m_coreClock;
        public float m_memClock;
        public float m_adjustment;
    }

    public float Test()
    {
        // Test 1 with one GPU at base clocks.
        return Test(m_coreClockFreq, m_memClockFreq, 1, 1);
    }

    public float Test(int coreClock, int memClock, int test, int numGpus)
    {
        // test and numGpus are 1 or 2. Test 2 with two GPUs reads entry (2−1)*2 + (2−1) = 3, the
        // same slot ImportProp fills from a "GT2" column without "Single".
        TestCoef testCoef = m_testScores[(test - 1) * 2 + (numGpus - 1)];

        return testCoef.m_coreClock * coreClock + testCoef.m_memClock * memClock + testCoef.m_adjustment;
    }

    public int m_vramGb;
    public int m_slotSize;
    public int m_wattage;
    public int m_coreClockFreq;
    public int m_maxCoreClockFreq;
    public int m_maxVoltageIncrease;
    public int m_thermalLimit;
    public int m_memClockFreq;
    public int m_maxMemClockFreq;
    public int m_length;
    public string m_chipSet;
    public string m_chipSetBrand;
    public string m_chipSetSeries;
    public bool m_doubleGPU;
    public bool m_useSLI;

    private static Dictionary<string, int> m_sPropNames;

    /// <summary>
    /// Entry index is (test−1)*2 + (gpus−1).
    /// </summary>
    private TestCoef[] m_testScores = new TestCoef[4]; // 4 different test combos
}
