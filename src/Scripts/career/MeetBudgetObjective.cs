/*
 * Passes when the new parts of the job cost no more than its budget plus the grace percentage.
 */
using System.Linq;

[System.Serializable]
public class MeetBudgetObjective : Objective
{
	public MeetBudgetObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
    }

    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        
    }

    public override string GetTagContents(Job job)
    {
        return StringExt.ToCash(job.m_budget);
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
        // E.g. a budget of 1000 with a grace of 10 percent allows new parts worth up to 1100.
        return job.GetNewParts().Sum(x => x.GetBudgetValue()) <= job.m_budget * (100 + CareerConstants.s_budgetGracePercentage) / 100;
    }
}
