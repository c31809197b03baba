/*
 * Drives the workstation's job status panel. UpdateJob fills either the job view (header,
 * objectives, parts and a budget summary) or, when no job is given, a parts view with the
 * machine's resale or retail value. UpdatePC shows whether the PC is ready, plus its last
 * benchmark score. The objectives and parts tabs are exclusive, and ScrollFromWalkState lets a
 * single scroll input move within a list or step between the tabs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Linq;

public class JobStatus : AlphaTransition
{
    public JobStatusHeader          m_jobHeader;
    public JobStatusObjectivePane   m_objectiveContainer;
    public JobStatusPartsPane       m_partsContainer;
    public JobStatusPartsPane       m_nonJobPartsContainer;
    public JobStatusObjective       m_pcStatus;
    public Text                     m_lastBenchmark;
    public Image                    m_lastBenchmarkBacking;

    public GameObject               m_jobContainer;
    public GameObject               m_nonJobContainer;
    public GameObject               m_pcContainer;

    public Text                     m_objectiveTabText;
    public Text                     m_partsTabText;
    public Text                     m_partSummary;
    public Text                     m_nonJobpartSummary;

    /// <summary>
    /// Every time the panel is enabled, it opens on the objectives tab.
    /// </summary>
    void OnEnable()
    {
        ShowObjectives();
    }

    /// <summary>
    /// A job id that doesn't resolve to a job switches the panel to the non-job view, which uses
    /// save.
    /// </summary>
    public void UpdateJob(int jobId, ComputerSave save)
    {
        Job job = CareerStatus.Get().GetJob(jobId);

        m_jobContainer.SetActive(job != null);
        m_nonJobContainer.SetActive(job == null);

        if(job != null)
        {
            // Completion is refreshed before anything reads objective status.
            job.UpdateCompletion();
            
            m_jobHeader.Init(job);
            m_objectiveContainer.Init(job);
            m_partsContainer.Init(job);

            var objs = job.GetObjectives();
            int total = 0;
            int complete = 0;
            for (int i = 0; i < objs.Count; i++)
            {
                // The tab count leaves out hidden objectives, unless a debug switch is set, and
                // objectives hidden by diagnosis when the job has a diagnose objective. This
                // matches what the objective list shows.
                if (objs[i].IsHidden() && !DebugVars.s_showHiddenObjectives)
                    continue;

                if(job.HasDiagnoseObjective() && objs[i].IsHiddenByDiagnose())
                {
                    continue;
                }

                total++;
                if (objs[i].IsSatisified())
                    complete++;
            }

            PartInstance[] parts    = job.GetNewParts().ToArray();
            int budget              = parts.Sum(x => x.GetBudgetValue());

            if(GameController.IsElratorDLC())
            {
                m_objectiveTabText.text = string.Format(StringExt.Localized("EasyMode/RequiredObjectiveTab"), complete, total);
            }                
            else
            {
                m_objectiveTabText.text = string.Format(I2.Loc.ScriptLocalization.JobStatus.ObjectiveTab, complete, total);
            }

            m_partsTabText.text = string.Format(I2.Loc.ScriptLocalization.JobStatus.PartTab, budget.ToCash());

            // The message is chosen by whether spending is within budget, and the amount is the
            // absolute difference. For example, a budget of 1000 with 1200 spent shows the
            // over-budget text with 200.
            m_partSummary.text = 
                string.Format
                (
                    budget <= job.m_budget ? I2.Loc.ScriptLocalization.JobStatus.BudgetRemaining : I2.Loc.ScriptLocalization.JobStatus.BudgetOver,
                    job.m_budget.ToCash(), 
                    Mathf.Abs(job.m_budget - budget).ToCash()
                );

            // Esports main jobs show no part cost: the placeholder is stripped from the tab label
            // and the summary is cleared.
            if(GameController.IsEsportsDLC())
            {
                var eJob = job as ElraTor.EsportsJob;
                if( !eJob.IsASideJob() ) {
                    m_partsTabText.text = I2.Loc.ScriptLocalization.JobStatus.PartTab;
                    m_partsTabText.text = m_partsTabText.text.Replace("{0}", string.Empty);
                    m_partSummary.text = string.Empty;
                }
            }
        }

        else
        {
            bool freeBuild = GameController.Get().m_gameMode == GameMode.FREEBUILD;
            // Free build has no resale market, so parts and the total use retail value. Otherwise
            // they use resale value.
            m_nonJobPartsContainer.Init(save, freeBuild ? JobStatusPart.PriceMode.Retail : JobStatusPart.PriceMode.Resale);

            if(freeBuild)
            {
                m_nonJobpartSummary.text = string.Format(I2.Loc.ScriptLocalization.JobStatus.RetailValue, save.GetRetailValue().ToCash());
            }    
            else
            {
                m_nonJobpartSummary.text = string.Format(I2.Loc.ScriptLocalization.JobStatus.ResaleValue, save.GetResaleValue().ToCash());
            }
        }
    }

    /// <summary>
    /// Hard mode hides the PC status entirely. A delivery slot holding an empty case also hides it.
    /// </summary>
    public void UpdatePC(BenchSlot slot, ComputerSave pc)
    {
        if(CareerStatus.IsHardMode())
        {
            m_pcContainer.SetActive(false);
            return;
        }

        if(pc != null)
        {
            bool invalid = false;

            if (slot.m_type == BenchSlot.Type.DELIVERY)
            {
                invalid = invalid || pc.IsEmptyCase();
            }

            m_pcContainer.SetActive(!invalid);

            string statusText;
            bool complete = false;

            // CheckStatus supplies the status text. Only a passing check can be overridden below.
            if(pc.CheckStatus(out statusText))
            {
                complete = true;
                WorkStation wstation = slot.GetComponentInParent<WorkStation>();

                // At a workstation with peripherals, any unplugged keyboard, monitor, mouse or
                // mains turns the status back to not ready.
                if(wstation && wstation.m_keyboard)
                {
                    if (!wstation.m_keyboard.IsConnected() || !wstation.m_monitor.IsConnected() || !wstation.m_mouse.IsConnected() || !wstation.m_mains.IsConnected())
                    {
                        statusText = I2.Loc.ScriptLocalization.PCStatus.NOT_PLUGGED_IN;
                        complete = false;
                    }
                }

                // A finished job's PC on a delivery slot keeps its complete state, but the text
                // tells the player how to hand it over.
                if (pc.m_status.jobID != 0 && CareerStatus.Get().GetJob(pc.m_status.jobID).IsFinished() && slot.m_type == BenchSlot.Type.DELIVERY)
                {
                    if(GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
                    {
                        statusText = StringExt.Localized("Job/READY_FOR_PICK_UP");
                    }
                    else
                    {
                        statusText = I2.Loc.ScriptLocalization.PCStatus.COLLECT_FROM_EMAIL;
                    }
                }
            }

            // A score of zero or less counts as "no benchmark": the text is blank and the backing
            // is hidden. A greyer backing marks a score that is out of date.
            m_lastBenchmark.text            = pc.m_status.lastBenchMark <= 0 ? string.Empty : pc.m_status.lastBenchMark.ToString();
            m_lastBenchmarkBacking.gameObject.SetActive(pc.m_status.lastBenchMark > 0);
            m_lastBenchmarkBacking.color    = pc.m_status.benchMarkIsCurrent ? Color.white : new Color(0.9f, 0.9f, 0.9f);

            m_pcStatus.SetStatus(statusText, complete);
        }

        else
        {
            m_pcStatus.SetStatus(I2.Loc.ScriptLocalization.PCStatus.ADD_CASE, false);
        }
    }

    public void ShowObjectives()
    {
        ShowContainer(m_objectiveContainer);
    }

    public void ShowParts()
    {
        ShowContainer(m_partsContainer);
    }

    /// <summary>
    /// Shows only the given container and disables its own tab button, so only the other tab can be
    /// clicked. Each tab button is the parent of its label.
    /// </summary>
    void ShowContainer(MonoBehaviour go)
    {        
        m_objectiveContainer.gameObject.SetActive(m_objectiveContainer == go);
        m_partsContainer.gameObject.SetActive(m_partsContainer == go);

        m_objectiveTabText.transform.parent.GetComponent<Button>().interactable = go != m_objectiveContainer;
        m_partsTabText.transform.parent.GetComponent<Button>().interactable     = go != m_partsContainer;
    }

    /// <summary>
    /// The non-job parts list, when visible, always just scrolls. On the parts tab, a positive
    /// direction at the top switches back to objectives instead of scrolling. On the objectives
    /// tab, a negative direction switches to parts and nothing scrolls.
    /// </summary>
    public void ScrollFromWalkState(float dir)
    {
        ScrollRect scroll = null;

        if(m_nonJobPartsContainer.gameObject.activeInHierarchy)
        {
            scroll = m_nonJobPartsContainer.m_container.GetComponentInParent<ScrollRect>();
        }
        else if(m_partsContainer.gameObject.activeInHierarchy)
        {
            scroll = m_partsContainer.m_container.GetComponentInParent<ScrollRect>();
            if(dir > 0f && scroll.verticalNormalizedPosition >= 1f)
            {
                ShowObjectives();
                scroll = null;
            }
        }
        else if(dir < 0f)
        {
            ShowParts();
        }
        
        if(scroll)
        {
            var eventData = new PointerEventData(EventSystem.current);
            // A synthetic scroll event scaled by the list's own sensitivity, so joystick scrolling
            // moves as far as a mouse wheel tick.
            eventData.scrollDelta = new Vector2(0, dir * scroll.scrollSensitivity);
            scroll.OnScroll(eventData);
        }
    }
}
