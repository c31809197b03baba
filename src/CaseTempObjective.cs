/*
 * Asks that the case temperature under load stay at or below a target. The target comes from the
 * job, or for random jobs from the finished build rounded up.
 */
using UnityEngine;

[System.Serializable]
public class CaseTempObjective : Objective
{
    private float m_temp;

	public CaseTempObjective(ObjectiveDesc desc, Job forJob) : base (desc)
    {
        m_temp = desc.GetTarget();
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        // Rounded up so the reference build passes, e.g. 41.2 becomes 42.
        m_temp = Mathf.Ceil(finish.GetCaseLoadTemp());
    }

    public override string GetTagContents(Job job)
    {
        return StringExt.ToCelsius((int)m_temp);
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // The stress test must have been run, or the temperature reading does not count.
        return save.m_status.ranOCCT && save.GetCaseLoadTemp() <= m_temp;
    }
}
