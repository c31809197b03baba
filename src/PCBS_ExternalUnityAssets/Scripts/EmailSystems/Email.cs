/*
 * Base of inbox e-mails: keeps the game day and a UTC tick timestamp of creation, read and removed
 * flags, and default actions where the negative one discards the mail. Subclasses supply sender,
 * subject and body.
 */
using System;
using UnityEngine;

[Serializable]
public abstract class Email : IEmail
{
    private int m_creationDay;
    /// <summary>
    /// Set when the object is built and reset by UpdateCreationTime; ticks are 100-nanosecond
    /// units.
    /// </summary>
    private long m_creationTime = DateTime.UtcNow.Ticks;
    private bool m_unread = true;
    private bool m_removed;

    protected Email(int day)
    {
        m_creationDay = day;
    }

    public abstract string GetFrom();

    public abstract string GetSubject();

    public abstract string GetBody();

    public virtual string GetPositiveAction()
    {
        return string.Empty;
    }

    public virtual string GetNegativeAction()
    {
        return I2.Loc.ScriptLocalization.Email.DISCARD;
    }

    public virtual void OnPositiveAction()
    {
    }

    public virtual void OnNegativeAction()
    {
        Remove();
    }

    public Sprite GetIcon()
    {
        CareerDesc career = CareerDesc.Get();
        return career ? career.m_messageIcon : null;
    }

    public int GetCreationDay()
    {
        return m_creationDay;
    }

    public long GetCreationTime()
    {
        return m_creationTime;
    }

    public void UpdateCreationTime()
    {
        m_creationTime = DateTime.UtcNow.Ticks;
    }

    public bool IsUnread()
    {
        return m_unread;
    }

    public void OnRead()
    {
        m_unread = false;
    }

    public bool ShowInInbox()
    {
        return !m_removed;
    }

    public void UpdateCompletion()
    {
    }

    /// <summary>
    /// Hides the mail from the inbox and also removes it from the career's list.
    /// </summary>
    protected void Remove()
    {
        m_removed = true;
        CareerStatus.Get().RemoveEmailMessage(this);
    }
}
