/*
 * Headset slot that accepts any non-null part, always reports a connected peripheral and fits its
 * box collider exactly to the peripheral's bounds.
 */
using UnityEngine;
using PCBS;
using Rewired;

public class HeadsetPerifSlot : PeripheralSlot
{
    public override void Init()
    {
        // base.Init is not called here.
        Type = PartDesc.Type.Headsets;
    }

    public override void SwapPerif(PartInstance selectedPerif)
    {
        if (selectedPerif != null)
        {
            base.SwapPerif(selectedPerif);
        }
    }

    public override bool IsPerifConnected()
    {
        return true;
    }

    protected override void SetColliderForPeripheral(Bounds bounds)
    {
        m_boxCollider.center = bounds.center;
        m_boxCollider.size = bounds.size;
    }
}
