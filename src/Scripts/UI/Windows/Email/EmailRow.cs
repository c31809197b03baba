/*
 * One email as a UI row, used both in the inbox list and, copied through Set, in the reading pane.
 * SetEmail fills the fixed fields and stores the creation time used for sorting; UpdateStatus
 * re-reads the unread state and the body text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EmailRow : MonoBehaviour
{
    public Text m_body;
    public Text m_from;
    public Text m_title;
    public Text m_date;
    public Image m_image;
    public Image[] m_new;
    public GameObject m_selectHighlight;
    public GameObject m_jobHighlight;

    public Color m_selectedTextColour;
    public Color m_normalTextColour;
    public Color m_unreadTextColour;

    private bool m_unread;
    private bool m_selected;
    private long m_receivedTime;
    private IEmail m_email;

    void Start()
    {
        SetSelected(m_selected);
    }

    public void SetEmail(IEmail email)
    {
        m_email = email;
        m_email.UpdateCompletion();
        m_from.text = email.GetFrom();
        m_title.text = email.GetSubject();
        // The date uses the calendar's "d" format of the email's creation day.
        m_date.text = CareerStatus.Get().GetCalendar().GetDateString(email.GetCreationDay(), "d");
        m_receivedTime = email.GetCreationTime();
        m_image.sprite = email.GetIcon();

        if (m_jobHighlight)
        {
            m_jobHighlight.SetActive(email as Job != null);
        }
        UpdateJobInfo();
    }

    public void SetSelected(bool sel)
    {
        m_selected = sel;
        if (m_selectHighlight)
        {
            m_selectHighlight.SetActive(sel);
        }
        // Colour priority is selected first, then unread, then normal.
        m_from.color = m_title.color = m_date.color = sel ? m_selectedTextColour : m_unread ? m_unreadTextColour : m_normalTextColour;
    }

    public void UpdateStatus()
    {
        if (m_email != null)
        {
            m_email.UpdateCompletion();
            UpdateJobInfo();
        }
    }

    private void UpdateJobInfo()
    {
        m_unread = m_email.IsUnread();
        // Re-applies the colour so a change in unread state shows at once.
        SetSelected(m_selected);
        foreach (Image img in m_new)
        {
            img.gameObject.SetActive(m_unread);
        }

        // Body text is written only when a body field is assigned.
        if (m_body)
        {
            m_body.text = m_email.GetBody();
        }
    }

    public IEmail GetEmail()
    {
        return m_email;
    }

    public long GetReceivedTime()
    {
        return m_receivedTime;
    }

    public void OnClick()
    {
        GetComponentInParent<EmailApp>().OnClickRow(this);
    }

    /// <summary>
    /// Copies only the email; nothing happens if the source row has none.
    /// </summary>
    public void Set(EmailRow rhs)
    {
        if (rhs.m_email != null)
        {
            SetEmail(rhs.m_email);
        }
    }
}
