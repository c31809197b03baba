/*
 * Scrolling shop list that spreads item creation over several frames. InitPool must run once
 * first, then callers Clear the list and Add entries. A coroutine started on enable polls each
 * frame and fills pending entries with pooled ShopItems. It raises OnFinishedCreatingItems in the
 * frame the item count catches up with a non-empty entry list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopItemList : MonoBehaviour
{
	public List<ShopItem> ShopItems { get; private set; }

	public event ShopItemList.FinishedCreatingItemsHandler OnFinishedCreatingItems;

	public void InitPool()
	{
		this.m_pool = new Pool<ShopItem>(this.m_itemPrefab, this.m_itemList.content.transform, this.m_initialSize);
		this.m_shopEntries = new List<ShopEntry>();
		this.ShopItems = new List<ShopItem>();
	}

	public void OnEnable()
	{
		base.StartCoroutine(this.CoCreateItems());
	}

	public void Clear()
	{
		// Scrolls back to the top and returns every item to the pool before the lists are emptied.
		this.m_itemList.verticalNormalizedPosition = 1f;
		this.m_pool.ReleaseAllObjects();
		this.m_shopEntries.Clear();
		this.ShopItems.Clear();
	}

	public void Add(ShopEntry part)
	{
		this.m_shopEntries.Add(part);
	}

	private IEnumerator CoCreateItems()
	{
		for (;;)
		{
			// The null checks cover frames before InitPool has created the lists.
			if (this.ShopItems != null && this.m_shopEntries != null && this.ShopItems.Count < this.m_shopEntries.Count)
			{
				// At most five items per frame. For example, 12 entries are built as 5, 5, then 2.
				int target = Mathf.Min(this.ShopItems.Count + 5, this.m_shopEntries.Count);
				while (this.ShopItems.Count < target)
				{
					ShopEntry entry = this.m_shopEntries[this.ShopItems.Count];
					ShopItem poolObject = this.m_pool.GetPoolObject();
					poolObject.Init(entry);
					this.ShopItems.Add(poolObject);
				}
				if (this.m_shopEntries.Count > 0 && this.ShopItems.Count == this.m_shopEntries.Count && this.OnFinishedCreatingItems != null)
				{
					this.OnFinishedCreatingItems();
				}
			}
			yield return null;
		}
	}

	public ScrollRect m_itemList;

	public int m_initialSize = 20;

	[Header("Pool")]
	public ShopItem m_itemPrefab;

	public Pool<ShopItem> m_pool;

	private List<ShopEntry> m_shopEntries;

	public delegate void FinishedCreatingItemsHandler();
}
