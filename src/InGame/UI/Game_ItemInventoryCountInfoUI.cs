/*
 * Shows how full the item inventory is as "used/max" on a label, and tints it with max_color_ once
 * the inventory reports it is full. Init caches the account's inventory, MoveFrame reads it every
 * frame, and Refresh fetches it again. Until Init runs, or after UnInit, MoveFrame does nothing.
 */
using UnityEngine;

namespace InGame.UI
{
	public class Game_ItemInventoryCountInfoUI : Utility.MonoObject
	{
		[UnityEngine.SerializeField]
		private UILabel							count_label_ = null;

		//-----------------------------------------------------------
		private Common.ItemInventory			inventory_ = null;
		//-----------------------------------------------------------
		// Color
		[UnityEngine.SerializeField]
		private UnityEngine.Color				normal_color_ = UnityEngine.Color.white;
		[UnityEngine.SerializeField]
		private UnityEngine.Color				max_color_ = UnityEngine.Color.red;


		//-----------------------------------------------------------
		// Method
		//-----------------------------------------------------------
		public void Init()
		{
			inventory_ = Common.AccountInfo<Common.ItemInfoManager>.instance.inventory;
		}

		public void UnInit()
		{
			inventory_ = null;
		}

		public void MoveFrame()
		{
			if(null != count_label_ &&
                null != inventory_)
			{
				// With 12 items and 40 slots the label reads "12/40".
				count_label_.text = string.Format("{0}/{1}", inventory_.GetCountOfItemInfo(), inventory_.maxSlotCount);
				count_label_.color = inventory_.isMaxCount ? max_color_ : normal_color_;
			}
		}

		public void Refresh()
		{
			UnInit();
			Init();
		}

	}
}
