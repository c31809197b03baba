/*
 * Asks the player to install a number of copies of one part. The part ID also marks the objective
 * as a duplicate of others with the same part. For random jobs the finished build gets those
 * copies, and the test also counts installed parts of better quality.
 */
using System.Linq;

[System.Serializable]
public class InstallPartObjective : Objective
{
    protected string m_partId;
    protected int m_numberToInstall;

    public InstallPartObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
        m_partId = desc.GetSingleParam(forJob, ref m_invalid);
        // At least one copy is always required.
        m_numberToInstall = UnityEngine.Mathf.Max(1, desc.GetTarget());
    }

    public override string EliminateDupeParam()
    {
       return m_partId;
    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        UnlockReplaceableParts(save, new PartDesc.Type[] { PartsDatabase.GetDesc(m_partId).m_type });
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        PartDesc desc = PartsDatabase.GetDesc(m_partId);
        // Each copy goes into the next slot index of the part's type.
        for (int i = 0; i < m_numberToInstall; i++)
        {
            if (!finish.SetPart(desc.m_type, new PartInstance(desc.m_id), i))
            {
                // If a copy does not fit, the finished CPU is cleared and no more copies are
                // placed.
                finish.cpuID = null;
                break;
            }
        }
    }

    public override string GetTagContents(Job job)
    {
        // E.g. two copies read "2 " followed by the part name; one copy shows the name alone.
        return (m_numberToInstall != 1 ? string.Format("{0} ", m_numberToInstall) : string.Empty) + PartsDatabase.GetDesc(m_partId).m_uiName;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        return save.GetNumberInstalledOrBetterQuality(m_partId) >= m_numberToInstall;
    }
}
