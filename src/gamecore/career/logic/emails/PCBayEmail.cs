/*
 * Builds an email listing the day's discounted offers and market trends. A RandomText seeded with
 * the day and the PCBayEmail key supplies the text and calls GetTag to expand the TodaysOffers and
 * TodaysTrends tags. That RandomText is not serialized, so OnDeserialization rebuilds it. The
 * constructor calls OnDeserialization directly so a new email has its text ready too.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using System.Runtime.Serialization;
using System.Linq;

[System.Serializable]
public class PCBayEmail : Email, IDeserializationCallback {
		
	
	private int m_day;
	private Offer[] m_offers;

	[System.NonSerialized]
	private RandomText m_text;
	
	public PCBayEmail(int day, List<Offer> offers) : base(day) {
		m_day = day;
		m_offers = offers.ToArray();
		OnDeserialization(null);
	}
	
	#region IDeserializationCallback implementation
	public void OnDeserialization (object sender)
	{
		m_text = new RandomText(m_day, "PCBayEmail", GetTag);
	}
	public string GetTag (string tag)
	{
		switch(tag) {
		
		case "TodaysOffers" : return TodaysOffers();
		case "TodaysTrends" : return TodaysTrends();
		
		}
		// Any other tag expands to an empty string.
		return string.Empty;
	}
	
	string TodaysOffers() {
		
		// Each line gives the name (the computer's UI name, or the part's by id), the cost in bold
		// and the change from RRP in red. For example, a cost of 80 against an RRP of 100 gives
		// 80*100/100-100 = -20; integer division truncates.
		return string.Join("\n", m_offers.Select(x => string.Format("{0} {1} {2}", (x.m_computer == null ? PartsDatabase.GetDesc(x.m_id, null).m_uiName : x.m_computer.GetUIName()), x.m_cost.ToCash().InBold(), (x.m_cost*100/x.m_rrp - 100).ToPercentage().InColour(Color.red))).ToArray());
	}
	
	string TodaysTrends() {
		// feed into the main trend tag, and add localisation
		return string.Join("\n", CareerStatus.Get().GetTrends(m_day).Select(x => string.Format(m_text.GetTerm(x.m_trend.ToString()), x.m_cat.m_uiName.InBold())).ToArray());
	}
	#endregion
	public override string GetBody ()
	{
		return m_text.GetTerm("Body");
	}
	public override string GetFrom ()
	{
		return m_text.GetTerm("From");
	}
	public override string GetSubject ()
	{
		return m_text.GetTerm("Subject");
	}
}
