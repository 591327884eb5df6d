/*
 * Fills two labels from string table templates, one with a base probability and one with a bonus
 * probability.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;

	public class UpgradeItem_LimitbreakPageChangeResultSuccessRateUI : MonoObject
	{
		[SerializeField]
		UILabel prob_label_;

		[SerializeField]
		UILabel bonus_prob_label_;

		public void SetProb(float prob)
		{
			// {0:P} treats the value as a fraction, so 0.25 shows as 25.00% with culture-dependent
			// spacing.
			prob_label_.text = StringTable.Format("KEY_SMELTEQUIPMENTITEM_45", string.Format("{0:P}", prob));
		}

		public void SetBonusProb(float prob)
		{
			bonus_prob_label_.text = StringTable.Format("KEY_SMELTEQUIPMENTITEM_37", string.Format("{0:P}", prob));
		}
	}
}
