/*
 * Shows a shop category as a coloured background and icon, both looked up in PartsDatabase. It
 * reports the last category set, which starts as None.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopCategoryIcon : MonoBehaviour
{
	public Image m_background;

	public Image m_icon;

	private PartDesc.ShopCategory m_categoryID = PartDesc.ShopCategory.None;

	public PartDesc.ShopCategory CategoryID
	{
		get
		{
			return m_categoryID;
		}
	}

	public void SetCategory(PartDesc.ShopCategory category)
	{
		m_categoryID = category;
		m_background.color = PartsDatabase.GetColour(category);
		m_icon.sprite = PartsDatabase.GetSprite(category);
	}
}
