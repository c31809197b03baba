/*
 * Describes a power supply. ImportProp parses its wattage, modularity, length and form factor
 * after the base PartDesc has had the first chance at each name. GetCompatiblity checks the unit
 * against the installed case, and GetShopProps lists its values for the shop. Heat values are
 * constants from HeatConstants, and wattage serves as the part's quality.
 */
using System;
using System.Collections.Generic;

public class PartDescPSU : PartDesc
{
    public int m_wattage;
    public String m_modularity;
    public int m_length;
    public PSUSize m_size;

    public override Compatibility GetCompatiblity(ComputerSave computer, ref String reason)
    {
        // Form factor is checked before length, so a PSU failing both gets the form-factor
        // message.
        if (computer.caseID != null)
        {
            PartDescCase comCase = (PartDescCase)computer.caseID.GetPart();
            if(!comCase.m_PSUSize.Contains(this.m_size))
            {
                if(reason != null)
                {
                    reason = String.Format(I2.Loc.ScriptLocalization.Inventory.PSU_Wont_Fit, comCase.m_uiName, PSUSizeExt.GetUIName(this.m_size));
                }
                return Compatibility.WONT_FIT;
            }
            // A case maximum of 0 skips the length check. Otherwise a length of 180 in a case
            // limited to 160 gives WONT_FIT, while an equal length fits.
            if (comCase.m_maxPSULength != 0 && this.m_length > comCase.m_maxPSULength)
            {
                if (reason != null)
                {
                    reason = String.Format(I2.Loc.ScriptLocalization.Inventory.Too_Large, m_uiName, this.m_length, comCase.m_maxPSULength);
                }
                return Compatibility.WONT_FIT;
            }
        }
        return Compatibility.COMPATIBLE;
    }

    /// <summary>
    /// Returns the same value for every PSU, regardless of wattage.
    /// </summary>
    public float GetIdleTemp()
    {
        return HeatConstants.s_psuIdleTemp;
    }

    public float GetLoadTemp()
    {
        return HeatConstants.s_psuLoadTemp;
    }

    public override Single GetQuality()
    {
        // Wattage doubles as the quality score, so a 750 W unit returns 750.
        return m_wattage;
    }

    public override OrientationOption GetOrientable()
    {
        return OrientationOption.FIXED;
    }

    public override Boolean ImportProp(String name, String value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack))
        {
            return true;
        }
        switch (name)
        {
            case "Wattage":
                m_wattage = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Modularity":
                m_modularity = value;
                return true;
            case "Length":
                m_length = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Size":
                m_size = (PSUSize)HTMLTableReader.GetEnumFromString(errorStack, PSUSizeExt.s_names, value);
                return true;
        }
        return false;
    }

    public override void GetShopProps(List<String> props, ShopPropsPurpose purpose)
    {
        base.GetShopProps(props, purpose);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Wattage);
        // Numbers are joined to the localized unit text with a single space.
        props.Add(m_wattage + " " + I2.Loc.ScriptLocalization.ShopProp.Wattage_Unit);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Length);
        props.Add(m_length + " " + I2.Loc.ScriptLocalization.ShopProp.Length_Unit);
        props.Add(I2.Loc.ScriptLocalization.ShopProp.Type);
        props.Add(GetModularityTranslated(m_modularity));
        props.Add(I2.Loc.ScriptLocalization.ShopProp.MB_Size);
        props.Add(PSUSizeExt.GetUIName(this.m_size));
    }

    /// <summary>
    /// Unknown modularity text is logged as an error and returned as it is, so the shop still shows
    /// it.
    /// </summary>
    String GetModularityTranslated(String modularity)
    {
        if (modularity == "Modular")
            return I2.Loc.ScriptLocalization.ShopProp.PSU_TYPE_MODULAR;
        if (modularity == "Semi-Modular")
            return I2.Loc.ScriptLocalization.ShopProp.PSU_TYPE_SEMI;
        if (modularity == "None")
            return I2.Loc.ScriptLocalization.ShopProp.PSU_TYPE_NON;
        UnityEngine.Debug.LogError("Case Size localization not found for: " + modularity);
        return modularity;
    }
}
