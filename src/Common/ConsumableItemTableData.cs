/*
 * Consumable row: its kind, an int cool time and a float rate.
 */
using UnityEngine;

namespace Common
{
	public interface ConsumableItemTableData : ItemTableData {
		ConsumableItemType consumableType {get;}

		int coolTime {get;}
		float rate {get;}
	}
}
