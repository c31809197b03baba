/*
 * Sell-list row for one auction: it shows the auctioned computer if there is one, otherwise the
 * auctioned part, and passes the auction to the AuctionStatus component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;

public class PCBayAuction : BaseShopItem
{
	private Auction m_auction;

	public void Init(Auction auction)
	{
		this.m_auction = auction;
		if (this.m_auction.m_computerItem != null)
		{
			base.Init(this.m_auction.m_computerItem);
		}
		else
		{
			base.Init(this.m_auction.m_item.GetPart());
		}
		base.GetComponent<AuctionStatus>().Init(this.m_auction);
	}
}
