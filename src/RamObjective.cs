/// <summary>
/// Asks for at least a given total amount of RAM. For random jobs the finished build gets an
/// upgraded module for each module of the start, and the target becomes that build's total.
/// </summary>
[System.Serializable]
public class RamObjective : Objective
{
    private int m_target;

	public RamObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
        m_target = (int)desc.GetTarget();
    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        UnlockReplaceableParts(save, new PartDesc.Type[] { PartDesc.Type.RAM });
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        // Finish is cleared first so only slots filled in start end up filled.
        for (int i = 0; i < finish.ramSlots.Length; i++)
        {
            finish.ramSlots[i] = null;
        }

        // Indexes start by finish's slot count, so start must have at least as many RAM slots.
        for (int i = 0; i < finish.ramSlots.Length; i++)
        {
            if (start.ramSlots[i] != null)
            {
                finish.ramSlots[i] = RandomJobComputer.Upgrade(start.ramSlots[i]);
            }
        }
    }

    public override void DeriveRandomTarget(ComputerSave finish)
    {
        // The target becomes whatever total the upgraded modules give.
        m_target = finish.GetRAM();
    }

    public override string GetTagContents(Job job)
    {
        return StringExt.ToGB(m_target);
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        return save.GetRAM() >= m_target;
    }
}
