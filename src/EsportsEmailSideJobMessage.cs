/*
 * Builds a reply e-mail about a side job: the body is localized from a key, while the sender and
 * subject are copied from the job when the mail is created.
 */
using System;

namespace ElraTor
{
    [Serializable]
    public class EsportsEmailSideJobMessage : Email
    {
        private string m_bodyLookUp;
        private string m_jobID;
        private string m_from;
        private string m_subject;

        public EsportsEmailSideJobMessage(string _bodyLookUp, EsportsJob _job, int _day) : base(_day)
        {
            m_bodyLookUp = _bodyLookUp;

            // the reply comes from whoever sent the side job, about that job
            m_jobID = _job.GetDesc().m_id;
            m_from = _job.GetFrom();
            m_subject = _job.GetSubject();
        }

        public override string GetBody()
        {
            return m_bodyLookUp.Localized();
        }

        public override string GetFrom()
        {
            return m_from;
        }

        public override string GetSubject()
        {
            // An empty job subject falls back to the localized "Job/<id>_SUBJECT" key, using the
            // id stored at creation.
            if (string.IsNullOrEmpty(m_subject))
            {
                return ("Job/" + m_jobID + "_SUBJECT").Localized();
            }

            return m_subject;
        }
    }
}
