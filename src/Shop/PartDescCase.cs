/*
 * Describes a computer case part. ImportProp fills its fields from named table cells, but only
 * after the base PartDesc has had the first chance at each name. GetShopProps turns those fields
 * into alternating label and value strings for the shop. Other part descriptions read the stored
 * limits when checking fit: motherboards check against m_motherboardTypes, PSUs against m_PSUSize
 * and m_maxPSULength, and coolers against m_maxCPUFanHeight.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal class PartDescCase : PartDesc
{
    /// <summary>
    /// Filled from a comma-separated cell. A motherboard fits only if its size is in this list, so
    /// an empty list rejects every motherboard.
    /// </summary>
    public List<MotherboardType> m_motherboardTypes = new List<MotherboardType>();

    /// <summary>
    /// Holds the raw cell text, which is translated only when shown, through GetCaseSizeTranslated.
    /// </summary>
    public string m_caseSize;

    /// <summary>
    /// PSU form factors the case accepts. PartDescPSU reports WONT_FIT for any size not listed
    /// here.
    /// </summary>
    public List<PSUSize> m_PSUSize = new List<PSUSize>();

    /// <summary>
    /// Zero means no limit in the PSU length check, and the complete shop view shows N/A for zero
    /// or below.
    /// </summary>
    public int m_maxPSULength;

    public int m_maxCPUFanHeight;

    public int m_maxGPULength;

    public int m_maxRadiatorLength120mm;

    public int m_maxRadiatorLength140mm;

    public float m_cooling;

    public bool m_isOpenBench;

    public override Boolean ImportProp(String name, String value, GetString errorStack)
    {
        // Base properties are tried first, so a name the base handles never reaches the switch
        // below.
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        switch (name)
        {
            case "Case Size":
                m_caseSize = value;
                return true;
            case "Motherboard Size":
                // Each comma-separated entry is trimmed and blank entries are skipped, so "A, B,"
                // adds two types. A repeated entry is added again.
                foreach (String split in value.Split(','))
                {
                    String mobo = split.Trim();
                    if (mobo.Length > 0)
                    {
                        m_motherboardTypes.Add((MotherboardType)HTMLTableReader.GetEnumFromString(errorStack, MotherboardTypeExt.s_names, mobo));
                    }
                }
                return true;
            case "Max PSU length":
                m_maxPSULength = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Max CPU Fan Height":
                m_maxCPUFanHeight = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Max GPU length":
                m_maxGPULength = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "MaxRadiatorLength120mm":
                m_maxRadiatorLength120mm = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "MaxRadiatorLength140mm":
                m_maxRadiatorLength140mm = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Inherent Cooling":
                m_cooling = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
            case "PSU size":
                foreach (String split in value.Split(','))
                {
                    String psu = split.Trim();
                    if (psu.Length > 0)
                    {
                        m_PSUSize.Add((PSUSize)HTMLTableReader.GetEnumFromString(errorStack, PSUSizeExt.s_names, psu));
                    }
                }
                return true;
            case "Is Open Bench":
                m_isOpenBench = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
        }
        // False tells the caller that neither this class nor the base recognized the name.
        return false;
    }

    public override void GetShopProps(List<String> props, ShopPropsPurpose purpose)
    {
        // Props is a flat list of alternating label and value strings, appended after the base
        // entries.
        base.GetShopProps(props, purpose);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Case_Size);
        props.Add(GetCaseSizeTranslated(m_caseSize));
        // Filters get one label/value pair per motherboard type so each type can be matched on its
        // own. Other purposes get a single pair with the names joined by ", ".
        if (purpose == ShopPropsPurpose.Filters)
        {
            foreach (MotherboardType m in m_motherboardTypes)
            {
                props.Add(I2.Loc.ScriptLocalization.ShopProp.Case_Motherboard);
                props.Add(MotherboardTypeExt.GetUIName(m));
            }
        }
        else
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.Case_Motherboard);
            props.Add(String.Join(", ", m_motherboardTypes.Select(MotherboardTypeExt.GetUIName).ToArray()));
        }
        props.Add(I2.Loc.ScriptLocalization.ShopProp.PSUSize);
        props.Add(String.Join(", ", m_PSUSize.Select(PSUSizeExt.GetUIName).ToArray()));
        // Filters show the raw length even when it is zero, while the complete view replaces a
        // zero or negative length with N/A.
        if (purpose == ShopPropsPurpose.Filters)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.PSU_Length);
            props.Add(m_maxPSULength.ToMM());
        }
        else
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.Max_PSU_Length);
            props.Add(m_maxPSULength <= 0 ? I2.Loc.ScriptLocalization.ShopProp.N_A : m_maxPSULength.ToMM());
        }
        props.Add(purpose == ShopPropsPurpose.Filters ? I2.Loc.ScriptLocalization.ShopProp.GPU_Length : I2.Loc.ScriptLocalization.ShopProp.Max_GPU_Length);
        props.Add(m_maxGPULength.ToMM());
        props.Add(purpose == ShopPropsPurpose.Filters ? I2.Loc.ScriptLocalization.ShopProp.CPU_Fan_Height : I2.Loc.ScriptLocalization.ShopProp.Max_CPU_Fan_Height);
        props.Add(m_maxCPUFanHeight.ToMM());
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Max_Radiator_Fans);
        // Both counts zero gives N/A. Otherwise each positive count adds its own part: 3 and 2
        // give "3x120mm 2x140mm " with a trailing space, and 0 and 2 give "2x140mm ".
        if (m_maxRadiatorLength120mm == 0 && m_maxRadiatorLength140mm == 0)
            props.Add(I2.Loc.ScriptLocalization.ShopProp.N_A);
        else
        {
            String maxRadiation = String.Empty;
            if (m_maxRadiatorLength120mm > 0)
                maxRadiation = String.Format("{0}x120mm ", m_maxRadiatorLength120mm);
            if (m_maxRadiatorLength140mm > 0)
                maxRadiation += String.Format("{0}x140mm ", m_maxRadiatorLength140mm);
            props.Add(maxRadiation);
        }
    }

    /// <summary>
    /// Maps the fixed English size names to localized text. Any other value, null included, is
    /// logged as an error and returned unchanged so the shop still shows something.
    /// </summary>
    protected String GetCaseSizeTranslated(String caseSize)
    {
        if (caseSize == "Mid Tower")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_MID;
        if (caseSize == "Full Tower")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_FULL;
        if (caseSize == "Super Tower")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_SUPER;
        if (caseSize == "Cube")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_CUBE;
        if (caseSize == "Open Frame")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_OPEN;
        if (caseSize == "Micro")
            return I2.Loc.ScriptLocalization.ShopProp.CAS_SIZE_MICRO;
        UnityEngine.Debug.LogError("Case Size localization not found for: " + caseSize);
        return caseSize;
    }
}
