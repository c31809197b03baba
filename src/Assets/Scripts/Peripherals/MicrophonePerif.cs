/*
 * Microphone peripheral; its Type property always reports PartDesc.Type.Microphones.
 */
using UnityEngine;
using I2.Loc;

public class MicrophonePerif : Peripheral
{
    public override PartDesc.Type Type
    {
        get
        {
            return PartDesc.Type.Microphones;
        }
    }
}
