using System;

namespace ElraTor
{
    [Serializable]
    public class EsportsEmailBudgetMessage : EsportsEmailMessageRawIDs
    {
        private int m_budget;

        public EsportsEmailBudgetMessage(string _bodyLookUp, string _subjectLookUp, string _fromLookUp, string _param, int _day, int _budget) : base(_bodyLookUp, _subjectLookUp, _fromLookUp, _param, _day)
        {
            m_budget = _budget;
        }

        public override string GetBody()
        {
            // the week's budget is {0} in the text, any other parameter follows it
            return FormatWithParams(GetBodyLookUp().Localized(), m_budget.ToCash());
        }
    }
}
