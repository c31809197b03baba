/*
 * Bit flags for one-time save events; set values combine with bitwise OR.
 */
using System;

[Flags]
public enum SaveGameFlags
{
    WelcomeNoteCreated = 1 << 0,
    EverInteractedWithInventoryPanelSwitcher = 1 << 1
}
