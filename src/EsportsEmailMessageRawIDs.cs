/*
 * Lets the subject come from its own key instead of the body key plus "_SUBJECT"; extra parameters
 * are always null here.
 */
using System;

namespace ElraTor
{
    [Serializable]
    public class EsportsEmailMessageRawIDs : EsportsEmailMessage
    {
        private string m_subjectLookUp;

        public EsportsEmailMessageRawIDs(string _bodyLookUp, string _subjectLookUp, string _fromLookUp, string _param, int _day) : base(_bodyLookUp, _fromLookUp, _param, _day, null)
        {
            m_subjectLookUp = _subjectLookUp;
        }

        protected override string GetSubjectLookUp()
        {
            return m_subjectLookUp;
        }
    }
}
