/*
 * Fills the end-of-job summary screen. It shows the header and objectives, then the labour,
 * new-part and used-part payments and their total, all zero when the job failed. When reviews are
 * unlocked it also shows the star rating, the review text and the satisfied hidden objectives.
 * OnOK leaves the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class JobResult : MonoBehaviour
{
    public JobStatusHeader          m_jobHeader;
    public JobStatusObjectivePane   m_objectivePane;
    public JobStatusObjectivePane   m_hiddenObjectivePane;
    public Text                     m_labour;
    public Text                     m_newParts;
    public Text                     m_usedParts;
    public Text                     m_total;
    public StarRating               m_rating;
    public Text                     m_review;
    public GameObject               m_reviewPanel;
    
    public void Init(Job job)
    {
        m_jobHeader.Init(job);
        m_objectivePane.Init(job);
        
        int cashPaid        = job.m_cashReward;
        // Both sums use budget value, split by whether each part is new. For example, 500 labour,
        // 300 in new parts and 100 in used parts give a total of 900.
        int partsNew        = job.GetNewParts().Where(x => x.IsNew()).Sum(x => x.GetBudgetValue());
        int partsUsed       = job.GetNewParts().Where(x => !x.IsNew()).Sum(x => x.GetBudgetValue());

        // A failed job pays nothing, so all three figures, and therefore the total, become zero.
        if(!job.IsSuccess())
        {
            cashPaid = partsNew = partsUsed = 0;
        }

        m_labour.text       = cashPaid.ToCash();
        m_newParts.text     = partsNew.ToCash();        
        m_usedParts.text    = partsUsed.ToCash();
        m_total.text        = (cashPaid + partsNew + partsUsed).ToCash();

        bool showReviews    = CareerStatus.Get().UnlockedReviews();
        m_reviewPanel.SetActive(showReviews);

        if(showReviews)
        {
            // The hidden objectives pane, in hidden mode, lists only hidden objectives that were
            // satisfied.
            m_hiddenObjectivePane.Init(job, true);
            m_rating.SetRating(job.GetStars());
            string review   = job.GetReview();
            // A non-empty review is wrapped in quotation marks. An empty one leaves the text
            // blank.
            m_review.text   = !string.IsNullOrEmpty(review) ? "\"" + review + "\"" : string.Empty;
        }
    }

    public void OnOK()
    {
        GameController.Get().GoToPreviousState();
    }
}
