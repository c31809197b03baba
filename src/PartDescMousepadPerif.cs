/*
 * Describes a mouse pad by one "Size" column, parsed against the enum's own names. The flags enum
 * lets a single value name one size or a combination of sizes.
 */
using UnityEngine;
using System.Xml.Serialization;
using System;
using I2.Loc;

public class PartDescMousePadPerif : PartDesc
{
    public PartDescMousePadPerif()
    {
    }

    public override bool ImportProp(string name, string value, GetString errorStack)
    {
        if (base.ImportProp(name, value, errorStack)) return true;

        switch(name )
        {
            case "Size":
                this.m_size = (Size)HTMLTableReader.GetEnumFromString(errorStack, s_sizeNames, value);
                return true;
        }

        return false;
    }

    public Size m_size;

    /// <summary>
    /// Combined members are unions of the single sizes, for example Small_Or_Normal is 1 | 2 = 3.
    /// </summary>
    [Flags]
    public enum Size
    {
        None = 0,
        Small = 1,
        Normal = 2,
        Extended = 4,
        Small_Or_Normal = Small | Normal,
        Small_Or_Extended = Small | Extended,
        Normal_Or_Extended = Normal | Extended,
        All = Small | Normal | Extended
    }

    /// <summary>
    /// Names are listed in declaration order, combined members included.
    /// </summary>
    static string[] s_sizeNames = Enum.GetNames(typeof(Size));
}
