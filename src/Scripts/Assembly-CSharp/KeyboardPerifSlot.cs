/*
 * Keyboard slot that links the workstation's keyboard cable when a workstation is set, then runs
 * base initialization; null swaps are ignored.
 */
using UnityEngine;
using PCBS;
using Rewired;

public class KeyboardPerifSlot : PeripheralSlot
{
    protected override float ColliderCenter
    {
        get
        {
            // Same centre value as the mouse slot.
            return 0.001f;
        }
    }

    public override void Init()
    {
        Type = PartDesc.Type.Keyboards;
        if (m_workStation)
        {
            WorkBenchCable = m_workStation.m_keyboard;
        }

        base.Init();
    }
    public override void SwapPerif(PartInstance selectedPerif)
    {
        if (selectedPerif != null)
        {
            base.SwapPerif(selectedPerif);
        }
    }
}
