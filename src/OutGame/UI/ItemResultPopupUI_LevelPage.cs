/*
 * Widgets for the level result page: a list of main ability rows with before, after and change
 * values for equipment or gems, and level labels with an experience bar that the level page sets
 * to the starting state.
 */
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common.UI;

namespace OutGame.UI
{
	/// <summary>
	/// One main ability row on the level page: name, previous and current value, and a coloured,
	/// signed difference.
	/// </summary>
	public class ItemResult_LevelPageAbilityInfoTextUI : MonoObject
	{
		[SerializeField]
		private UILabel name_label_;
		[SerializeField]
		private UILabel prev_ability_label_;
		[SerializeField]
		private UILabel curr_ability_label_;
		[SerializeField]
		private UILabel varience_label_;

		//==============================
		// public
		//==============================
		public void SetName(string name)
		{
			this.name_label_.text = name;
		}

		public void SetPrevAbilityText(string ability)
		{
			this.prev_ability_label_.text = string.Format("{0:#,##0}", ability);
		}

		public void SetCurrAbilityText(string ability)
		{
			this.curr_ability_label_.text = string.Format("{0:#,##0}", ability);
		}

		public void SetActiveVarienceText(bool active)
		{
			this.varience_label_.SetActive(active);
		}

		public void SetVarienceText(bool more, string varience)
		{
			// With more true, "+" is put in front of the text, e.g. "+12"; with more false the
			// text is shown unchanged.
			this.varience_label_.text = (false == more) ? string.Format("{0}", varience) : string.Format("+{0}", varience);
		}

		public void SetVarienceColor(bool more)
		{
			this.varience_label_.color = (false == more) ? Color.red : Color.green;
		}
	}

	/// <summary>
	/// Fills the level page ability rows from the main abilities of the previous and current item
	/// at matching indexes.
	/// </summary>
	public class ItemResult_LevelPageAbilityInfoUI : MonoObject
	{
		[SerializeField]
		private List<ItemResult_LevelPageAbilityInfoTextUI> text_ui_list_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			// 표시량 설정.
			this.SetActive(0 < curr_info.GetCountOfMainAbilityData());

			// Row objects beyond the ability count stay hidden, and abilities beyond the row count
			// are not drawn.
			for (int loop = 0; loop < this.text_ui_list_.Count; ++loop)
			{
				this.text_ui_list_[loop].SetActive(false);
				if (loop < curr_info.GetCountOfMainAbilityData())
				{
					Common.AbilityData prev_ability_data = prev_info.GetMainAbilityDataByIndex(loop);
					Common.AbilityData curr_ability_data = curr_info.GetMainAbilityDataByIndex(loop);
					// Difference between current and previous entries at the same index; it drives
					// the label's visibility, sign and colour.
					Common.AbilityData varience_ability_data = curr_ability_data - prev_ability_data;

					this.text_ui_list_[loop].SetActive(true);
					this.text_ui_list_[loop].SetName(curr_ability_data.ToAbilityTypeString());
					this.text_ui_list_[loop].SetPrevAbilityText(prev_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetCurrAbilityText(curr_ability_data.ToAbilityValueString());
					// The difference is shown only when it is nonzero; 0 or more is green with
					// "+", a negative value is red.
					this.text_ui_list_[loop].SetActiveVarienceText(0d != varience_ability_data.value);
					this.text_ui_list_[loop].SetVarienceText(0d <= varience_ability_data.value, varience_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetVarienceColor(0d <= varience_ability_data.value);
				}
			}
		}

		/// <summary>
		/// Gem version of the method above, using the gem's main abilities.
		/// </summary>
		public void Init(Common.GemItemInfo prev_info, Common.GemItemInfo curr_info)
		{
			// 표시량 설정.
			this.SetActive(0 < curr_info.GetCountOfMainAbilityData());

			for (int loop = 0; loop < this.text_ui_list_.Count; ++loop)
			{
				this.text_ui_list_[loop].SetActive(false);
				if (loop < curr_info.GetCountOfMainAbilityData())
				{
					Common.AbilityData prev_ability_data = prev_info.GetMainAbilityDataByIndex(loop);
					Common.AbilityData curr_ability_data = curr_info.GetMainAbilityDataByIndex(loop);
					Common.AbilityData varience_ability_data = curr_ability_data - prev_ability_data;

					this.text_ui_list_[loop].SetActive(true);
					this.text_ui_list_[loop].SetName(curr_ability_data.ToAbilityTypeString());
					this.text_ui_list_[loop].SetPrevAbilityText(prev_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetCurrAbilityText(curr_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetActiveVarienceText(0d != varience_ability_data.value);
					this.text_ui_list_[loop].SetVarienceText(0d <= varience_ability_data.value, varience_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetVarienceColor(0d <= varience_ability_data.value);
				}
			}
		}
	}

	/// <summary>
	/// Previous and current level labels and the experience progress bar for the level page.
	/// </summary>
	public class ItemResult_LevelPageLevelUI : MonoObject
	{
		[SerializeField]
		private UILabel prev_level_label_;
		[SerializeField]
		private UILabel curr_level_label_;
		[SerializeField]
		private UIProgressBar progress_bar_;

		//==============================
		// public
		//==============================
		public void SetPrevLevel(int level)
		{
			this.prev_level_label_.text = string.Format("{0:#,##0}", level);
		}

		public void SetCurrLevel(int level)
		{
			this.curr_level_label_.text = string.Format("{0:#,##0}", level);
		}

		/// <summary>
		/// Writes the rate straight to the bar; the level page passes the previous relative
		/// experience rate as the starting point.
		/// </summary>
		public void SetExpRate(float prev_exp_rate)
		{
			this.progress_bar_.value = prev_exp_rate;
		}
	}
}
