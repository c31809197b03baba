/*
 * A shop tab whose visibility requests pass through one rule: the peripheral-shop tab stays hidden
 * unless the workshop swap is active.
 */
using UnityEngine;
using PCBS;

public class InventoryTab : MonoBehaviour
{
	public PartDesc.ShopID m_shopID;

	public void TrySetActive(bool active)
	{
        if(m_shopID == PartDesc.ShopID.PeripheralShop)
        {
            if (!WorkshopManager.IsSwapActive)
                active = false;
        }
        base.gameObject.SetActive(active);
    }

}
