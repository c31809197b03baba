/*
 * Bottom checkout row that shows the total and the cash text, and forwards the buy click to the
 * enclosing Shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckoutFinalRow : MonoBehaviour
{
	public Text  m_total;
	public Text  m_cash;
	public Button m_buyButton;
	
	public void Set(string total, string cash, bool canBuy)
	{
		m_total.text = total;
		m_cash.text = cash;
		m_buyButton.interactable = canBuy;
	}
	
	public void OnBuy()
	{
		// The Shop is found up the hierarchy, so this row has to sit under a Shop object.
		var shop = GetComponentInParent<Shop> ();
		shop.OnBuy ();
	}
}
