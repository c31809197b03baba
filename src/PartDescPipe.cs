/*
 * Describes a pipe by colour and type and builds its localised name and description.
 */
using System;
using UnityEngine;

public class PartDescPipe : PartDesc
{
    public PartDescPipe()
    {
    }

    public string GetUIName()
    {
        return GetUIDescription() + " " + I2.Loc.ScriptLocalization.PartName.Pipe;
    }

    public string GetUIDescription()
    {
        // For example colour "Red" and type Flexible give the localised "Cables/Red" and
        // "Cables/Flexible" joined by a space. An empty colour leaves only the type word.
        return (string.IsNullOrEmpty(m_colour) ? string.Empty : ("Cables/" + m_colour).Localized() + " ") +
               ("Cables/" + m_pipeType).Localized();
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
                m_pipeType = (PipeType)HTMLTableReader.GetEnumFromString(errorStack, Enum.GetNames(typeof(PipeType)), value);
                return true;
        }

        return false;
    }

    public string m_colour;
    public PipeType m_pipeType;

    public enum PipeType
    {
        Rigid,          // Must be explicitly 0
        Flexible
    }
}
