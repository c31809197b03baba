/*
 * Adds no members beyond an empty constructor; PartDesc supplies everything.
 */
using UnityEngine;
using System.Xml.Serialization;
using I2.Loc;

public class PartDescHeadsetPerif : PartDesc
{
    public PartDescHeadsetPerif()
    {
    }
}
