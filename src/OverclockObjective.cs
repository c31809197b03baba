/*
 * Asks for a CPU or GPU clock speed at or above a target. For random jobs the first overclock
 * objective in the job tunes the finished build for every overclocked part. Each such objective
 * then copies the tuned speed as its target. In the Esports DLC a negative target means a
 * percentage above the job computer's current speed. That value is turned into an absolute speed
 * when the objective is finalised.
 */
using UnityEngine;

[System.Serializable]
public class OverclockObjective : Objective
{
	protected int m_targetClockspeed;
	protected Job m_ownerJob;

    public OverclockObjective(ObjectiveDesc desc, Job forJob) : base(desc)
    {
        m_targetClockspeed = desc.GetTarget();
		m_ownerJob = forJob;
    }

    public override void ConditionComputer(ComputerSave save)
    {
       
    }

    public override void UnlockReplaceableParts(ComputerSave save)
    {
        if (GameController.IsElratorDLC())
        {
            UnlockReplaceableParts(save, new PartDesc.Type[] { 
				PartDesc.Type.AIR_COOLER, 
				PartDesc.Type.CASE_FAN, 
				PartDesc.Type.LIQUID_COOLER, 
				PartDesc.Type.PSU, 
				PartDesc.Type.RADIATOR });
        }
    }
	/// <summary>
	/// CPU objectives are told apart by type; any objective that is not for the CPU is treated as
	/// GPU elsewhere in this class.
	/// </summary>
	protected bool IsForCPU(Objective o)
	{
		return o.GetType() == Objective.Type.OVERCLOCK_CPU || 
				o.GetType() == Objective.Type.ESPORTS_DLC_OVERCLOCK_CPU_MAX_PERCENT;
	}
	protected bool IsForGPU(Objective o)
	{
		return o.GetType() == Objective.Type.OVERCLOCK_GPU ||
				o.GetType() == Objective.Type.ESPORTS_DLC_OVERCLOCK_GPU_MAX_PERCENT;
	}
    public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
    {
        RandomJobComputer.UpgradeCooling(finish);
        bool cpu = false, gpu = false, firstOc = false, isMe = false;

		// Collects which parts any overclock objective targets and whether this object is the
		// first of them, so tuning runs only once per job.
		foreach( var objective in job.GetObjectives() )
		{
			if(!firstOc && (IsForCPU(objective) || IsForGPU(objective)))
			{
                firstOc = true;
                isMe = (this == objective);
			}
			if(IsForCPU(objective))
				cpu = true;
			if(IsForGPU(objective))
				gpu = true;
		}
		if (isMe)
		{
			AutoTuner.Tune(finish, cpu, gpu );
		}

		// Must run after tuning: the target is the finished build's resulting clock speed.
		m_targetClockspeed = IsForCPU(this) ? finish.GetBiosConfig().GetCPUSpeed() : finish.GetBiosConfig().m_gpuClock;
    }
	protected virtual int CalculateTargetCPUSpeed(ComputerSave _computer, float _targetMultiplier)
	{
		int currentCPUFreq = _computer.GetBiosConfig().GetCPUSpeed();
		// The cast truncates, e.g. 3600 MHz × 1.15 = 4140.
		int requestedFreq = (int)(currentCPUFreq * _targetMultiplier);
		// Without a CPU the target becomes 0.
		if(_computer.cpuID == null) 
		{
			Debug.LogWarning("OverclockObjective:No CPU found. This should never happen in the real game, probably the result of jumping ahead in time");
			return 0;
		}
		var cpu = _computer.cpuID.GetPart() as PartDescCPU;
		int cpuMax = cpu.m_maxFreqMhz;
		// Never asks for more than the CPU's maximum frequency.
		return Mathf.Min(requestedFreq, cpuMax);
	}
	protected virtual int CalculateTargetGPUSpeed(ComputerSave _computer, float _targetMultiplier)
	{
		int currentGPUFreq = _computer.GetBiosConfig().m_gpuClock;
		int requestedFreq = (int)(currentGPUFreq * _targetMultiplier);
		
		var gpu = _computer.GetGPU();
		if(gpu != null)
		{
			var gpuPart = gpu.GetPart() as PartDescGPU;
			if(gpuPart != null) 
			{
				int gpuMax = gpuPart.m_maxCoreClockFreq;
				return Mathf.Min(requestedFreq, gpuMax);
			}
		}
		// Reached when there is no GPU or its part is not a GPU description; the target then
		// becomes 0.
		Debug.LogError("OverclockObjective:CalculateTargetGPUSpeed:Unable to find a GPU, is there a ReplaceGPU objective too? " + m_ownerJob.GetDesc().m_id );
		return 0;
	}
	public override void FinaliseObjective()
	{
		base.FinaliseObjective();
		if(!GameController.IsEsportsDLC()) return;

		// Only negative targets are converted; positive ones are already absolute speeds.
		if(m_targetClockspeed < 0) 
		{
			ComputerSave computer = m_ownerJob.GetComputer();
			if( computer == null) {
				Debug.LogErrorFormat("OverclockObjective:FinaliseObjectve:Unable to find a computer for [{0}], this objective will not work correctly. ", m_ownerJob.GetDesc().m_id);
				m_targetClockspeed = 0;
				return;
			}
			// E.g. a target of -20 gives factor 1.2, so a 3000 MHz CPU needs 3600 MHz, capped at
			// its maximum.
			int percentage = -m_targetClockspeed;
			float factor = 1.0f + ((float)percentage / 100.0f);
			m_targetClockspeed = IsForCPU(this) ? 
				CalculateTargetCPUSpeed( computer, factor ) : CalculateTargetGPUSpeed( computer, factor ) ;
		}

	}
    public override string GetTagContents(Job job)
    {
        return StringExt.ToHZ(m_targetClockspeed);
    }

    public override bool TestSatisifiedBy(Job job, ComputerSave save)
    {
		// Equal to the target passes.
		return IsForCPU(this) ? save.GetBiosConfig().GetCPUSpeed() >= m_targetClockspeed : save.GetBiosConfig().m_gpuClock >= m_targetClockspeed;
    }
}
