/*
 * List row or detail view for one offer; its buttons forward the offer to the enclosing PCBayApp.
 */
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PCBayItem : BaseShopItem
{
	public UnityEngine.UI.Button m_addToCart;
	public UnityEngine.UI.Text m_price;
	public UnityEngine.UI.Text m_delivery;
	private Offer m_offer;

	public void Init(Offer offer)
	{
		this.m_offer = offer;
		if (offer.m_computer != null)
		{
			base.Init(offer.m_computer);
		}
		else
		{
			PartDesc desc = PartsDatabase.GetDesc(offer.m_id, null);
			base.Init(desc);
		}
		this.m_price.text = offer.m_cost.ToCash();
		// The delivery text is optional on the prefab. When it is present, the price also gets the
		// discount against the RRP.
		if (this.m_delivery)
		{
			Text price = this.m_price;
			// Uses integer math, e.g. a cost of 80 with an RRP of 100 gives 8000 / 100 - 100 =
			// -20, shown in red two points smaller. The RRP must be nonzero, since integer
			// division by zero throws.
			price.text = price.text + " " + (offer.m_cost * 100 / offer.m_rrp - 100).ToPercentage().InColour(Color.red).AtSize(this.m_price.fontSize - 2);
			this.m_delivery.text = string.Format(ScriptLocalization.PCBayApp.ITEM_DELIVERY, offer.m_delivery);
		}
	}

	public void OnBack()
	{
		base.GetComponentInParent<PCBayApp>().OnBack();
	}

	public void OnClick()
	{
		base.GetComponentInParent<PCBayApp>().OnShowItem(this.m_offer);
	}

	public void OnAddToCart()
	{
		base.GetComponentInParent<PCBayApp>().OnBuyAction(this.m_offer);
	}
}
