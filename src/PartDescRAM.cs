/*
 * Describes a RAM stick. Compatibility requires the motherboard's RAM type and, if a stick is
 * already installed, the same manufacturer, size and speed as that stick. Quality is simply the
 * size in GB. The shop methods emit label/value pairs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PartDescRAM : PartDesc
{
    public PartDescRAM()
    {
    }

    public override Compatibility GetCompatiblity(ComputerSave computer, ref string reason)
    {
        // With no motherboard installed, every stick is accepted, including ones that differ from
        // sticks already in slots.
        if (computer.motherboardID != null)
        {
            PartDescMotherboard pdm = (PartDescMotherboard)computer.motherboardID.GetPart();
            if (pdm.m_ramType != m_ramType)
            {
                if (reason != null)
                {
                    reason = string.Format( I2.Loc.ScriptLocalization.Inventory.Incompatible_Memory, pdm.m_uiName, pdm.m_ramType.GetUIName() );
                }
                return Compatibility.INCOMPATIBLE;
            }

            // Check if memory is at least compatible to other RAM sticks
            PartDescRAM ramPart = computer.ramSlots.Where(x => x != null).Select(x => x.GetPart() as PartDescRAM).FirstOrDefault();            
            // Only the first occupied slot is compared. Manufacturer is checked first, then size,
            // then speed, and the first mismatch wins. For example an 8 GB stick already installed
            // against this 16 GB stick from the same maker reports this stick's size formatted as
            // GB.
            if(ramPart != null)
            {
                // An empty string marks "no mismatch found". Otherwise it holds this stick's
                // differing value for the message.
                string error = string.Empty;
                if(ramPart.m_manufacturer != m_manufacturer)
                {
                    error = m_manufacturer;
                }
                else if(ramPart.m_sizeGb != m_sizeGb)
                {
                    error = m_sizeGb.ToGB();
                }
                else if(ramPart.m_speedMhz != m_speedMhz)
                {
                    error = m_speedMhz.ToHZ();
                }

                if(error != string.Empty)
                {
                    if (reason != null)
                    {
                        reason = string.Format(I2.Loc.ScriptLocalization.Inventory.Incompatible_Memory_ManufacturerSizeSpeed, error);
                    }
                    return Compatibility.INCOMPATIBLE;
                }
            }
        }
        return Compatibility.COMPATIBLE;
    }

    public override float GetQuality()
    {
        // Capacity alone sets quality, so speed and type do not affect it.
        return m_sizeGb;
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "Size each (GB)":
                m_sizeGb = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Ram Type":
                m_ramType = (RAMType)HTMLTableReader.GetEnumFromString(errorStack, RAMTypeExt.s_names, value);
                return true;
            case "Frequency":
                m_speedMhz = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Voltage":
                m_voltage = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
            case "Max Voltage":
                m_maxVoltage = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
        }
        return false;
    }

    public override void GetHWInfoProps(List<string> props, ShopPropsPurpose purpose)
    {
        // Starts with the base shop properties. The RAM type pair is left out when the list is
        // being built for filters.
        base.GetShopProps(props, purpose);
        if(purpose != ShopPropsPurpose.Filters)
        {
            props.Add(I2.Loc.ScriptLocalization.ShopProp.RAM_Type);
            props.Add(m_ramType.GetUIName());
        }
    }

    public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
    {
        // Frequency is appended after the hardware-info entries, so it always comes last.
        GetHWInfoProps(props, purpose);
        props.Add( I2.Loc.ScriptLocalization.ShopProp.RAM_Freq);
        props.Add(m_speedMhz.ToHZ());
    }

    public int          m_sizeGb;
    public RAMType      m_ramType;
    public int          m_speedMhz;
    public float        m_voltage;
    public float        m_maxVoltage;
}
