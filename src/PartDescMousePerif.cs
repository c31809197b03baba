/*
 * Mouse description adding no fields or overrides to PartDesc.
 */
using UnityEngine;
using System.Xml.Serialization;
using I2.Loc;

public class PartDescMousePerif : PartDesc
{
    public PartDescMousePerif()
    {
    }
}
