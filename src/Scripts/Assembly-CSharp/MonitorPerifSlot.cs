/*
 * Monitor slot that records the display's starting scale and rotation for
 * MonitorPerifScreenLocator and links the workstation's monitor cable. It also tracks whether a
 * swap happened and offers interactions only while monitor swapping is active.
 */
using System.Collections.Generic;
using UnityEngine;
using PCBS;
using Rewired;

public class MonitorPerifSlot : PeripheralSlot
{
    public GameObject m_monitorDisplay;
    public Vector3 m_displayOriginalScale = Vector3.zero;
    public Vector3 m_displayOriginalRotation = Vector3.zero;

    private bool m_hasMontorBeenSwapped;

    public override void Init()
    {
        Type = PartDesc.Type.Monitors;

        if (m_monitorDisplay)
        {
            // Zero means unset, so a rotation of exactly (0, 0, 0) set in the inspector is
            // replaced by the display's current angles. The screen locator multiplies this scale
            // by its own local scale and adds its local angles to this rotation.
            if (m_displayOriginalScale == Vector3.zero)
            {
                m_displayOriginalScale = m_monitorDisplay.transform.localScale;
            }
            if (m_displayOriginalRotation == Vector3.zero)
            {
                m_displayOriginalRotation = m_monitorDisplay.transform.eulerAngles;
            }
        }

        if (m_workStation)
        {
            WorkBenchCable = m_workStation.m_monitor;
        }

        base.Init();
    }

    public override void SwapPerif(PartInstance selectedPerif)
    {
        if (selectedPerif != null)
        {
            m_hasMontorBeenSwapped = true;
            base.SwapPerif(selectedPerif);
        }
    }

    public override List<WorldInteraction> GetInteractions()
    {
        if (WorkshopManager.IsMonitorSwapActive)
        {
            return base.GetInteractions();
        }

        // Returns an empty list, not null, when monitor swapping is off.
        return new List<WorldInteraction>();
    }

    public void ResetMonitorChangedFlag()
    {
        m_hasMontorBeenSwapped = false;
    }

    public bool GetMonitorChangedFlag()
    {
        return m_hasMontorBeenSwapped;
    }

}
