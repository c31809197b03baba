/*
 * Fills a summary panel for a saved computer build. PCStats.Init writes the title, status,
 * benchmark and total value, then clears its component list and spawns one PCStatEntry per part.
 * When the build belongs to a job, values are budget values, and only parts in the job's new-part
 * list show a price. Otherwise resale values are shown for every part. The OK handler returns to
 * the previous game state.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;
using I2.Loc;

public class PCStatEntry : MonoBehaviour
{
    public Image m_productIcon;
    public ShopCategoryIcon m_categoryIcon;
    public Text m_name;
    public Text m_value;

    /// <summary>
    /// Clones this prefab under parent and returns the clone after Init, so callers invoke it on
    /// the prefab reference rather than on a live entry.
    /// </summary>
    public PCStatEntry Instantiate(PartInstance pi, bool forInvoice, bool showValue, Transform parent)
    {
        return Object.Instantiate(this, parent).Init(pi, forInvoice, showValue);
    }
    private PCStatEntry Init(PartInstance pi, bool forInvoice, bool showValue)
    {
        PartDesc pd = pi.GetPart();
        m_productIcon.sprite = PartsDatabase.GetProductIcon(pd);
        m_categoryIcon.SetCategory(pd.m_shopCategory);

        m_name.text = pd.m_uiName;
        if (showValue)
        {
            // Invoice rows use the part's budget value and other rows its resale value; both are
            // formatted with ToCash.
            m_value.text = (forInvoice ? pi.GetBudgetValue() : pi.GetResaleValue()).ToCash();
        }
        else
        {
            m_value.text = "-";
        }

        return this;
    }
}


public class PCStats : MonoBehaviour
{
    public Text m_title;
    public Text m_status;
    public Text m_benchmark;
    public Text m_value;
    public GameObject m_clickCatcher;
    public Button m_okButton;
    public Transform m_components;
    public PCStatEntry m_partEntryPrefab;

    public void Init(ComputerSave save)
    {
        var job = CareerStatus.Get().GetJob(save.m_status.jobID);
        if (job != null)
        {
            m_title.text = string.Format(ScriptLocalization.PCStats.JOB_BUILD, job.GetFrom());
        }
        else
        {
            m_title.text = string.Format(ScriptLocalization.PCStats.NEW_BUILD, save.caseID.GetPart().m_uiName);
        }
        m_status.text = string.Format(ScriptLocalization.PCStats.STATUS, save.GetStatusText());
        // A stored benchmark of zero or less is shown as not benchmarked rather than as a number.
        m_benchmark.text = string.Format(ScriptLocalization.PCStats.BENCHMARK, save.m_status.lastBenchMark <= 0 ? ScriptLocalization.PCStats.NOT_BENCHMARKED : save.m_status.lastBenchMark.ToString());

        // things stays null when there is no job, and that null is what later lets every part row
        // show its value.
        var things = job?.GetNewParts();
        if (job == null)
        {
            m_value.text = string.Format(ScriptLocalization.PCStats.RESALE, save.GetResaleValue().ToCash());
        }
        else
        {
            m_value.text = string.Format(ScriptLocalization.PCStats.INVOICE, things.Sum(x => x.GetBudgetValue()).ToCash());
            if (GameController.IsEsportsDLC())
            {
                // With the esports content enabled the job is cast to EsportsJob. For jobs that
                // are not side jobs the total is relabelled as a cost, and for all such jobs the
                // title is rebuilt from the post-it sender.
                var esportsJob = job as ElraTor.EsportsJob;
                if (!esportsJob.IsASideJob())
                {
                    m_value.text = string.Format("UI/COST".Localized(true), things.Sum(x => x.GetBudgetValue()).ToCash());
                }
                m_title.text = string.Format(ScriptLocalization.PCStats.JOB_BUILD, esportsJob.GetPostItFrom());
            }
        }


        m_components.DestroyAllChildren();
        foreach (var part in save.GetAllParts())
        {
            bool forInvoice = job != null;
            // Example: a job build with a reused case and a new GPU lists both parts, but only the
            // GPU gets a price and the case shows a dash.
            bool showValue = things == null || things.Contains(part);
            m_partEntryPrefab.Instantiate(part, forInvoice, showValue, m_components);
        }
    }

    public void OnOK()
    {
        GameController.Get().GoToPreviousState();
    }
}
