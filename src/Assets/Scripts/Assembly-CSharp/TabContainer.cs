/*
 * Manages a row of tab buttons and the inventory tabs they stand for. The clicked or current
 * button is made non-interactable to mark it as selected. Tab visibility is routed through each
 * tab's TrySetActive.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TabContainer : MonoBehaviour
{
	public InventoryTab[] m_tabs;

	private Button[] m_buttons;

	public void InitTabs()
	{
		// Inactive buttons are included. Because the later methods use m_buttons, this must run
		// before them.
		m_buttons = GetComponentsInChildren<Button>(true);
		Button[] buttons = m_buttons;
		for (int i = 0; i < buttons.Length; i++)
		{
			Button button = buttons[i];
			// Each listener captures its own loop copy of button.
			button.onClick.AddListener(delegate
			{
				OnClick(button);
			});
		}
	}

	private void OnClick(Button button)
	{
		Button[] buttons = m_buttons;
		foreach (Button button2 in buttons)
		{
			button2.interactable = button2 != button;
		}
	}

	public void SetCurrent(int index)
	{
		// The index follows child order. An index outside the array leaves every button
		// interactable.
		for (int i = 0; i < m_buttons.Length; i++)
		{
			m_buttons[i].interactable = i != index;
		}
	}

	public void SetTabVisible(PartDesc.ShopID shopID, bool visibility)
	{
		InventoryTab[] tabs = m_tabs;
		foreach (InventoryTab inventoryTab in tabs)
		{
			// None never matches, and every tab with a matching shop changes.
			if (inventoryTab != null && shopID != PartDesc.ShopID.None && shopID == inventoryTab.m_shopID)
			{
				inventoryTab.TrySetActive(visibility);
			}
		}
	}

	public void SetAllTabsVisible(bool visibility)
	{
		InventoryTab[] tabs = m_tabs;
		foreach (InventoryTab inventoryTab in tabs)
		{
			// The peripheral-shop rule in TrySetActive still applies here.
			inventoryTab.TrySetActive(visibility);
		}
	}

	public PartDesc.ShopID[] VisibleTabs()
	{
		List<PartDesc.ShopID> list = new List<PartDesc.ShopID>();
		for (int i = 0; i < m_tabs.Length; i++)
		{
			// Counts tabs by their own active flag, in array order.
			if (m_tabs[i].gameObject.activeSelf)
			{
				list.Add(m_tabs[i].m_shopID);
			}
		}
		return list.ToArray();
	}
}
