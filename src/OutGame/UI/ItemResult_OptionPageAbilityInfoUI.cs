/*
 * Lists the sub-abilities of the current equipment item in a fixed set of text rows, and hides the
 * whole block when the item has none.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// ItemResult 옵션
	/// </summary>
	public class ItemResult_OptionPageAbilityInfoUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private List<ItemResult_OptionPageAbilityInfoTextUI> text_ui_list_;
		
		#endregion
		
		#region unity messages
		
		public ItemResult_OptionPageAbilityInfoUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void Init(EquipmentItemInfo prev_info, EquipmentItemInfo curr_info)
		{
			this.SetActive(0 < curr_info.GetCountOfSubAbilityData());
			
			// Each row is hidden first and shown again only if a sub-ability exists at its index.
			// With 3 abilities and 5 rows, rows 0 to 2 show. Abilities past the last row are not
			// shown.
			for (int i = 0; i < this.text_ui_list_.Count; i++) {
				this.text_ui_list_[i].SetActive(false);
				
				if (i < curr_info.GetCountOfSubAbilityData()) {
					var data = curr_info.GetSubAbilityDataByIndex(i);
					
					this.text_ui_list_[i].SetActive(true);
					this.text_ui_list_[i].SetName(data.ToAbilityTypeString());
					this.text_ui_list_[i].SetCurrAbilityText(data.ToAbilityValueString());
				}
			}
		}
		
		#endregion
	}
}
