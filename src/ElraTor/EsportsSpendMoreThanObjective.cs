/*
 * An objective met when the job's new parts add up to at least a target budget value; the tag
 * shows the target and the post text shows the running total, both as cash.
 */
using System;

using System.Linq;

namespace ElraTor
{
    [Serializable]
    public class EsportsSpendMoreThanObjective : Objective
    {
        private int m_limit;

        public EsportsSpendMoreThanObjective(ObjectiveDesc desc, Job forJob) : base(desc)
        {
            m_limit = desc.GetTarget();
        }

        private int GetInvoiceValue(Job job)
        {
            // Sums the budget value of each new part: 300 and 250 give 550, which meets a limit of
            // 500.
            return job.GetNewParts().Sum(x => x.GetBudgetValue());
        }

        public override string GetObjectivePostText(Job job)
        {
            return string.Format(" ({0})", GetInvoiceValue(job).ToCash());
        }

        public override void ConditionRandomComputer(Job job, ComputerSave start, ComputerSave finish)
        {
        }

        public override string GetTagContents(Job job)
        {
            return m_limit.ToCash();
        }

        public override bool TestSatisifiedBy(Job job, ComputerSave save)
        {
            return GetInvoiceValue(job) >= m_limit;
        }
    }
}
