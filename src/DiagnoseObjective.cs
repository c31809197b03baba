/*
 * Passes when every objective of the job that diagnosis hides is satisfied.
 */
using System.Linq;

[System.Serializable]
public class DiagnoseObjective : Objective
{
	public DiagnoseObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {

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
        // With no such objectives this is true. All stops calling UpdateSatisifiedBy after the
        // first false.
        return job.GetObjectives().Where(x => x.IsObjectiveTypeHiddenByDiagnose()).All(x => x.UpdateSatisifiedBy(job, save));
    }
}
