/*
 * Describes a motherboard for the shop and for build compatibility. ImportProp parses its table
 * cells after the base PartDesc has had the first chance at each name. GetCompatiblity rejects the
 * board when the installed case does not list its size, and GetShopProps builds alternating label
 * and value strings for the shop. Its m_socket is the value SocketRequirement compares cooler
 * socket lists against.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class PartDescMotherboard : PartDesc
{
    public CpuSocket m_socket;

    public MotherboardType m_size;

    public RAMType m_ramType;

    /// <summary>
    /// Null until the "Memory Speed Steps" cell is imported. The last entry is shown as the maximum
    /// RAM speed.
    /// </summary>
    public List<int> m_memorySpeeds;

    public int m_defaultMemorySpeed;

    public Boolean m_canOverclock;

    public Boolean m_supportSLI;

    public Boolean m_supportCrossfire;

    public String m_chipSet;

    public override Compatibility GetCompatiblity(ComputerSave computer, ref String reason)
    {
        // With no case installed there is nothing to check against.
        if (computer.caseID != null)
        {
            PartDescCase @case = (PartDescCase)computer.caseID.GetPart();
            if (!@case.m_motherboardTypes.Contains(this.m_size))
            {
                if (reason != null)
                {
                    reason = String.Format(I2.Loc.ScriptLocalization.Inventory.Incompatible_Size, m_uiName, this.m_size.GetUIName());
                }
                return Compatibility.INCOMPATIBLE;
            }
        }
        return Compatibility.COMPATIBLE;
    }

    public override Boolean ImportProp(String name, String value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        switch (name)
        {
            case "CPU Socket":
                m_socket = (CpuSocket)HTMLTableReader.GetEnumFromString(errorStack, CpuSocketExt.s_names, value);
                // Each imported socket is also passed to CpuSocketExt.SetUsed.
                CpuSocketExt.SetUsed(m_socket);
                return true;
            case "Motherboard Size":
                m_size = (MotherboardType)HTMLTableReader.GetEnumFromString(errorStack, MotherboardTypeExt.s_names, value);
                return true;
            case "Ram Type":
                m_ramType = (RAMType)HTMLTableReader.GetEnumFromString(errorStack, RAMTypeExt.s_names, value);
                return true;
            case "Default Memory Speed":
                m_defaultMemorySpeed = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Support SLI":
                m_supportSLI = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
            case "Support Crossfire":
                m_supportCrossfire = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
            case "Can Overclock":
                m_canOverclock = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
            case "Memory Speed Steps":
                // Unlike the other list cells, entries are not trimmed or filtered, so every comma
                // piece goes to the parser, blank or not. Split always returns at least one piece,
                // so the list is never empty after import.
                m_memorySpeeds = value.Split(',').Select(x => HTMLTableReader.GetIntFromString(errorStack, x)).ToList();
                return true;
            case "Chipset":
                m_chipSet = value;
                return true;
        }
        return false;
    }

    public override void GetShopProps(List<String> props, ShopPropsPurpose purpose)
    {
        base.GetShopProps(props, purpose);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Chipset);
        props.Add(m_chipSet);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.MB_Socket);
        props.Add(CpuSocketExt.GetUIName(this.m_socket));
        // RAM type is left out of the Filters list.
        if (purpose == ShopPropsPurpose.Complete)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.RAM_Type);
            props.Add(RAMTypeExt.GetUIName(this.m_ramType));
        }
        props.Add(I2.Loc.ScriptLocalization.ShopProp.MB_Size);
        props.Add(this.m_size.GetUIName());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Max_RAM_Speed);
        // Reads the last step, so the list needs to end with its highest speed. A board whose
        // steps were never imported has a null list here and throws.
        props.Add(m_memorySpeeds[m_memorySpeeds.Count - 1].ToHZ());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.MultiGPU);
        // Exactly one multi-GPU value is added, checked in this order: both flags, then Crossfire,
        // then SLI, else N/A. The non-short-circuit & gives the same result as && on two bools.
        if (this.m_supportCrossfire & this.m_supportSLI)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.CrossFireSLI);
            return;
        }
        if (this.m_supportCrossfire)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.CrossFire);
            return;
        }
        if (this.m_supportSLI)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.SLI);
            return;
        }
        props.Add(I2.Loc.ScriptLocalization.ShopProp.N_A);
    }
}
