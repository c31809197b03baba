/*
 * Describes a coolant by colour, type and UV flag, and assembles its localised display name.
 */
using System;

public class PartDescCoolant : PartDesc
{
    public PartDescCoolant()
    {
    }

    public string GetUIName()
    {
        // For example colour "Red", type Opaque and UV true produce "Cables/Red", "Cables/Opaque",
        // the UV word and the coolant name, joined by spaces. An empty colour drops both the
        // colour word and its trailing space.
        return (string.IsNullOrEmpty(m_colour) ? string.Empty : ("Cables/" + m_colour).Localized() + " ")
               + ("Cables/" + m_coolantType).Localized()
               + ( m_uv == false ? string.Empty : " " + I2.Loc.ScriptLocalization.Cables.UV )
               + " " + I2.Loc.ScriptLocalization.PartName.Coolant;
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "Colour":
                m_colour = value;
                return true;
            case "Type":
                // The type names come from the enum in declaration order.
                m_coolantType = (CoolantType)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(CoolantType)), value);
                return true;
            case "UV":
                m_uv = HTMLTableReader.GetBoolFromString(errorStack, value);
                return true;
        }

        return false;
    }

    public string m_colour;
    public CoolantType m_coolantType;
    public bool m_uv;

    public enum CoolantType
    {
        Clear,          // Must be explicitly 0
        Opaque,
        Flecked
    }
}
