/*
 * Describes a storage drive from size, speed and heatsink-thickness columns. Quality is the
 * capacity in GB. The shop listing adds type, size and speed after the base properties. Names this
 * class does not handle return false after the base importer declines them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

class PartDescStorage : PartDesc
{
    public PartDescStorage()
    {
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "Size (GB)":
                m_sizeGb = HTMLTableReader.GetIntFromString(errorStack, value);
                return true;
            case "Speed":
                m_speedMbs = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
            case "Heatsink Thickness":
                m_heatsinkThickness = HTMLTableReader.GetFloatFromString(errorStack, value);
                return true;
        }

        return false;
    }

    public override float GetQuality()
    {
        // Only capacity counts for quality; speed is ignored.
        return m_sizeGb;
    }

    public override void GetShopProps(List<string> props, ShopPropsPurpose purpose)
    {
		// Pairs follow the base properties in the order type, size, speed. The type value is
		// m_uiTypeName.
		base.GetShopProps(props, purpose);
		props.Add( I2.Loc.ScriptLocalization.ShopProp.Type );
        props.Add(m_uiTypeName);
        props.Add( I2.Loc.ScriptLocalization.ShopProp.HDD_Size );
        props.Add(m_sizeGb.ToGB());
        props.Add( I2.Loc.ScriptLocalization.ShopProp.SSD_Speed );
        props.Add(m_speedMbs.ToMBs());
    }

    public int m_sizeGb;
    public float m_speedMbs;
    public float m_heatsinkThickness;
}
