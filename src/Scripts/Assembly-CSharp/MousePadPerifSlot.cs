/*
 * Mouse pad slot that accepts a part only when its size is in the slot's size mask, and always
 * reports a connected peripheral.
 */
using UnityEngine;
using PCBS;
using Rewired;

public class MousePadPerifSlot : PeripheralSlot
{
    public PartDescMousePadPerif.Size m_selectedSizesMask;

    public override void Init()
    {
        Type = PartDesc.Type.MousePads;
    }

    public override void SwapPerif(PartInstance selectedPerif)
    {
        if (selectedPerif != null && IsCompatible(selectedPerif))
        {
            base.SwapPerif(selectedPerif);
        }
    }

    public override bool IsCompatible(PartInstance part)
    {
        var desc = part.GetPart() as PartDescMousePadPerif;
        // Bitwise match: a mask holding two sizes accepts a pad whose m_size is either one. A part
        // whose description is not a mouse pad description is refused.
        if (desc != null && (m_selectedSizesMask & desc.m_size) != 0)
        {
            return true;
        }
        return false;
    }

    public override bool IsPerifConnected()
    {
        return true;
    }
}
