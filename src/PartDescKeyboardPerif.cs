/*
 * Keyboard description adding nothing to PartDesc beyond an empty constructor.
 */
using UnityEngine;
using System.Xml.Serialization;
using I2.Loc;

public class PartDescKeyboardPerif : PartDesc
{
    public PartDescKeyboardPerif()
    {
    }
}
