using UnityEngine;
using System;
using PCBS;

// The actual Peripheral script for the displays in the game
public class MonitorPerif : Peripheral
{
    /// <summary>
    /// Overrides the base None, so this peripheral is treated as a monitor.
    /// </summary>
    public override PartDesc.Type Type
    {
        get { return PartDesc.Type.Monitors; }
    }
}
