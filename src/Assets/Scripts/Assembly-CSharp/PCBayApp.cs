/*
 * Marketplace app with a buy list of today's offers, a sell list of auctions, an item detail page
 * and a message page, shown one at a time through SetState. Every state change and every OS focus
 * gain calls OnGainFocus, which rebuilds the list for the current state from CareerStatus. Viewing
 * the buy list marks today's offers as seen, which clears the badge that NeedsBadge reports. Item
 * rows call back into OnShowItem and OnBuyAction; OnBuyAction spends cash, schedules the delivery
 * and consumes the offer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PCBayApp : MonoBehaviour, IBadgedApp
{
	private enum State
	{
		BUY,
		SELL,
		ITEM_INFO,
		MESSAGE
	}

	public UnityEngine.GameObject m_buyPage;
	public UnityEngine.GameObject m_messagePage;
	public PCBayItem m_itemInfoPage;
	public UnityEngine.UI.Text m_balance;
	public UnityEngine.UI.ScrollRect m_buyItems;
	public UnityEngine.UI.ScrollRect m_sellItems;
	public UnityEngine.UI.Text m_messageText;
	public PCBayAuction m_auctionStatusPrefab;
	public UnityEngine.UI.Button m_buyButton;
	public UnityEngine.UI.Button m_sellButton;
	public PCBayItem m_buyItemPrefab;
	private OS m_os;
	/// <summary>
	/// Decides what OnGainFocus rebuilds; the ITEM_INFO and MESSAGE states rebuild nothing.
	/// </summary>
	private PCBayApp.State m_state;
	/// <summary>
	/// Starts at int.MinValue so the first Update always writes the balance text; later frames
	/// rewrite it only when the cash changes.
	/// </summary>
	private int m_lastUpdateBalance = int.MinValue;

	private void Start()
	{
		this.m_buyButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnBuy));
		this.m_sellButton.onClick.AddListener(new UnityEngine.Events.UnityAction(this.OnSell));
		// SetState runs before m_os is assigned; OnGainFocus does not use m_os, so this order
		// works.
		this.SetState(PCBayApp.State.BUY);
		this.m_os = base.GetComponentInParent<OS>();
		// Removed again in OnDestroy so the OS event stops calling into a destroyed app.
		this.m_os.m_gainFocus += this.OnGainFocus;
	}

	public void OnDestroy()
	{
		this.m_os.m_gainFocus -= this.OnGainFocus;
	}

	private void Update()
	{
		int cash = CareerStatus.Get().GetCash();
		if (cash != this.m_lastUpdateBalance)
		{
			this.m_balance.text = CareerStatus.Get().GetCash().ToCash();
			this.m_lastUpdateBalance = cash;
		}
	}

	public void OnBuy()
	{
		this.SetState(PCBayApp.State.BUY);
	}

	public void OnSell()
	{
		this.SetState(PCBayApp.State.SELL);
	}

	private void SetState(PCBayApp.State state)
	{
		this.m_state = state;
		this.m_buyPage.SetActive(state == PCBayApp.State.BUY);
		this.m_messagePage.SetActive(state == PCBayApp.State.MESSAGE);
		this.m_itemInfoPage.gameObject.SetActive(state == PCBayApp.State.ITEM_INFO);
		// The sell list is its own object rather than a page; UpdateForSell can also show the
		// message page over it.
		this.m_sellItems.gameObject.SetActive(state == PCBayApp.State.SELL);
		this.m_buyButton.interactable = (state != PCBayApp.State.BUY);
		this.m_sellButton.interactable = (state != PCBayApp.State.SELL);
		this.OnGainFocus();
	}

	private void OnGainFocus()
	{
		if (this.m_state == PCBayApp.State.BUY)
		{
			CareerStatus.Get().MarkTodaysOffersSeen();
			this.UpdateForBuy();
		}
		else if (this.m_state == PCBayApp.State.SELL)
		{
			this.UpdateForSell();
		}
	}

	private void UpdateForBuy()
	{
		// Old rows are destroyed first, so each rebuild shows the current offers once.
		UnityExt.DestroyAllChildren(this.m_buyItems.content);
		foreach (Offer item in CareerStatus.Get().GetTodaysOffers())
		{
			UnityEngine.Object.Instantiate<PCBayItem>(this.m_buyItemPrefab, this.m_buyItems.content).Init(item);
		}
	}

	public void UpdateForSell()
	{
		UnityExt.DestroyAllChildren(this.m_sellItems.content);
		IEnumerable<Auction> auctions = CareerStatus.Get().GetAuctions();
		// With no auctions, the message page stands in for an empty list.
		if (auctions.Any<Auction>())
		{
			this.m_messagePage.SetActive(false);
			foreach (Auction a in auctions)
			{
				PCBayAuction pcbayAuction = UnityEngine.Object.Instantiate<PCBayAuction>(this.m_auctionStatusPrefab, this.m_sellItems.content);
				pcbayAuction.Init(a);
			}
		}
		else
		{
			this.m_messagePage.SetActive(true);
			this.m_messageText.text = I2.Loc.ScriptLocalization.PCBayApp.NothingForSale;
		}
	}

	private void ShowMessage(string message)
	{
		this.SetState(PCBayApp.State.MESSAGE);
		this.m_messageText.text = message;
	}

	public bool NeedsBadge()
	{
		return !CareerStatus.Get().HaveTodaysOffersBeenSeen();
	}

	public void OnBack()
	{
		this.SetState(PCBayApp.State.BUY);
	}

	public void OnShowItem(Offer item)
	{
		this.m_itemInfoPage.Init(item);
		this.SetState(PCBayApp.State.ITEM_INFO);
	}

	public void OnBuyAction(Offer item)
	{
		// Nothing is scheduled or consumed unless SpendCash succeeds.
		if (CareerStatus.Get().SpendCash(item.m_cost, false))
		{
			// Whole computers are delivered as the computer object, and single parts by part id.
			if (item.m_computer != null)
			{
				CareerStatus.Get().GetCalendar().ScheduleDelivery(item.m_delivery, item.m_computer, item.m_cost, false);
			}
			else
			{
				CareerStatus.Get().GetCalendar().ScheduleDelivery(item.m_delivery, item.m_id, item.m_cost, false);
			}
			CareerStatus.Get().ConsumeOffer(item);
			DeliveryOption delivery = CareerConstants.s_PCBayDelivery;
			// The delivery message is formatted with the offer's delivery value as argument 0. The
			// buy list is rebuilt behind the message, so the consumed offer is gone when OnBack
			// returns to it.
			this.ShowMessage(string.Format(delivery.m_message, item.m_delivery));
			this.UpdateForBuy();
			SoundPlayer.Get().Play2DSound(SoundPlayer.Get().m_purchaseItemSound);
		}
		else
		{
			this.ShowMessage(I2.Loc.ScriptLocalization.ShopApp.PURCHASE_FAILED);
		}
	}
}
