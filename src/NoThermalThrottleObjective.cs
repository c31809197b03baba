/// <summary>
/// Passes when the CPU's internal load temperature stays below its shutdown temperature.
/// </summary>
[System.Serializable]
public class NoThermalThrottleObjective : Objective
{
	public NoThermalThrottleObjective(ObjectiveDesc desc, Job forJob) : base(desc)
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
        // Strictly below: reaching the shutdown temperature fails.
        return save.GetCPULoadInternalTemp() < save.GetCPUShutdownTemp();
    }
}
