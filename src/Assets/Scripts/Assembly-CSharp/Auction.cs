using System;
using UnityEngine;

[Serializable]
public class Auction
{
	// How far the final bid can land from what the item is worth on the market, in percent
	private const int s_minFinalBidPercentage = 80;
	private const int s_maxFinalBidPercentage = 120;
	// New bids placed on a day the price goes up
	private const int s_minBidsPerDay = 1;
	private const int s_maxBidsPerDay = 4;

	public PartInstance m_item;
	public ComputerSave m_computerItem;
	public int m_bid;
	public int m_daysToGo;
	public int m_numberBids;

	private int m_days;
	private int m_finalBidPercentage;

	public Auction(PartInstance item, int days)
	{
		m_item = item;
		Start(days);
	}

	public Auction(ComputerSave computer, int days)
	{
		m_computerItem = computer;
		m_item = computer.caseID;
		Start(days);
	}

	private void Start(int days)
	{
		m_days = Mathf.Max(days, 1);
		m_daysToGo = m_days;
		m_bid = 0;
		m_numberBids = 0;
		m_finalBidPercentage = UnityEngine.Random.Range(s_minFinalBidPercentage, s_maxFinalBidPercentage + 1);
		if (GameController.Get())
		{
			Tutorial.OnAuctionStart();
		}
	}

	public void OnDayEnd()
	{
		if (m_daysToGo <= 0)
		{
			return;
		}
		--m_daysToGo;

		// bidding heats up towards the close: the bid follows the square of the time gone
		int finalBid = GetMarketValue() * m_finalBidPercentage / 100;
		float gone = (m_days - m_daysToGo) / (float)m_days;
		int bid = m_daysToGo == 0 ? finalBid : (int)(finalBid * gone * gone);
		if (bid > m_bid)
		{
			m_bid = bid;
			m_numberBids += UnityEngine.Random.Range(s_minBidsPerDay, s_maxBidsPerDay + 1);
		}

		if (m_daysToGo == 0 && GameController.Get())
		{
			Tutorial.OnAuctionEnd();
		}
	}

	private int GetMarketValue()
	{
		if (m_computerItem != null)
		{
			return m_computerItem.GetResaleValue();
		}
		float value = m_item.GetResaleValue();
		CareerStatus status = CareerStatus.Get();
		if (status)
		{
			PartDesc part = m_item.GetPart();
			value *= status.GetMarketValue(part.m_shopCategory.ToString()) / 100.0f;
			if (!string.IsNullOrEmpty(part.m_manufacturer))
			{
				value *= status.GetMarketValue(part.m_manufacturer) / 100.0f;
			}
		}
		return (int)value;
	}
}
