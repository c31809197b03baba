/*
 * Serializable shop offer holding a part id, price, delivery and inventory. The part description
 * is looked up lazily because its cache is not serialized.
 */
using System;

[Serializable]
public class ShopEntry
{
	public ShopEntry(PartDesc part)
	{
		this.m_cachedPart = part;
		this.m_partId = part.m_id;
		this.m_cost = part.m_price;
		this.m_delivery = -1;
	}

	public ShopEntry(string part, int cost, int delivery)
	{
		this.m_cachedPart = PartsDatabase.GetDesc(part, null);
		this.m_partId = this.m_cachedPart.m_id;
		this.m_cost = cost;
		this.m_delivery = delivery;
	}

	public PartDesc m_part
	{
		get
		{
			// After deserialization the cache is empty, so it is refilled from the stored id on
			// first access.
			if (this.m_cachedPart == null)
			{
				this.m_cachedPart = PartsDatabase.GetDesc(this.m_partId, null);
			}
			return this.m_cachedPart;
		}
	}

	public int m_cost;

	public int m_delivery;

	private string m_partId;

	public int m_inventory;

	[NonSerialized]
	private PartDesc m_cachedPart;
}
