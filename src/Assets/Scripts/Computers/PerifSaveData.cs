/*
 * Saved record of one peripheral: its bench, slot type, path and LED settings.
 */
using System;

[Serializable]
public struct PerifSaveData
{
    public PerifBenchID m_benchID;
    public PartDesc.Type m_slotType;
    public string m_perifPath;
    public LEDDriverConfig m_LEDConfig;
}
