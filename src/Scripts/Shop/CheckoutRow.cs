/*
 * One cart line in checkout that shows a part's category, name, icon, unit price, quantity and
 * line total. The add, delete and remove clicks change the enclosing Shop's cart and keep the
 * local quantity in step for display.
 */
using UnityEngine;
using UnityEngine.UI;

public class CheckoutRow : MonoBehaviour
{
	public Text  m_category;
	public Text  m_name;
	public Image m_image;
	public Text  m_price;
	public Text  m_quantity;
	public Text  m_total;
	public Button m_add;
	public Button m_delete;

	/// <summary>
	/// This is a local count for display; Shop keeps the real cart, and the add and delete handlers
	/// change both together.
	/// </summary>
	private int m_quantityNo;
	private ShopEntry m_entry;

	public void Init(ShopEntry entry, int quantity)
	{
		m_entry = entry;
		PartDesc part = entry.m_part;
		m_quantityNo = quantity;

		// The category label is localized through the key "ShopApp/" plus the part's shop
		// category.
		m_category.text = ("ShopApp/" + part.m_shopCategory).Localized(true);
		m_name.text = part.m_uiName;
		m_price.text = entry.m_cost.ToCash();
		m_image.sprite = PartsDatabase.GetProductIcon(part);

		if (m_entry.m_part.IsOneTimePurchase ())
		{
			// Just buy them all right away with no quantity
			m_add.gameObject.SetActive (false);
			m_delete.gameObject.SetActive (false);
		}

		UpdateQuantity ();
	}

	private void UpdateQuantity()
	{
		m_quantity.text = m_quantityNo.ToString ();
		// The line total is the unit cost times the quantity: for example, a cost of 50 with a
		// quantity of 3 shows 150 in cash format.
		m_total.text = (m_entry.m_cost * m_quantityNo).ToCash ();
	}

	public void OnAdd()
	{
		var shop = GetComponentInParent<Shop> ();
		shop.AddItem (m_entry);
		// The local count is changed after the Shop call, so the text follows the cart one unit at
		// a time.
		m_quantityNo++;
		UpdateQuantity ();
	}

	public void OnDelete()
	{
		var shop = GetComponentInParent<Shop> ();
		shop.RemoveItem (m_entry);
		m_quantityNo--;
		UpdateQuantity ();
	}

	/// <summary>
	/// Removes the entry from the Shop once for each unit counted on this row, which clears the
	/// whole line; m_quantityNo and the texts are left as they are.
	/// </summary>
	public void OnRemove()
	{
		var shop = GetComponentInParent<Shop> ();
		for (int i = 0; i < m_quantityNo; i++) 
		{
			shop.RemoveItem (m_entry);
		}
	}

	public void OnShowItem()
	{
		// One-time purchases have no item page, so clicks on them are ignored.
		if (!m_entry.m_part.IsOneTimePurchase ()) 
		{
			var shop = GetComponentInParent<Shop> ();
			shop.ShowItemPage (m_entry);
		}
	}
}
