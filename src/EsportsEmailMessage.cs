/*
 * Builds an e-mail whose body comes from one localization key and whose subject uses that key with
 * "_SUBJECT" appended, with a localized sender. Subclasses change the keys through the two virtual
 * look-ups and can put their own values first among the format arguments.
 */
using System;
using System.Collections.Generic;

namespace ElraTor
{
    [Serializable]
    public class EsportsEmailMessage : Email
    {
        private string m_contentLookUp;
        private string m_fromLookUp;
        private string m_param;
        private List<string> m_extraParams;

        public EsportsEmailMessage(string _contentLookUp, string _fromLookUp, string _param, int _day, List<string> _extraParams) : base(_day)
        {
            m_contentLookUp = _contentLookUp;
            m_fromLookUp = _fromLookUp;
            m_param = _param;
            m_extraParams = _extraParams;
        }

        protected virtual string GetBodyLookUp()
        {
            return m_contentLookUp;
        }

        protected virtual string GetSubjectLookUp()
        {
            return m_contentLookUp + "_SUBJECT";
        }

        /// <summary>
        /// Arguments go in this order: leading args, then m_param if not empty, then extra params;
        /// with leading "100" and param "X", {0} is 100 and {1} is X. With no arguments the text is
        /// returned unformatted.
        /// </summary>
        protected string FormatWithParams(string _text, params string[] _leadingArgs)
        {
            List<string> args = new List<string>(_leadingArgs);

            if (!string.IsNullOrEmpty(m_param))
            {
                args.Add(m_param);
            }

            if (m_extraParams != null)
            {
                args.AddRange(m_extraParams);
            }

            if (args.Count == 0)
            {
                return _text;
            }

            return string.Format(_text, args.ToArray());
        }

        public override string GetBody()
        {
            return FormatWithParams(GetBodyLookUp().Localized());
        }

        public override string GetFrom()
        {
            return m_fromLookUp.Localized();
        }

        public override string GetSubject()
        {
            return GetSubjectLookUp().Localized();
        }
    }
}
