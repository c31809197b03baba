/*
 * Job details block shown under a job email. Set fills the fixed fields from the job and must run
 * before UpdateStatus, which refreshes the objectives and PC status and applies the esports DLC
 * visibility rules.
 */
using I2.Loc;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class EmailJobDetails : MonoBehaviour
{
    public Text m_labour;
    public Text m_budget;
    public Text m_reqRating;
    public Text m_reqLevel;
    public Text m_objectives;
    public Text m_pcStatus;
    public GameObject m_pcStatusBlock;

    private Job m_job;

    public void Set(Job job)
    {
        m_job = job;

        m_labour.text = string.Format(ScriptLocalization.Email.LABOUR, job.GetLabour().ToCash());
        m_budget.text = string.Format(ScriptLocalization.Email.BUDGET, job.GetBudget().ToCash());
        // The required rating is drawn as that many stars, so 3 gives three star characters; zero
        // or less leaves the line empty.
        m_reqRating.text = job.GetDesc().m_minPreReqRating <= 0 ? string.Empty : string.Format(ScriptLocalization.Email.PREREQ_RATING, new string('★', job.GetDesc().m_minPreReqRating));
        m_reqLevel.text = string.Format(ScriptLocalization.Email.PREREQ_LEVEL, LevelProgression.GetLevel(job.GetDesc().m_minPreReqKudos));

        UpdateStatus();
    }

    public void UpdateStatus()
    {
        m_objectives.text = m_job.GetStatusText(true);

        StringBuilder sb = new StringBuilder();
        sb.Append("<b>");
        sb.Append(ScriptLocalization.PCStatus.PC_STATUS);
        sb.Append("</b> ");
        sb.Append(m_job.GetPCStatusText());
        m_pcStatus.text = sb.ToString();

        // The status block appears only when the job has a computer with a case ID and has not
        // been collected.
        m_pcStatusBlock.SetActive(m_pcStatus.text != string.Empty && m_job.GetComputer() != null && m_job.GetComputer().caseID != null && m_job.GetStatus() != Job.Status.COLLECTED);

        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            DoEsportsDLCChanges();
        }
    }

    void DoEsportsDLCChanges()
    {
        m_reqLevel.gameObject.SetActive(false);
        m_reqRating.gameObject.SetActive(false);
        bool isASideJob = false;
        ElraTor.EsportsJob esJob = m_job as ElraTor.EsportsJob;
        if (esJob != null)
        {
            isASideJob = esJob.IsASideJob();
        }
        // Labour and budget stay visible only for esports side jobs; the required level and rating
        // are always hidden in this mode.
        m_labour.gameObject.SetActive(isASideJob);
        m_budget.gameObject.SetActive(isASideJob);
    }

    public void OnPCStats()
    {
        // Opens the PC stats screen for the job's computer as the current UI state, with the back
        // button disabled; nothing happens when that screen is not set.
        if (WorkshopUI.m_pcStats)
        {
            WorkshopUI.m_pcStats.Init(m_job.GetComputer());
            UIState ui = new UIState(WorkshopUI.m_pcStats.gameObject, null);
            ui.SetBackButton(false);
            GameController.Get().SetCurrentState(ui);
        }
    }
}
