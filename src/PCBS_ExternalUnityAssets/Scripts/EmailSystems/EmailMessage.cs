/*
 * E-mail whose sender, subject and body are localization terms under "Email/", the subject and
 * body built from one id with "_SUBJECT" and "_BODY" suffixes.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class EmailMessage : Email
{
    private string m_id;
    private string m_fromId;
    private string m_param;
    private List<string> m_extraParams;

    public EmailMessage(string id, string fromId, string param, int day)
        : this(id, fromId, param, day, null)
    {
    }

    public EmailMessage(string id, string fromId, string param, int day, List<string> extraParams)
        : base(day)
    {
        m_id = id;
        m_fromId = fromId;
        m_param = param;
        m_extraParams = extraParams;
    }

    public override string GetFrom()
    {
        return ("Email/" + m_fromId).Localized() ?? string.Empty;
    }

    public override string GetSubject()
    {
        return Format("Email/" + m_id + "_SUBJECT");
    }

    public override string GetBody()
    {
        return Format("Email/" + m_id + "_BODY");
    }

    /// <summary>
    /// Empty localized text gives an empty string; otherwise the param is always {0}, even when
    /// null, and extra params follow from {1}, so param "50" with extras ["A"] fills {0}=50 and
    /// {1}=A.
    /// </summary>
    private string Format(string term)
    {
        string text = term.Localized();
        if (string.IsNullOrEmpty(text))
        {
            return string.Empty;
        }
        List<string> args = new List<string>();
        args.Add(m_param);
        if (m_extraParams != null)
        {
            args.AddRange(m_extraParams);
        }
        return string.Format(text, args.ToArray());
    }
}
