/*
 * Describes a cable by four text columns and builds its display name from them. Style, material,
 * an optional pattern and each colour become localisation keys under "Cables/", and the localised
 * words are joined with spaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PartDescCable : PartDesc
{
    public PartDescCable()
    {
    }

    public string GetUIName()
    {
        return string.Join(" ", GetNameParts().Select(x => ("Cables/" + x).Localized()).ToArray());
    }

    IEnumerable<string> GetNameParts()
    {
        yield return m_style;
        yield return m_material;

        // The pattern is skipped when it is empty, so plain cables get no extra word.
        if (m_pattern != string.Empty)
        {
            yield return m_pattern;
        }

        // Multi-colour values such as "Black/Red" yield one part per colour, giving two localised
        // colour words.
        foreach(string col in m_colour.Split('/'))
        {
            yield return col;
        }
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "Colour":
                m_colour = value;
                return true;
            case "Material":
                m_material = value;
                return true;
            case "Pattern":
                m_pattern = value;
                return true;
            case "Style":
                m_style = value;
                return true;
        }

        return false;
    }

    public string m_colour;
    public string m_material;
    public string m_pattern;
    public string m_style;
}
