/*
 * Asks the player to clean the computer. Setting up the job dirties every part fully, and the goal
 * is met once no part has any filth left.
 */
using System.Linq;

[System.Serializable]
public class CleanObjective : Objective
{
	public CleanObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
    }

    public override void ConditionComputer(ComputerSave save)
    {
        foreach (PartInstance instance in save.GetAllParts())
        {
            instance.SetFilth(1f);
        }
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {

    }

    public override string GetTagContents(Job job)
    {
        return string.Empty;
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // Empty slots are skipped; any part with filth above zero fails the goal.
        return !save.GetAllParts().Any(x => ((x != null) && (x.GetFilth() > 0f)));
    }
}
