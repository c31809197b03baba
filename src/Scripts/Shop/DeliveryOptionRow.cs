/*
 * One selectable delivery choice that shows its name and cost and reports clicks to the enclosing
 * Shop. It also shows a free price while the Shop's free-delivery cheat is on, and in the esports
 * DLC it polls that cheat every frame to keep the texts current.
 */
using ElraTor;
using UnityEngine;
using UnityEngine.UI;

public class DeliveryOptionRow : MonoBehaviour
{
	public Text m_name;
	public Text m_cost;
	public GameObject m_selection;

	private DeliveryOption m_option;
	/// <summary>
	/// Holds the cheat state last shown, so Update rewrites the texts only when that state changes.
	/// </summary>
	private bool m_showingFreePostage;

	public void Init(DeliveryOption option)
	{
		m_option = option;

		m_showingFreePostage = Shop.FreeDeliveryCheatEnabled();

		m_cost.text = GetCostText(m_showingFreePostage);
		m_name.text = GetNameText(m_showingFreePostage);
	}

	private string GetCostText(bool _isFree)
	{
		if (_isFree)
		{
			// With the cheat on, every option shows a zero cost, whatever its real price.
			return 0.ToCash();
		}
		else
		{
			// A cost of zero or less shows the literal "FREE"; any other cost is formatted as
			// cash.
			return m_option.m_cost <= 0 ? "FREE" : m_option.m_cost.ToCash();
		}
	}

	private string GetNameText(bool _isFree)
	{
		string newName = m_option.m_name;

		// A price suffix is added only for a positive cost when the cheat is off: "Express"
		// costing 25 becomes "Express ($25)".
		if (m_option.m_cost > 0 && !_isFree)
        {
			newName += string.Format(" (${0})", m_option.m_cost);
		}

		return newName;
	}

	public void SetSelected(bool sel)
	{
		m_selection.SetActive(sel);
		// The cost text is visible only on the selected row.
		m_cost.gameObject.SetActive (sel);
	}

	public DeliveryOption GetOption()
	{
		return m_option;
	}

	public void OnClick()
	{
		var shop = GetComponentInParent<Shop> ();
		shop.OnSelectDelivery (m_option);
	}
	public void Update()
	{
		// Polling runs only in the esports DLC; in other modes the free state is set once, in
		// Init.
		if(GameController.IsEsportsDLC())
		{
			bool _newIsFree = Shop.FreeDeliveryCheatEnabled();

			if(m_showingFreePostage != _newIsFree)
			{
				m_showingFreePostage = _newIsFree;
				
				m_cost.text = GetCostText(m_showingFreePostage);
				m_name.text = GetNameText(m_showingFreePostage);
			}
		}
	}
}
