/*
 * Displays one auction's current or final bid, its bid count and the days remaining, and sets up a
 * shared button to act on that auction. Instantiate clones this prefab under a parent and assigns
 * the button, then Init fills in the texts and adds the click handler. OnAction removes an
 * unfinished auction or collects a finished one through CareerStatus, then rebuilds whichever
 * ancestor view contains this entry.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using I2.Loc;

public class AuctionStatus : MonoBehaviour
{
    public Text m_currentBid;
    public Text m_currentBids;
    public Text m_remaining;
    public Button m_action;

    private Auction m_auction;

    public AuctionStatus Instantiate(Auction auction, Button button, Transform parent)
    {
        AuctionStatus instance = Instantiate(this, parent);
        instance.m_action = button;
        return instance.Init(auction);
    }

    public AuctionStatus Init(Auction auction)
    {
        m_auction = auction;

        // A days-to-go value of zero marks the auction as finished, which selects the Final labels
        // instead of the Current ones and Collect instead of Remove.
        bool auctionFinished = auction.m_daysToGo == 0;
        m_currentBid.text = string.Format(!auctionFinished ? ScriptLocalization.PCBayApp.CurrentBid : ScriptLocalization.PCBayApp.FinalBid, auction.m_bid.ToCash().InBold());
        m_currentBids.text = string.Format(!auctionFinished ? ScriptLocalization.PCBayApp.CurrentNumberBids : ScriptLocalization.PCBayApp.FinalNumberBids, auction.m_numberBids.ToString().InBold());
        m_remaining.text = auctionFinished ? ScriptLocalization.PCBayApp.AuctionFinished : string.Format(ScriptLocalization.PCBayApp.RemainingDays, auction.m_daysToGo.ToString().InBold());

        // Also update the button text.
        m_action.GetComponentInChildren<Text>().text = auction.m_daysToGo == 0 ?
            ScriptLocalization.PCBayApp.Collect : ScriptLocalization.PCBayApp.Remove;
        // Listeners build up on the button, so each Init call on the same button adds one more
        // OnAction handler.
        m_action.onClick.AddListener(OnAction);

        return this;
    }

    public void OnAction()
    {
        if (m_auction.m_daysToGo != 0) {
            CareerStatus.Get().RemoveAuction(m_auction);
        }
        else {
            CareerStatus.Get().CollectAuction(m_auction);
        }

        // The career data has changed, so the containing view is rebuilt. An Inventory ancestor is
        // rebuilt with its search filters refreshed; otherwise the PCBayApp ancestor updates its
        // sell view.
        Inventory invetory = GetComponentInParent<Inventory>();
        if (invetory) invetory.ConstructInventory(true);
		else GetComponentInParent<PCBayApp>().UpdateForSell();
    }
}
