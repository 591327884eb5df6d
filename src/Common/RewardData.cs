/*
 * Pairs an item id with a count. Its descriptive properties read the item table on every access
 * instead of caching the result.
 */
using UnityEngine;
using Net.Packets;

namespace Common
{
public struct RewardData
{
	public RewardData(int item_id, long count)
	{
		item_id_ = item_id;
		count_ = count;
	}

	public int itemID
	{
		get { return item_id_; }
		set { item_id_ = value; }
	}

	public long count
	{
		get { return count_; }
		set { count_ = value; }
	}

	public ItemTableData itemTableData
	{
		// Each property below repeats this lookup by item_id_, so the values follow whatever the
		// table currently holds.
		get { return GameTable<ItemTableDataManager>.instance.GetItemTableDataByID(item_id_); }
	}

	public ItemType itemType
	{
		get { return itemTableData.itemType; }
	}

	public string name
	{
		get { return itemTableData.name; }
	}

	public string description
	{
		get { return itemTableData.description; }
	}

	public Texture iconTexture
	{
		get { return itemTableData.iconTexture; }
	}

	private int item_id_;
	private long count_;
}
}
