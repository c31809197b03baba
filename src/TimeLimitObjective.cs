/*
 * Sets a job deadline counted in working days from the job's creation day. Accepting a visible job
 * schedules a timeout on the calendar. The tag shows the deadline date and, until the job is
 * collected, how many days remain. For esports jobs, meeting the deadline is not enough: every
 * other visible objective must also be satisfied and the save must pass its status check.
 */
using System.Xml.Serialization;
using UnityEngine;
using ElraTor;
using I2.Loc;

[System.Serializable]
public class TimeLimitObjective : Objective {
	/// <summary>
	/// Working days, converted to a calendar day by GetWorkingDaysAfter.
	/// </summary>
	int m_days;

	public TimeLimitObjective(ObjectiveDesc desc, Job forJob) : base(desc) {
		m_days = desc.GetTarget();
	}

	public int GetTimeLimit(Job job) {
		return CareerStatus.Get().GetCalendar().GetWorkingDaysAfter(job.GetCreationDay(), m_days);
	}
	public override void OnAccept(Job job)
	{
		if(!m_hidden) {
			CareerStatus.Get().GetCalendar().ScheduleJobTimeOut(GetTimeLimit(job), job.GetId(), job.GetSubject());
		}
	}
	public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish) {
		// nothing, the objective condition is always minimum of 1 week, so anything is doable
	}
	
	public override string GetTagContents (Job job)
	{
		int timeLimit = GetTimeLimit(job);
		Calendar cal = CareerStatus.Get().GetCalendar();
		// Example with a deadline on day 12: today 10 gives 2 and the N_DAYS text, today 12 gives
		// TODAY, and today 13 gives MISSED_DEADLINE.
		int daysLeft = timeLimit - cal.GetToday();
		string limit = cal.GetDateString(timeLimit, "d");
		if(job.GetStatus() != Job.Status.COLLECTED) {
			limit += " ";
			if(daysLeft < 0) {
				limit += ScriptLocalization.Objectives.MISSED_DEADLINE;
			} else if(daysLeft == 0) {
				limit += ScriptLocalization.Objectives.TODAY;
			} else if(daysLeft == 1) {
				limit += ScriptLocalization.Objectives.TOMORROW;
			} else {
				limit += string.Format(ScriptLocalization.Objectives.N_DAYS, daysLeft);
			}
		}
		return limit;
	}
	public override bool TestSatisifiedBy(Job job, ComputerSave save) {
		EsportsJob esJob = job as EsportsJob;
		// Being on the deadline day itself still passes.
		bool result = CareerStatus.Get().GetCalendar().GetToday() <= GetTimeLimit(job);
		
		if(esJob != null) {
			// This objective's own result seeds the pass count, and hidden non-time-limit
			// objectives are taken off the total. Example: a time limit met plus two visible,
			// satisfied objectives gives 3 of 3.
			int didPass = result ? 1 : 0;
			int totalCount = job.GetObjectives().Count;
			result = false;
			bool includesReturn = false;
			
			foreach(Objective objective in job.GetObjectives()) {
				if(objective.GetType() == Objective.Type.RETURN_PC) {
					includesReturn = true;
				}
				// including limit time, and check the rest
				EsportsObjective esObj = objective.GetEsportsObjective();
				if(objective.GetType() != Objective.Type.TIME_LIMIT) {
					if(!objective.IsHidden()) {
						if(objective.IsSatisified()) {
							++didPass;
						}
					} else {
						totalCount--;
					}
				}
			}

			// An esports job that needs a return objective fails when none is present, before the
			// pass count is checked.
			if(esJob.NeedsReturnPCObjective() && !includesReturn) {
				return false;
			}

			string stat;
			// Both conditions are required: every counted objective passed and CheckStatus
			// succeeded; otherwise result stays false.
			if(didPass == totalCount && save.CheckStatus(out stat)) {
				result = true;
			}
		}
		return result;
	}
}
