/*
 * Row in the shop's category list that can expand into indented per-manufacturer sub-rows. A row
 * initialised with an empty manufacturer shows an expand icon. OnExpand collapses its siblings,
 * then clones itself once per distinct manufacturer among the available parts of its category,
 * inserting each clone below it. The clones are recorded in m_children so that Contract or
 * deselection can destroy them. Clicks pass the row to the parent Shop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class ShopCategory : MonoBehaviour
{
	public PartDesc.ShopCategory GetPartType()
	{
		return this.m_type;
	}

	public string GetManufacturer()
	{
		return this.m_manufacturer;
	}

	public void Init(string name, PartDesc.ShopCategory type, string manufacturer)
	{
		// Monitor rows stay uninitialised unless monitor swapping is active.
		if (type == PartDesc.ShopCategory.Monitors && !PCBS.WorkshopManager.IsMonitorSwapActive)
		{
			return;
		}
		this.m_name.text = name;
		this.m_type = type;
		this.m_manufacturer = manufacturer;
		if (type == PartDesc.ShopCategory.All || type == PartDesc.ShopCategory.Cables || type == PartDesc.ShopCategory.Misc)
		{
			this.m_expand.gameObject.SetActive(false);
			this.m_contract.gameObject.SetActive(false);
		}
		else
		{
			// Only rows without a manufacturer can expand. Sub-rows receive a manufacturer and so
			// get no expand icon.
			this.m_expand.gameObject.SetActive(manufacturer == string.Empty);
			this.m_contract.gameObject.SetActive(false);
		}
		this.m_select.SetActive(false);
	}

	public void OnExpand()
	{
		bool collapsed = this.m_children.Count == 0;
		if (collapsed)
		{
			// Every sibling is collapsed first, so at most one category is expanded. Each sibling
			// must carry a ShopCategory.
			for (int i = 0; i < base.transform.parent.childCount; i++)
			{
				base.transform.parent.GetChild(i).GetComponent<ShopCategory>().Contract();
			}
			IEnumerable<string> manufacturers = (from x in base.GetComponentInParent<Shop>().GetPartsForSale()
			where (this.m_type == PartDesc.ShopCategory.All || x.m_part.m_shopCategory == this.m_type) && CareerStatus.Get().IsAvailableInShop(x.m_part)
			select x.m_part.m_manufacturer).Distinct<string>();
			foreach (string text in manufacturers)
			{
				ShopCategory shopCategory = UnityEngine.Object.Instantiate<ShopCategory>(this, base.transform.parent);
				// Each clone goes directly after this row, so later manufacturers end up above
				// earlier ones. For A then B, the order becomes row, B, A.
				shopCategory.transform.SetSiblingIndex(base.transform.GetSiblingIndex() + 1);
				shopCategory.Init("<size=15>    " + text + "</size>", this.m_type, text);
				this.m_children.Add(shopCategory);
			}
			this.m_expand.gameObject.SetActive(false);
			this.m_contract.gameObject.SetActive(true);
		}
		else
		{
			this.Contract();
		}
	}

	public void Contract()
	{
		if (this.m_children.Count > 0)
		{
			foreach (ShopCategory shopCategory in this.m_children)
			{
				UnityEngine.Object.Destroy(shopCategory.gameObject);
			}
			this.m_children.Clear();
			this.m_expand.gameObject.SetActive(true);
			this.m_contract.gameObject.SetActive(false);
		}
	}

	public void OnClick()
	{
		base.GetComponentInParent<Shop>().OnSelectCategory(this);
	}

	public void SetSelected(bool sel)
	{
		this.m_select.SetActive(sel);
		// Deselecting a row also removes its manufacturer sub-rows.
		if (!sel && this.m_children.Count > 0)
		{
			this.Contract();
		}
	}

	public Text m_name;

	public Image m_expand;

	public Image m_contract;

	public GameObject m_select;

	private PartDesc.ShopCategory m_type;

	private string m_manufacturer;

	private List<ShopCategory> m_children = new List<ShopCategory>();
}
