using UnityEngine;
using System;
using PCBS;

// The actual Peripheral script for the Mice in the game
public class MousePerif : Peripheral
{
    /// <summary>
    /// Identifies this peripheral as a mouse.
    /// </summary>
    public override PartDesc.Type Type
    {
        get { return PartDesc.Type.Mice; }
    }
}
