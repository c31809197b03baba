/*
 * Microphone slot that sets its part type and always reports a connected peripheral.
 */
using UnityEngine;
using PCBS;
using Rewired;

public class MicrophonePerifSlot : PeripheralSlot
{
    public override void Init()
    {
        Type = PartDesc.Type.Microphones;
    }

    public override bool IsPerifConnected()
    {
        return true;
    }
}
