/*
 * Microphone description with no members beyond an empty constructor.
 */
using UnityEngine;
using System.Xml.Serialization;
using I2.Loc;

public class PartDescMicrophonePerif : PartDesc
{
    public PartDescMicrophonePerif()
    {
    }
}
