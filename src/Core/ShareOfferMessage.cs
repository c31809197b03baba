/*
 * An email offering a share purchase: the subject and body come from localization keys numbered by
 * the offer, and the pay action asks the career status to buy; the email removes itself only when
 * that purchase succeeds.
 */
using System;

[Serializable]
public class ShareOfferMessage : Email
{
    private int m_offerNumber;
    private int m_shares;
    private int m_cost;

    public ShareOfferMessage(int day, int offerNumber, int shares, int cost) : base(day)
    {
        m_offerNumber = offerNumber;
        m_shares = shares;
        m_cost = cost;
    }

    public override string GetBody()
    {
        // Body arguments in order are the share percentage, the cost as cash and the business
        // name.
        return string.Format(("Email/SHARE_OFFER_BODY_" + m_offerNumber).Localized(), m_shares.ToPercentage(), m_cost.ToCash(), CareerStatus.Get().GetBusinessName());
    }

    public override string GetFrom()
    {
        return I2.Loc.ScriptLocalization.Email.FROM_WELLWISHER;
    }

    public override string GetSubject()
    {
        return ("Email/SHARE_OFFER_SUBJECT_" + m_offerNumber).Localized();
    }

    public override string GetPositiveAction()
    {
        return string.Format(I2.Loc.ScriptLocalization.Email.PAY, m_cost.ToCash());
    }

    public override string GetNegativeAction()
    {
        return String.Empty;
    }

    public override void OnPositiveAction()
    {
        if (CareerStatus.Get().BuyShare(m_offerNumber, m_shares, m_cost))
        {
            Remove();
        }
    }
}
