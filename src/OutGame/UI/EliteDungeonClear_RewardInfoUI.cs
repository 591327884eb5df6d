/*
 * Fills the reward grid from a reward list, one slot per reward entry, then repositions the grid
 * to lay out the shown slots.
 */
using UnityEngine;
using System.Collections.Generic;

namespace OutGame.UI
{
	public class EliteDungeonClear_RewardInfoUI : Utility.MonoObject
	{
		[SerializeField]
		private UIGrid grid_ = null;

		[SerializeField]
		private List<Slot_RewardUI> reward_ui_list_ = null;

		[SerializeField]
		private bool auto_setting_ = false;

		private List<Common.RewardData> reward_data_list_ = new List<Common.RewardData> ();

		public void Init(List<Common.RewardInfo> info_list)
		{
			// Filters and sorts the caller's list in place, dropping not-gained rewards and
			// ordering by item ID before conversion and Merge.
			info_list.RemoveAll ((v) => {
				return Common.RewardGainType.NotGained == v.gainType;
			});
			info_list.Sort ((lhs, rhs) => {
				return lhs.itemID.CompareTo(rhs.itemID);
			});
			reward_data_list_.AddRange (info_list.ConvertAll<Common.RewardData> ((Common.RewardInfo v) => {
				return new Common.RewardData (v.itemID, v.count);
			}));
			reward_data_list_.Merge ();

			// Entries beyond the slot count are not shown, and with zero entries every slot is
			// hidden.
			for (int ui_index=0; ui_index < reward_ui_list_.Count; ui_index++) {
				reward_ui_list_ [ui_index].SetActive (false);
				if (ui_index < reward_data_list_.Count) {
					reward_ui_list_ [ui_index].SetActive (true);
					reward_ui_list_ [ui_index].SetRewardData (reward_data_list_ [ui_index]);
				}
			}
			grid_.Reposition ();
		}

		public void UnInit()
		{
			// Init appends, so this must run before the next Init or the old rewards remain.
			reward_data_list_.Clear ();
		}
	}
}
