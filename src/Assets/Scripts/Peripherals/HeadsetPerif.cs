/*
 * Headset peripheral; its Type property always reports PartDesc.Type.Headsets.
 */
using UnityEngine;
using I2.Loc;

public class HeadsetPerif : Peripheral
{
    public override PartDesc.Type Type
    {
        get
        {
            return PartDesc.Type.Headsets;
        }
    }
}
