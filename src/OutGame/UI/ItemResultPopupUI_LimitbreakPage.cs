/*
 * Panels for the limit break result: on failure they show the bonus probability before and after
 * using a string table format, and on success the maximum level before and after.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;

namespace OutGame.UI
{
	public class ItemResult_LimitbreakPageFailBonusProbUI : MonoObject
	{
		[SerializeField]
		private UILabel prev_bonus_prob_label_;
		[SerializeField]
		private UILabel curr_bonus_prob_label_;

		//==============================
		// public
		//==============================
		public void SetPrevBonusProb(float prob)
		{
			// The probability is placed into the string table entry for this key, so the shown
			// wording comes from that table.
			this.prev_bonus_prob_label_.text = Common.StringTable.Format("KEY_ITEMRESULT_1", prob);
		}

		public void SetCurrBonusProb(float prob)
		{
			this.curr_bonus_prob_label_.text = Common.StringTable.Format("KEY_ITEMRESULT_1", prob);
		}
	}

	public class ItemResult_LimitbreakPageFailUI : MonoObject
	{
		[SerializeField]
		private ItemResult_LimitbreakPageFailBonusProbUI bonus_prob_ui_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			// Reads limitbreakBonusProb from both items and writes it to the previous and current
			// labels.
			this.bonus_prob_ui_.SetPrevBonusProb(prev_info.limitbreakBonusProb);
			this.bonus_prob_ui_.SetCurrBonusProb(curr_info.limitbreakBonusProb);
		}
	}

	public class ItemResult_LimitbreakPageSuccessMaxLevelUI : MonoObject
	{
		[SerializeField]
		private UILabel max_level_label_;

		//==============================
		// public
		//==============================
		public void SetMaxLevel(int max_level)
		{
			this.max_level_label_.text = string.Format("{0:#,##0}", max_level);
		}
	}

	/// <summary>
	/// Two maximum level widgets, one for the item before and one after the limit break.
	/// </summary>
	public class ItemResult_LimitbreakPageSuccessUI : MonoObject
	{
		[SerializeField]
		private ItemResult_LimitbreakPageSuccessMaxLevelUI prev_max_level_ui_;
		[SerializeField]
		private ItemResult_LimitbreakPageSuccessMaxLevelUI curr_max_level_ui_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			// Previous and current maximum levels go to separate widgets, each formatted with
			// digit grouping, e.g. 1000 is shown as "1,000".
			this.prev_max_level_ui_.SetMaxLevel(prev_info.maxLevel);
			this.curr_max_level_ui_.SetMaxLevel(curr_info.maxLevel);
		}
	}
}
