/*
 * Adds only the "For Type" column, parsed against PartDesc.s_typeNames and stored in m_forType.
 * Other names go to the base importer.
 */
using System;

public class PartDescDecoration : PartDesc
{
    public PartDescDecoration()
    {
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch (name)
        {
            case "For Type":
                m_forType = (PartDesc.Type)HTMLTableReader.GetEnumFromString(errorStack, PartDesc.s_typeNames, value);
                return true;            
        }

        return false;
    }

    public PartDesc.Type m_forType;
}
