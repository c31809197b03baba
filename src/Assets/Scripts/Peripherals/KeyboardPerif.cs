/*
 * Keyboard peripheral; its Type property always reports PartDesc.Type.Keyboards.
 */
using UnityEngine;
using I2.Loc;

public class KeyboardPerif : Peripheral
{
    public override PartDesc.Type Type
    {
        get
        {
            return PartDesc.Type.Keyboards;
        }
    }
}
