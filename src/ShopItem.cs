/*
 * Shop list entry for one part. Init fills the price, level lock, ownership and inventory labels
 * from a ShopEntry. Clicks send the entry to the parent Shop to view or buy it, unless the item is
 * locked. When the part has variants, prev and next cycle through the base part plus those
 * variants available in the shop, and the entry is replaced by a list-price entry for the chosen
 * one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ShopItem : BaseShopItem
{
	public ShopEntry Entry
	{
		get
		{
			return this.m_entry;
		}
	}

	public void Init(ShopEntry entry)
	{
		this.m_entry = entry;
		PartDesc part = entry.m_part;
		// Variant buttons are configured only when m_prev is assigned.
		if (this.m_prev)
		{
			this.SetVariantsButtons(part);
		}
		base.Init(part);
		this.m_price.text = entry.m_cost.ToCash();
		// Locked by level when the part's kudos requirement exceeds the player's current kudos.
		bool levelLocked = part.m_kudosUnlock > CareerStatus.Get().GetKudos();
		// The level lock applies only if the unlock overlay exists and the part is neither
		// platform-locked nor an uninstalled DLC. Otherwise the item starts unlocked.
		if (this.m_unlock && !part.m_isPlatformLocked && (!part.m_isDLC || part.m_isDLCInstalled))
		{
			this.m_unlock.SetActive(levelLocked);
			if (levelLocked)
			{
				this.m_unlockText.text = string.Format(ScriptLocalization.ShopApp.UnlockAtLevel, LevelProgression.GetLevel(part.m_kudosUnlock));
			}
			this.m_locked = levelLocked;
		}
		else
		{
			this.m_locked = false;
		}
		if (this.m_installed)
		{
			// Owned means a one-time purchase the player has ever had, or a peripheral already in
			// the peripheral inventory. Owned items show as installed and can't be opened or
			// bought.
			bool owned = part.IsOneTimePurchase() && CareerStatus.Get().EverHad(part.m_id);
			bool isPeripheral = PartDesc.s_peripheralTypes.Contains(part.m_type);
			if (isPeripheral)
			{
				owned |= CareerStatus.Get().IsInPeripheralInventory(part);
			}
			this.m_installed.SetActive(owned);
			this.m_buyPrice.SetActive(!owned);
			this.m_locked = (this.m_locked || owned);
		}
		this.UpdateInventoryCountText();
	}

	private void SetVariantsButtons(PartDesc part)
	{
		this.m_prev.onClick.RemoveAllListeners();
		this.m_next.onClick.RemoveAllListeners();
		this.m_prev.gameObject.SetActive(part.m_variants != null);
		this.m_next.gameObject.SetActive(part.m_variants != null);
		if (part.m_variants != null)
		{
			this.m_variants = new List<PartDesc>();
			this.m_variants.Add(part);
			// Index 0 is always the base part, and only variants currently available in the shop
			// follow it.
			this.m_variants.AddRange(part.m_variants.Where((PartDesc x) => CareerStatus.Get().IsAvailableInShop(x)));
			this.m_prev.onClick.AddListener(delegate()
			{
				this.ChangeVariant(-1);
			});
			this.m_next.onClick.AddListener(delegate()
			{
				this.ChangeVariant(1);
			});
		}
	}

	public void UpdateInventory(int inventory)
	{
		if (this.m_entry.m_inventory != inventory)
		{
			this.m_entry.m_inventory = inventory;
			this.UpdateInventoryCountText();
		}
	}

	public void UpdateInventoryCountText()
	{
		if (this.m_inventoryCount)
		{
			// The count shows only for parts that can be bought repeatedly and have stock above
			// zero.
			if (this.m_entry.m_inventory > 0 && !this.m_entry.m_part.IsOneTimePurchase())
			{
				this.m_inventoryCount.gameObject.SetActive(true);
				this.m_inventoryCount.text = string.Format(ScriptLocalization.ShopApp.InventoryCount, this.m_entry.m_inventory);
			}
			else
			{
				this.m_inventoryCount.gameObject.SetActive(false);
			}
		}
	}

	public void ChangeVariant(int dir)
	{
		// Wraps in both directions. With 3 variants at index 0, dir -1 gives (0 - 1 + 3) % 3 = 2.
		this.m_currentVariant = (this.m_currentVariant + dir + this.m_variants.Count) % this.m_variants.Count;
		PartDesc partDesc = this.m_variants[this.m_currentVariant];
		base.Init(partDesc);
		this.m_price.text = partDesc.m_price.ToCash();
		// The replacement entry uses the variant's list price and the part-based constructor's
		// default delivery.
		this.m_entry = new ShopEntry(partDesc);
	}

	public void OnBack()
	{
		base.GetComponentInParent<Shop>().OnBack();
	}

	public void OnClick()
	{
		if (!this.m_locked)
		{
			base.GetComponentInParent<Shop>().OnShowItem(this.m_entry);
		}
	}

	public void OnAddToCart()
	{
		if (!this.m_locked)
		{
			base.GetComponentInParent<Shop>().OnBuyAction(this.m_entry);
		}
	}

	public Button m_addToCart;

	public Text m_price;

	public GameObject m_unlock;

	public Text m_unlockText;

	public GameObject m_buyPrice;

	public GameObject m_installed;

	public Text m_inventoryCount;

	public Button m_prev;

	public Button m_next;

	private ShopEntry m_entry;

	private bool m_locked;

	private List<PartDesc> m_variants;

	private int m_currentVariant;
}
