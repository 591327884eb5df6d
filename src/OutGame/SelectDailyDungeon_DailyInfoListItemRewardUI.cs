/*
 * Shows one reward: its name in a label, with the same data passed to the reward slot.
 */
using UnityEngine;

using Utility;
using Common;

namespace OutGame
{
namespace UI
{

public class SelectDailyDungeon_DailyInfoListItemRewardUI : MonoObject
{
	[UnityEngine.SerializeField]
	private Slot_RewardUI slot_ui_;
	[UnityEngine.SerializeField]
	private UILabel name_label_;

	public void SetRewardData(RewardData data)
	{
		name_label_.text = data.name;

		slot_ui_.SetRewardData( data );
	}

}

}
}
