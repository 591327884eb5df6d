/*
 * Fills the result popup shown after an item operation, comparing an item's state before and after
 * the operation. ItemResultPopupUI.Active reads a page type and the previous and current ItemInfo
 * from its params. It has ItemResult_PageListUI hide every page and show the one stored at that
 * type's index. The page's Show writes labels, slot and ability rows, and pushes the values its
 * PlayMaker FSM animates. The popup then gives its own FSM that page's GameObject and starts the
 * open sequence; the skip button and close request also go through FSM events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Utility;
using Common.UI;

namespace OutGame.UI
{
	/// <summary>
	/// One row of the elevation sub-ability list: ability name, previous and current value, a
	/// signed difference and a marker for an ability that did not exist before.
	/// </summary>
	public class ItemResult_ElevationPageSubAbilityInfoTextUI : MonoObject
	{
		[SerializeField]
		private UILabel name_label_;
		[SerializeField]
		private UILabel prev_ability_label_;
		[SerializeField]
		private UILabel curr_ability_label_;
		[SerializeField]
		private UILabel varience_label_;
		[SerializeField]
		private GameObject new_obj_;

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

		/// <summary>
		/// When more is true, "+" is put in front of the given text; when false, the text is used
		/// as given with no sign added.
		/// </summary>
		public void SetVarienceText(bool more, string varience)
		{
			this.varience_label_.text = (false == more) ? string.Format("{0}", varience) : string.Format("+{0}", varience);
		}

		/// <summary>
		/// Callers pass value &gt;= 0 as more, so a zero difference counts as more and would be
		/// green, though Init hides the label in that case.
		/// </summary>
		public void SetVarienceColor(bool more)
		{
			this.varience_label_.color = (false == more) ? Color.red : Color.green;
		}

		/// <summary>
		/// Callers turn this on only when the previous ability entry at the same index is invalid.
		/// </summary>
		public void SetActiveNewAbility(bool active)
		{
			this.new_obj_.SetActive(active);
		}
	}

	/// <summary>
	/// Draws the sub abilities of an equipment or gem item as rows, one per sub ability, using a
	/// fixed set of row objects laid out in the scene.
	/// </summary>
	public class ItemResult_ElevationPageSubAbilityInfoUI : MonoObject
	{
		[SerializeField]
		private List<ItemResult_ElevationPageSubAbilityInfoTextUI> text_ui_list_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			// Constant used only to compare with isInvalid below, so the marker shows exactly when
			// the previous entry is invalid.
			bool is_active_new_ability = true;

			// 표시량 설정.
			this.SetActive(0 < curr_info.GetCountOfSubAbilityData());

			// Walks the row objects rather than the abilities: rows past the ability count stay
			// hidden, and abilities past the row count are not drawn. For example, 4 rows and 2
			// abilities fill rows 0 and 1 and leave rows 2 and 3 hidden.
			for (int loop = 0; loop < this.text_ui_list_.Count; ++loop)
			{
				// Each row is hidden first so rows left over from an earlier, longer result do not
				// stay visible.
				this.text_ui_list_[loop].SetActive(false);
				if (loop < curr_info.GetCountOfSubAbilityData())
				{
					Common.AbilityData prev_ability_data = prev_info.GetSubAbilityDataByIndex(loop);
					Common.AbilityData curr_ability_data = curr_info.GetSubAbilityDataByIndex(loop);
					// The change is the current entry minus the previous entry at the same index;
					// Init relies on index order being the same in both item infos.
					Common.AbilityData varience_ability_data = curr_ability_data - prev_ability_data;

					this.text_ui_list_[loop].SetActive(true);
					this.text_ui_list_[loop].SetName(curr_ability_data.ToAbilityTypeString());
					this.text_ui_list_[loop].SetPrevAbilityText(prev_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetCurrAbilityText(curr_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetActiveNewAbility(is_active_new_ability == prev_ability_data.isInvalid);
					// The difference label is hidden when the value did not change.
					this.text_ui_list_[loop].SetActiveVarienceText(0d != varience_ability_data.value);
					// A value of 0 or more gets the "+" prefix and green colour; a negative value
					// is shown as returned, in red.
					this.text_ui_list_[loop].SetVarienceText(0d <= varience_ability_data.value, varience_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetVarienceColor(0d <= varience_ability_data.value);
				}
			}
		}

		/// <summary>
		/// Gem version of the method above, reading the sub abilities of GemItemInfo in the same
		/// way.
		/// </summary>
		public void Init(Common.GemItemInfo prev_info, Common.GemItemInfo curr_info)
		{
			bool is_active_new_ability = true;

			// 표시량 설정.
			this.SetActive(0 < curr_info.GetCountOfSubAbilityData());

			for (int loop = 0; loop < this.text_ui_list_.Count; ++loop)
			{
				this.text_ui_list_[loop].SetActive(false);
				if (loop < curr_info.GetCountOfSubAbilityData())
				{
					Common.AbilityData prev_ability_data = prev_info.GetSubAbilityDataByIndex(loop);
					Common.AbilityData curr_ability_data = curr_info.GetSubAbilityDataByIndex(loop);
					Common.AbilityData varience_ability_data = curr_ability_data - prev_ability_data;

					this.text_ui_list_[loop].SetActive(true);
					this.text_ui_list_[loop].SetName(curr_ability_data.ToAbilityTypeString());
					this.text_ui_list_[loop].SetPrevAbilityText(prev_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetCurrAbilityText(curr_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetActiveNewAbility(is_active_new_ability == prev_ability_data.isInvalid);
					this.text_ui_list_[loop].SetActiveVarienceText(0d != varience_ability_data.value);
					this.text_ui_list_[loop].SetVarienceText(0d <= varience_ability_data.value, varience_ability_data.ToAbilityValueString());
					this.text_ui_list_[loop].SetVarienceColor(0d <= varience_ability_data.value);
				}
			}
		}
	}
	/// <summary>
	/// Shows the enhance level before and after a failed enhance attempt, with digit grouping, e.g.
	/// 1200 is shown as "1,200".
	/// </summary>
	public class ItemResult_EnhancePageFailEnhanceUI : MonoObject
	{
		[SerializeField]
		private UILabel prev_enhance_label_;
		[SerializeField]
		private UILabel curr_enhance_label_;

		//==============================
		// public
		//==============================
		public void SetPrevEnhance(int enhance)
		{
			this.prev_enhance_label_.text = string.Format("{0:#,##0}", enhance);
		}

		public void SetCurrEnhance(int enhance)
		{
			this.curr_enhance_label_.text = string.Format("{0:#,##0}", enhance);
		}
	}

	/// <summary>
	/// Fills the fail panel from the two items' enhance levels; both arguments must be non-null.
	/// </summary>
	public class ItemResult_EnhancePageFailUI : MonoObject
	{
		[SerializeField]
		private ItemResult_EnhancePageFailEnhanceUI enhance_ui_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			this.enhance_ui_.SetPrevEnhance(prev_info.enhanceLevel);
			this.enhance_ui_.SetCurrEnhance(curr_info.enhanceLevel);
		}
	}

	/// <summary>
	/// One row of the enhance success ability list, like the elevation row but without a
	/// new-ability marker.
	/// </summary>
	public class ItemResult_EnhancePageSuccessAbilityInfoTextUI : MonoObject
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
			this.varience_label_.text = (false == more) ? string.Format("{0}", varience) : string.Format("+{0}", varience);
		}

		public void SetVarienceColor(bool more)
		{
			this.varience_label_.color = (false == more) ? Color.red : Color.green;
		}
	}

	/// <summary>
	/// Lists the main abilities of an equipment item after a successful enhance, filling row
	/// objects in index order and hiding unused rows.
	/// </summary>
	public class ItemResult_EnhancePageSuccessAbilityInfoUI : MonoObject
	{
		[SerializeField]
		private List<ItemResult_EnhancePageSuccessAbilityInfoTextUI> text_ui_list_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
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
	/// Shows the enhance level before and after a successful enhance.
	/// </summary>
	public class ItemResult_EnhancePageSuccessEnhanceUI : MonoObject
	{
		[SerializeField]
		private UILabel prev_enhance_label_;
		[SerializeField]
		private UILabel curr_enhance_label_;

		//==============================
		// public
		//==============================
		public void SetPrevEnhance(int enhance)
		{
			this.prev_enhance_label_.text = string.Format("{0:#,##0}", enhance);
		}

		public void SetCurrEnhance(int enhance)
		{
			this.curr_enhance_label_.text = string.Format("{0:#,##0}", enhance);
		}
	}

	/// <summary>
	/// Success panel: level change on top and the main ability rows below, both built from the same
	/// previous and current item.
	/// </summary>
	public class ItemResult_EnhancePageSuccessUI : MonoObject
	{
		[SerializeField]
		private ItemResult_EnhancePageSuccessEnhanceUI enhance_ui_;
		[SerializeField]
		private ItemResult_EnhancePageSuccessAbilityInfoUI ability_info_ui_;

		//==============================
		// public
		//==============================
		public void Init(Common.EquipmentItemInfo prev_info, Common.EquipmentItemInfo curr_info)
		{
			this.enhance_ui_.SetPrevEnhance(prev_info.enhanceLevel);
			this.enhance_ui_.SetCurrEnhance(curr_info.enhanceLevel);
			this.ability_info_ui_.Init(prev_info, curr_info);
		}
	}

	/// <summary>
	/// Page for a combined item: it shows only the resulting item (slot, grade, name and abilities)
	/// and ignores the previous item apart from the base call.
	/// </summary>
	public class ItemResult_PageListItemCombinePageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_CombinePageElevationUI elevation_ui_;
		[SerializeField]
		private ItemResult_CombinePageMainAbilityInfoUI main_ability_info_ui_;
		[SerializeField]
		private ItemResult_CombinePageSubAbilityInfoUI sub_ability_info_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			// The page expects equipment items; with any other ItemInfo the as cast gives null and
			// the next member access throws.
			var prev_item_info = prev_info as Common.EquipmentItemInfo;
			var curr_item_info = curr_info as Common.EquipmentItemInfo;

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_item_info);

			// 등급 설정.
			this.elevation_ui_.SetGrade(curr_item_info.grade);
			this.elevation_ui_.SetEquipmentItemName(curr_item_info.equipmentName);

			// 능력치 설정.
			this.main_ability_info_ui_.Init(curr_item_info);
			this.sub_ability_info_ui_.Init(curr_item_info);
		}
	}

	/// <summary>
	/// Elevation page: compares grades and main and sub abilities for both equipment and gems, and
	/// adds gem slot and property panels for equipment only.
	/// </summary>
	public class ItemResult_PageListItemElevationPageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_ElevationPageElevationUI elevation_ui_;
		[SerializeField]
		private ItemResult_ElevationPageMainAbilityInfoUI main_ability_info_ui_;
		[SerializeField]
		private ItemResult_ElevationPageSubAbilityInfoUI sub_ability_info_ui_;
		[SerializeField]
		private ItemResult_ElevationPageGemSlotUI gem_slot_ui_;
		[SerializeField]
		private ItemResult_ElevationPagePropertyUI property_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_info);

			// 탭 설정.
			if (Common.GameDefine.ItemType.EQUIPMENT == curr_info.itemType)
			{
				// Both infos are cast by the current item's type, so previous and current must be
				// the same kind of item.
				var prev_item_info = prev_info as Common.EquipmentItemInfo;
				var curr_item_info = curr_info as Common.EquipmentItemInfo;

				// 능력치 설정.
				this.main_ability_info_ui_.Init(prev_item_info, curr_item_info);
				// 보조 능력치 설정.
				this.sub_ability_info_ui_.Init(prev_item_info, curr_item_info);
				// 젬 슬롯
				this.gem_slot_ui_.SetActive(true);
				// The slot panel receives the increase in maximum gem slots, e.g. a previous
				// maximum of 2 and a current maximum of 3 pass 1.
				this.gem_slot_ui_.SetDescription(curr_item_info.equipmentItemTableData.maxSlot - prev_item_info.equipmentItemTableData.maxSlot);
				// 속성.
				this.property_ui_.SetActive(null != curr_item_info.propertyLevelTableData);
				// The property panel is shown only when property level data exists, and the name
				// falls back to an empty string when it does not.
				this.property_ui_.SetName((curr_item_info.propertyLevelTableData == null) ? string.Empty : curr_item_info.propertyLevelTableData.name);
			}
			else
			{
				// Every item type other than equipment goes down this branch and is cast to
				// GemItemInfo.
				var prev_item_info = prev_info as Common.GemItemInfo;
				var curr_item_info = curr_info as Common.GemItemInfo;

				// 능력치 설정.
				this.main_ability_info_ui_.Init(prev_item_info, curr_item_info);
				// 보조 능력치 설정.
				this.sub_ability_info_ui_.Init(prev_item_info, curr_item_info);
				// 젬 슬롯
				this.gem_slot_ui_.SetActive(false);
				// 속성.
				this.property_ui_.SetActive(false);
			}

			// 등급.
			this.elevation_ui_.SetPrevGrade(prev_info.grade);
			// Grades are set after the branch, from the base ItemInfo, so they are filled for both
			// item kinds.
			this.elevation_ui_.SetCurrGrade(curr_info.grade);
		}
	}

	/// <summary>
	/// Enhance page: picks the success or fail panel by comparing enhance levels and tells the FSM
	/// which one it chose.
	/// </summary>
	public class ItemResult_PageListItemEnhancePageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_EnhancePageSuccessUI success_ui_;
		[SerializeField]
		private ItemResult_EnhancePageFailUI fail_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			var prev_item_info = prev_info as Common.EquipmentItemInfo;
			var curr_item_info = curr_info as Common.EquipmentItemInfo;

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_item_info);

			this.success_ui_.SetActive(false);
			this.fail_ui_.SetActive(false);
			// Success means the enhance level strictly rose; an equal or lower level, such as 5 to
			// 5, takes the fail branch.
			if (prev_item_info.enhanceLevel < curr_item_info.enhanceLevel)
			{
				// The FSM reads this flag to choose its animation, so it is set together with the
				// panel that is turned on.
				this.SetFsmValue("is_success", true);
				this.success_ui_.SetActive(true);
				this.success_ui_.Init(prev_item_info, curr_item_info);
			}
			else
			{
				this.SetFsmValue("is_success", false);
				this.fail_ui_.SetActive(true);
				this.fail_ui_.Init(prev_item_info, curr_item_info);
			}
		}
	}

	/// <summary>
	/// Gem page with no widgets of its own; Show only runs the base step that shows the skip
	/// button.
	/// </summary>
	public class ItemResult_PageListItemGemPageUI : ItemResult_PageListItemUI
	{

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);
		}
	}

	/// <summary>
	/// Level page: shows the level and experience change, and leaves the level-up animation to the
	/// FSM using the start and end values set here.
	/// </summary>
	public class ItemResult_PageListItemLevelPageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_LevelPageLevelUI level_ui_;
		[SerializeField]
		private ItemResult_LevelPageAbilityInfoUI ability_info_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_info);

			// Rates stay 0 only if neither branch assigns them; both branches do, from the
			// type-matching cast.
			float prev_relative_exp_rate = 0f;
			float curr_relative_exp_rate = 0f;

			// 타입에 따른 설정.
			if (Common.GameDefine.ItemType.EQUIPMENT == curr_info.itemType)
			{
				var prev_item_info = prev_info as Common.EquipmentItemInfo;
				var curr_item_info = curr_info as Common.EquipmentItemInfo;

				prev_relative_exp_rate = prev_item_info.relativeExpRate;
				curr_relative_exp_rate = curr_item_info.relativeExpRate;
				this.ability_info_ui_.Init(prev_item_info, curr_item_info);
			}
			else
			{
				var prev_item_info = prev_info as Common.GemItemInfo;
				var curr_item_info = curr_info as Common.GemItemInfo;

				prev_relative_exp_rate = prev_item_info.relativeExpRate;
				curr_relative_exp_rate = curr_item_info.relativeExpRate;
				this.ability_info_ui_.Init(prev_item_info, curr_item_info);
			}

			// 레벨, 경험치 설정.
			this.level_ui_.SetPrevLevel(prev_info.level);
			// Both level labels and the bar start from the previous state; the FSM moves them
			// toward the current values.
			this.level_ui_.SetCurrLevel(prev_info.level);
			this.level_ui_.SetExpRate(prev_relative_exp_rate);	// 초기 설정.

			// fsm의 값 설정.
			this.SetFsmValue("curr_level", prev_info.level);
			// Number of level-ups the FSM plays, e.g. level 3 to level 5 gives 2, going from
			// start_exp_rate to end_exp_rate.
			this.SetFsmValue("loop_count", curr_info.level - prev_info.level);
			this.SetFsmValue("start_exp_rate", prev_relative_exp_rate);
			this.SetFsmValue("end_exp_rate", curr_relative_exp_rate);
		}
	}

	/// <summary>
	/// Limit break page: chooses between success and fail panels by comparing limit break levels.
	/// </summary>
	public class ItemResult_PageListItemLimitbreakPageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_LimitbreakPageSuccessUI success_ui_;
		[SerializeField]
		private ItemResult_LimitbreakPageFailUI fail_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			var prev_item_info = prev_info as Common.EquipmentItemInfo;
			var curr_item_info = curr_info as Common.EquipmentItemInfo;

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_item_info);

			this.success_ui_.SetActive(false);
			this.fail_ui_.SetActive(false);
			// Success only when the limit break level strictly rose; otherwise the fail panel
			// shows the bonus probability change.
			if (prev_item_info.limitbreakLevel < curr_item_info.limitbreakLevel)
			{
				this.SetFsmValue("is_success", true);
				this.success_ui_.SetActive(true);
				this.success_ui_.Init(prev_item_info, curr_item_info);
			}
			else
			{
				this.SetFsmValue("is_success", false);
				this.fail_ui_.SetActive(true);
				this.fail_ui_.Init(prev_item_info, curr_item_info);
			}
		}
	}

	/// <summary>
	/// Option page: passes both items to the option ability panel, which is set up elsewhere.
	/// </summary>
	public class ItemResult_PageListItemOptionPageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_OptionPageAbilityInfoUI ability_info_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			var prev_item_info = prev_info as Common.EquipmentItemInfo;
			var curr_item_info = curr_info as Common.EquipmentItemInfo;

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_item_info);

			this.ability_info_ui_.Init(prev_item_info, curr_item_info); 
		}
	}

	/// <summary>
	/// Property page: chooses between success and fail panels by comparing property levels.
	/// </summary>
	public class ItemResult_PageListItemPropertyPageUI : ItemResult_PageListItemUI
	{
		[SerializeField]
		private Slot_ItemUI slot_ui_;
		[SerializeField]
		private ItemResult_PropertyPageSuccessUI success_ui_;
		[SerializeField]
		private ItemResult_PropertyPageFailUI fail_ui_;

		//==============================
		// public
		//==============================
		public override void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			base.Show(prev_info, curr_info);

			var prev_item_info = prev_info as Common.EquipmentItemInfo;
			var curr_item_info = curr_info as Common.EquipmentItemInfo;

			// 슬롯 설정.
			this.slot_ui_.SetItemInfo(curr_item_info);

			this.success_ui_.SetActive(false);
			this.fail_ui_.SetActive(false);
			// A strictly higher property level counts as success; an unchanged or lower level
			// shows the fail panel.
			if (prev_item_info.propertyLevel < curr_item_info.propertyLevel)
			{
				this.SetFsmValue("is_success", true);
				this.success_ui_.SetActive(true);
				this.success_ui_.Init(prev_item_info, curr_item_info);
			}
			else
			{
				this.SetFsmValue("is_success", false);
				this.fail_ui_.SetActive(true);
				this.fail_ui_.Init(prev_item_info, curr_item_info);
			}
		}
	}

	/// <summary>
	/// Base class of every result page: it holds the page's PlayMaker FSM and an optional skip
	/// button, and gives subclasses typed setters for FSM variables.
	/// </summary>
	public class ItemResult_PageListItemUI : MonoObject
	{
		[SerializeField]
		private PlayMakerFSM fsm_;
		[SerializeField]
		private GameObject skip_obj_;

		//==============================
		// public
		//==============================
		public virtual void Show(Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			// The skip button is optional per page; when it is assigned, each Show turns it back
			// on after an earlier skip hid it.
			if(null != this.skip_obj_)
			{
				this.skip_obj_.SetActive(true);
			}
		}

		/// <summary>
		/// Forwards an event name to this page's FSM, which must be assigned.
		/// </summary>
		public virtual void SendFsmEvent(string event_name)
		{
			this.fsm_.SendEvent(event_name);
		}

		/// <summary>
		/// Looks up the FSM bool variable by name and writes the value; the name must match a
		/// variable defined in the FSM.
		/// </summary>
		public virtual void SetFsmValue(string name, bool value)
		{
			var bool_value = this.fsm_.FsmVariables.GetFsmBool(name);
			bool_value.Value = value;
		}

		public virtual void SetFsmValue(string name, int value)
		{
			var int_value = this.fsm_.FsmVariables.GetFsmInt(name);
			int_value.Value = value;
		}

		public virtual void SetFsmValue(string name, float value)
		{
			var float_value = this.fsm_.FsmVariables.GetFsmFloat(name);
			float_value.Value = value;
		}

		public virtual void SetFsmValue(string name, string value)
		{
			var string_value = this.fsm_.FsmVariables.GetFsmString(name);
			string_value.Value = value;
		}

		//==============================
		// event : button
		//==============================
		public void OnSkipClick()
		{
			// Hides the skip button so it cannot be pressed twice during the ending sequence.
			if(null != this.skip_obj_)
			{
				this.skip_obj_.SetActive(false);
			}

			// Moves the page's FSM to its ending sequence, skipping the rest of the animation.
			this.SendFsmEvent("OPEN_END_SEQ");
		}
	}

	/// <summary>
	/// Holds one page per page type and shows the page whose list index equals the enum value.
	/// </summary>
	public class ItemResult_PageListUI : MonoObject
	{
		[SerializeField]
		private List<ItemResult_PageListItemUI> item_ui_list_;

		/// <summary>
		/// Editor switch: when it is set, the page list is rebuilt from the child objects the next
		/// time gizmos are drawn for the selected object, and then it switches itself off.
		/// </summary>
		[SerializeField]
		private bool auto_setting_;

		//==============================
		// public
		//==============================
		public void ShowPage(SmeltEquipmentItemPageType type, Common.ItemInfo prev_info, Common.ItemInfo curr_info)
		{
			// Throws if the type has no page, because GetPageByType then returns null.
			var item_page = this.GetPageByType(type);
			item_page.SetActive(true);
			item_page.Show(prev_info, curr_info);
		}

		public void HidePageAll()
		{
			foreach (var item_page in this.item_ui_list_)
			{
				item_page.SetActive(false);
			}
		}

		public ItemResult_PageListItemUI GetPageByType(SmeltEquipmentItemPageType type)
		{
			// The enum value is used directly as a list index, so the list order must follow the
			// enum order.
			int index = (int)type;
			if (index < this.item_ui_list_.Count)
			{
				return this.item_ui_list_[index];
			}

			// Returned for a type whose index is past the end of the list.
			return null;
		}

		//==============================
		// private
		//==============================
		private void OnDrawGizmosSelected()
		{
			// Rebuilding is done only in the editor outside play mode, so the list never changes
			// while the game runs.
			if (Application.isPlaying)
			{
				return;
			}

			if (true == this.auto_setting_)
			{
				// The list is cleared and refilled in child order, including inactive children, so
				// the child order must match the enum order.
				this.item_ui_list_.Clear();
				foreach (ItemResult_PageListItemUI item_page in this.GetComponentsInChildren<ItemResult_PageListItemUI>(true))
				{
					this.item_ui_list_.Add(item_page);
				}

				// Reset so the rebuild runs once per time the switch is set.
				this.auto_setting_ = false;
			}
		}
	}

	/// <summary>
	/// Popup that starts and ends the result display: it hands objects to its FSM, picks the page
	/// for the given type and starts the open and close sequences.
	/// </summary>
	public class ItemResultPopupUI : PopupUI
	{
		[SerializeField]
		private PlayMakerFSM fsm_;
		[SerializeField]
		private ItemResult_PageListUI page_list_ui_;
		[SerializeField]
		private GameObject obj_;
		[SerializeField]
		private GameObject disable_obj_;

		//==============================
		// public : event
		//==============================
		public override PopupUIType Type { get { return PopupUIType.ItemResult; } }

		public override void Init()
		{
			// Gives the FSM the root and disable objects it animates; Init must run before Active
			// sends any event.
			var root_obj = this.fsm_.FsmVariables.GetFsmGameObject("root_object");
			root_obj.Value = this.obj_;

			var disable_obj = this.fsm_.FsmVariables.GetFsmGameObject("disable_object");
			disable_obj.Value = this.disable_obj_;

			// The root stays hidden until the FSM's open sequence shows it.
			this.obj_.SetActive(false);
		}
		public override void UnInit()
		{

		}
		public override void Active(Utility.Params param)
		{
			// Params must hold "type", "prev_info" and "curr_info" of matching types; a missing
			// key or wrong type fails at these casts.
			SmeltEquipmentItemPageType type = (SmeltEquipmentItemPageType)param["type"];
			Common.ItemInfo prev_info = (Common.ItemInfo)param["prev_info"];
			Common.ItemInfo curr_info = (Common.ItemInfo)param["curr_info"];

			// All pages are hidden first so only the requested page stays active.
			this.page_list_ui_.HidePageAll();
			this.page_list_ui_.ShowPage(type, prev_info, curr_info);

			// The page object is stored in the FSM before OPEN_START_SEQ is sent, so the sequence
			// works on the current page.
			var page_obj = this.fsm_.FsmVariables.GetFsmGameObject("page_object");
			page_obj.Value = this.page_list_ui_.GetPageByType(type).gameObject;

			this.fsm_.SendEvent("OPEN_START_SEQ");
		}
		public override void Deactive()
		{
			// Closing only starts the FSM's close sequence.
			this.fsm_.SendEvent("CLOSE_START_SEQ");
		}
		public override void MoveFrame()
		{

		}
		public override void Refresh()
		{

		}

		//==============================
		// event : button
		//==============================
		public void OnHideClick()
		{
			// Closing goes through the popup manager rather than calling Deactive directly.
			Common.UI.PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUI(PopupUIType.ItemResult);
		}
	}
}
