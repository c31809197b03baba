/*
 * Passes once any miscellaneous case slot is empty, and once met it stays met.
 */
using System.Linq;

[System.Serializable]
public class OpenCaseObjective : Objective
{
    public OpenCaseObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
    }

    public override string GetTagContents(Job job)
    {
        return string.Empty;
    }

    /// <summary>
    /// Latched, so refitting the panel afterwards does not undo the goal.
    /// </summary>
    public override bool LatchSatisfied() { return true; }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        return save.miscCaseSlots.Any(x => !x);
    }
}
