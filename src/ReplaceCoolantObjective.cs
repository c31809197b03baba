/// <summary>
/// Asks the player to replace dirty coolant. Random jobs must start water-cooled, and every
/// starting loop is filled with dirty coolant. The test rejects any loop that is empty or still
/// dirty.
/// </summary>
[System.Serializable]
public class ReplaceCoolantObjective : Objective
{
	public ReplaceCoolantObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        if (start.m_loops.Count == 0)
        {
            // With no loop to dirty, the finished build's case is cleared.
            finish.caseID = null;
            return;
        }

        foreach (WaterLoopSave loop in start.m_loops)
        {
            loop.m_coolant = "WC_COOLANT_DIRTY";
        }
    }

    public override bool StartWaterCooled()
    {
        return true;
    }

    public override string GetTagContents(Job job)
    {
        return string.Empty;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        foreach (WaterLoopSave loop in save.m_loops)
        {
            // A build with no loops passes, since no loop fails.
            if (string.IsNullOrEmpty(loop.m_coolant) || (loop.m_coolant == "WC_COOLANT_DIRTY"))
            {
                return false;
            }
        }

        return true;
    }
}
