using UnityEngine;
using System;
using PCBS;

// The actual Peripheral script for the mouse pads in the game
public class MousePadPerif : Peripheral
{
    /// <summary>
    /// Identifies this peripheral as a mouse pad.
    /// </summary>
    public override PartDesc.Type Type
    {
        get { return PartDesc.Type.MousePads; }
    }
}
