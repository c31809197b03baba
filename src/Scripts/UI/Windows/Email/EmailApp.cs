/*
 * Inbox window: CareerStatus pushes each email to CreateRowForEmail, which adds an EmailRow to the
 * scroll view and lays the list out again, newest first. Each frame, Update drops rows whose email
 * no longer shows in the inbox and, if nothing is selected, selects a row, so the EmailPane shows
 * something while rows exist. Selecting a row hands it to the pane. UpdateStatus, which also runs
 * when the OS window gains focus, refreshes the pane and every row.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EmailApp : MonoBehaviour, IBadgedApp
{
    public EmailRow m_rowPrefab;
    public ScrollRect m_inbox;
    public EmailPane m_pane;

    public float m_initialOffset = 0.0f;
    public float m_spacing = 0.0f;

    private CareerStatus m_status;

    private List<EmailRow> m_rows = new List<EmailRow>();
    private EmailRow m_selectedRow = null;
    private int m_selectedRowIndex = 0;
    private OS m_os;

    public bool NeedsBadge()
    {
        return CareerStatus.Get() != null && CareerStatus.Get().AnyNewEmails();
    }

    void Start()
    {
        // The listener is registered only when CareerStatus exists; OnDestroy checks the same
        // field before removing it.
        m_status = CareerStatus.Get();
        if (m_status)
        {
            m_status.RegisterEmailListener(CreateRowForEmail);
        }

        m_inbox.verticalNormalizedPosition = 1.0f;

        m_os = GetComponentInParent<OS>();
        m_os.m_gainFocus += UpdateStatus;
    }

    void Update()
    {
        if (m_rows.RemoveAll(delegate(EmailRow r)
        {
            if (!r.GetEmail().ShowInInbox())
            {
                Destroy(r.gameObject);
                if (m_selectedRow == r)
                {
                    m_selectedRow = null;
                    m_pane.Clear();
                }
                return true;
            }
            return false;
        }) > 0)
            {
                Layout();
            }

            // Reselects by the last clicked position and falls back to the last row. For example,
            // if the fourth of four rows was selected and removed, index 3 is out of range for
            // three rows, so the new last row is selected.
            if (m_selectedRow == null && m_rows.Count > 0)
            {
                if (m_selectedRowIndex < m_rows.Count)
                {
                    OnClickRow(m_rows[m_selectedRowIndex]);
                }
                else
                {
                    OnClickRow(m_rows[m_rows.Count - 1]);
                }
            }
    }

    public void OnClickRow(EmailRow row)
    {
        m_selectedRow = row;
        m_selectedRowIndex = m_rows.IndexOf(row);
        foreach (EmailRow r in m_rows)
        {
            r.SetSelected(row == r);
        }
        m_pane.Set(row);
    }

    public void UpdateStatus()
    {
        m_pane.UpdateStatus();
        foreach (EmailRow r in m_rows)
        {
            r.UpdateStatus();
        }
    }

    void OnDestroy()
    {
        if (m_status)
        {
            m_status.RemoveEmailListener(CreateRowForEmail);
        }
        m_os.m_gainFocus -= UpdateStatus;
    }

    private void Layout()
    {
        float oldScroll = m_inbox.verticalNormalizedPosition;

        // Sort emails first and then add them into the view
        m_rows.Sort(delegate(EmailRow x, EmailRow y)
        {
            return y.GetReceivedTime().CompareTo(x.GetReceivedTime());
        });

        var rTrans = m_rowPrefab.transform as RectTransform;
        var height = rTrans.rect.height;
        int i = 0;
        foreach (EmailRow row in m_rows)
        {
            var rTran = row.transform as RectTransform;
            // Rows stack downward from m_initialOffset: with height 50, spacing 10 and offset 0,
            // row 0 spans y -50 to 0 and row 1 spans -110 to -60.
            rTran.offsetMin = new Vector2(rTran.offsetMin.x, (m_initialOffset) - (i * (height + m_spacing)) - height);
            rTran.offsetMax = new Vector2(rTran.offsetMax.x, rTran.offsetMin.y + height);
            i++;
        }
        RectTransform inboxContentTransform = m_inbox.content.transform as RectTransform;
        inboxContentTransform.offsetMin = new Vector2(inboxContentTransform.offsetMin.x, 0);
        // The content's top offset becomes (height + spacing) times the row count, minus
        // m_initialOffset; for example, 3 rows of 50 with spacing 10 give 180.
        inboxContentTransform.offsetMax = new Vector2(inboxContentTransform.offsetMax.x, -(m_initialOffset) + (height + m_spacing) * m_rows.Count);
        // Restores the scroll position captured before the content was resized.
        m_inbox.verticalNormalizedPosition = oldScroll;
    }

    private void CreateRowForEmail(IEmail email, bool newlyGenerated)
    {
        Job job = email as Job;
        if (GameController.Get().m_gameMode == GameMode.DLC_ESPORTS)
        {
            ElraTor.EsportsJob esJob = job as ElraTor.EsportsJob;
            // In the esports DLC, phone jobs get no inbox row.
            if (esJob != null && esJob.IsPhoneJob())
            {
                return;
            }
        }

        EmailRow row = Instantiate(m_rowPrefab);
        row.transform.SetParent(m_inbox.content.transform, false);
        row.SetEmail(email);
        m_rows.Add(row);
        Layout();
        m_inbox.verticalNormalizedPosition = 1.0f;
    }
}
