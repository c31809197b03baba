/*
 * Reading pane: Set shows a full copy of the chosen inbox row and marks its email read. For jobs
 * that are not plain messages it also appends an EmailJobDetails block, then sizes the scroll
 * content to fit. UpdateStatus refreshes those parts and the action buttons. Button clicks run the
 * email's positive or negative action and then refresh the whole EmailApp.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailPane : MonoBehaviour
{
    public ScrollRect m_pane;
    public EmailRow m_panePrefab;
    public EmailJobDetails m_jobDetailsPrefab;
    public Button m_positiveButton;
    public Button m_negativeButton;

    private IEmail m_email;
    private EmailRow m_contents;
    private EmailJobDetails m_jobDetails;
    public GameObject m_esportsAdditionalInfo;

    void Start()
    {
        Clear();
    }

    public void Clear()
    {
        m_positiveButton.gameObject.SetActive(false);
        m_negativeButton.gameObject.SetActive(false);
        if (m_esportsAdditionalInfo != null)
        {
            m_esportsAdditionalInfo.SetActive(false);
        }
        // Destroy is deferred to the end of the frame, so the children stay in place and indexing
        // up to childCount visits every one.
        for (int i = 0; i < m_pane.content.childCount; i++)
        {
            Destroy(m_pane.content.GetChild(i).gameObject);
        }
        m_email = null;
        m_jobDetails = null;
    }

    public void Set(EmailRow row)
    {
        m_email = row.GetEmail();
        m_email.OnRead();

        for (int i = 0; i < m_pane.content.childCount; i++)
        {
            Destroy(m_pane.content.GetChild(i).gameObject);
        }
        m_contents = Instantiate(m_panePrefab, m_pane.content);
        m_contents.Set(row);

        // Content height so far is the body's preferred height plus the negated bottom offset of
        // its RectTransform. For example, 300 with offsetMin.y of -40 gives 340, and a details
        // block 200 high later brings the total to 540.
        float offset = m_contents.m_body.preferredHeight + -m_contents.m_body.GetComponent<RectTransform>().offsetMin.y;

        Job job = m_email as Job;
        if (job != null && job.GetJobType() != JobDesc.Type.MESSAGE)
        {
            m_jobDetails = Instantiate(m_jobDetailsPrefab, m_pane.content);
            m_jobDetails.Set(job);

            RectTransform jdRTran = m_jobDetails.transform as RectTransform;
            // Rebuilding the layout now makes rect.height reflect the text just set, before that
            // height is added to the offset.
            LayoutRebuilder.ForceRebuildLayoutImmediate(jdRTran);

            jdRTran.anchoredPosition = new Vector2(jdRTran.anchoredPosition.x, -offset);

            offset += jdRTran.rect.height;
        }

        // Refreshes every inbox row and this pane's buttons after OnRead has run.
        GetComponentInParent<EmailApp>().UpdateStatus();

        m_pane.content.sizeDelta = new Vector2(m_pane.content.sizeDelta.x, offset);
        m_pane.verticalNormalizedPosition = 1;
    }

    public void UpdateStatus()
    {
        if (m_contents)
        {
            m_contents.UpdateStatus();
        }
        if (m_jobDetails)
        {
            m_jobDetails.UpdateStatus();
        }
        if (m_email != null)
        {
            m_email.UpdateCompletion();
            UpdateJobInfo();
        }
    }

    private void UpdateJobInfo()
    {
        string positive = m_email.GetPositiveAction();
        string negative = m_email.GetNegativeAction();

        m_positiveButton.gameObject.SetActive(positive != string.Empty);
        m_negativeButton.gameObject.SetActive(negative != string.Empty);
        // Labels are set even on hidden buttons; the true argument lets the search include
        // inactive children.
        m_positiveButton.GetComponentInChildren<Text>(true).text = positive;
        m_negativeButton.GetComponentInChildren<Text>(true).text = negative;

        if (m_esportsAdditionalInfo != null)
        {
            bool showVal = false;
            ElraTor.EsportsJob esJob = m_email as ElraTor.EsportsJob;
            if (esJob != null && !esJob.IsASideJob())
            {
                showVal = true;
            }
            m_esportsAdditionalInfo.SetActive(showVal);
        }
    }

    public void OnClickPositive()
    {
        m_email.OnPositiveAction();
        GetComponentInParent<EmailApp>().UpdateStatus();
    }

    public void OnClickNegative()
    {
        m_email.OnNegativeAction();
        GetComponentInParent<EmailApp>().UpdateStatus();
    }
}
