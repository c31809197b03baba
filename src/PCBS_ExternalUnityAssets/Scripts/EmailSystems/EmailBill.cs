/*
 * A rent or electricity bill whose pay action charges the career and removes the mail only when
 * payment succeeds; it offers no discard action.
 */
using System;

[Serializable]
public class EmailBill : EmailMessage
{
    public enum Type
    {
        RENT,
        UTILITY
    }

    private Type m_type;
    private int m_amount;

    public Type BillType
    {
        get { return m_type; }
    }

    /// <summary>
    /// The amount, formatted as cash, becomes the message parameter {0} in the bill text.
    /// </summary>
    public EmailBill(Type type, int amount, int day)
        : base(type == Type.RENT ? "RENT_DUE" : "ELECTRICITY_DUE", type == Type.RENT ? "FROM_LANDLORD" : "FROM_ELECTRICITY", amount.ToCash(), day)
    {
        m_type = type;
        m_amount = amount;
    }

    public override string GetPositiveAction()
    {
        return string.Format(I2.Loc.ScriptLocalization.Email.PAY, m_amount.ToCash());
    }

    public override string GetNegativeAction()
    {
        return string.Empty;
    }

    public override void OnPositiveAction()
    {
        bool paid = m_type == Type.RENT ? CareerStatus.Get().PayRent(m_amount) : CareerStatus.Get().PayUtility(m_amount);
        if (paid)
        {
            Remove();
        }
    }
}
