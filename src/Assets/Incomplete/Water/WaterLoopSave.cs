using System;
using System.Linq;

[Serializable]
public class WaterLoopSave
{
    public PartInstance[] m_components = new PartInstance[0];
    public string m_coolant = string.Empty;
    public bool m_createConnections;
    public bool m_complete;

    public WaterLoopSave Clone()
    {
        WaterLoopSave clone = (WaterLoopSave)MemberwiseClone();
        clone.m_components = (PartInstance[])m_components.Clone();
        return clone;
    }

    // The radiators' air flow shared between the blocks that put heat into the loop. A loop that
    // is open or has no coolant in it cools nothing.
    public float GetAFPerComponent()
    {
        if (!m_complete || string.IsNullOrEmpty(m_coolant))
        {
            return 0f;
        }
        float airflow = m_components.Where(x => x != null && !x.IsProxy() && x.GetPart().m_type == PartDesc.Type.RADIATOR)
            .Select(x => x.GetPart() as PartDescCooler)
            .Where(x => x != null)
            .Sum(x => x.m_airflow);
        int heated = m_components.Count(x => x != null && !x.IsProxy() && (x.GetPart().m_type == PartDesc.Type.CPU_BLOCK || x.GetPart().m_type == PartDesc.Type.WATER_COOLED_GPU));
        return heated == 0 ? 0f : airflow / heated;
    }
}
