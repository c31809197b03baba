/*
 * At Start, creates a Shop from a prefab under this object and passes it the shop id, category
 * list and faux pages. Exposes the colour that landing tiles use.
 */
using System;
using UnityEngine;

public class ShopHeader : MonoBehaviour
{
	public Color ShopCategoriesColor
	{
		get
		{
			return this.m_shopCategoriesColor;
		}
	}

	private void Start()
	{
		Shop shop = UnityEngine.Object.Instantiate<Shop>(this.m_shopPrefab, base.transform);
		shop.Init(this.m_shopID, this.m_shopCategories, this.m_fauxCategories);
	}

	public PartDesc.ShopID m_shopID;

	public PartDesc.ShopCategory[] m_shopCategories;

	public Shop m_shopPrefab;

	[SerializeField]
	private Color m_shopCategoriesColor;

	protected Shop m_shop;

	public FauxCategoryPage[] m_fauxCategories = new FauxCategoryPage[0];
}
