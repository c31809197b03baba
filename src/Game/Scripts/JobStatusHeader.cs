/*
 * Shows the job's sender in bold above its subject, with an icon picked by job type.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobStatusHeader : MonoBehaviour
{
    public Image            m_icon;
    public Text             m_title;
    
    public void Init(Job job)
    {
        m_title.text    = "<b>" + job.GetFrom() + "</b>\n" + job.GetSubject();
        // The job type's enum value indexes the icon array directly.
        m_icon.sprite   = CareerDesc.Get().m_jobIcons[(int) job.GetJobType()];
    }
}
