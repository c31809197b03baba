/*
 * Shows one part's name, category icon and a price, using the chosen price mode. The price can be
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class JobStatusPart : MonoBehaviour
{
    public Text                 m_text;
    public Text                 m_price;
    public ShopCategoryIcon     m_icon;

    public enum PriceMode
    {
        Invoice,
        Resale,
        Retail
    }

    /// <summary>
    /// Invoice mode uses the budget value, Resale the resale value and Retail the new value.
    /// </summary>
    public void Init(PartInstance pi, PriceMode priceMode, bool _showPartPrice = true)
    {
        m_text.text     = pi.GetPart().m_uiName;

        switch (priceMode)
        {
            case PriceMode.Invoice :    m_price.text = pi.GetBudgetValue().ToCash(); break;
            case PriceMode.Resale:      m_price.text = pi.GetResaleValue().ToCash(); break;
            case PriceMode.Retail:      m_price.text = pi.GetNewValue().ToCash();    break;
        }

        m_icon.SetCategory(pi.GetPart().m_shopCategory);
        m_price.gameObject.SetActive(_showPartPrice);
    }
}
