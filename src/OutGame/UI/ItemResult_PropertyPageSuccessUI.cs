/*
 * Fills two property panels side by side, one from the previous equipment info and one from the
 * current one. Each panel takes its name and description from propertyLevelTableData and its level
 * from propertyLevel. Both infos must carry propertyLevelTableData, because it is dereferenced
 * without a check.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// ItemResult 속성 sucess
	/// </summary>
	public class ItemResult_PropertyPageSuccessUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private ItemResult_PropertyPageSuccessPropertyUI prev_property_ui_;
		[SerializeField] private ItemResult_PropertyPageSuccessPropertyUI curr_property_ui_;
		
		#endregion
		
		#region unity messages
		
		public ItemResult_PropertyPageSuccessUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void Init(EquipmentItemInfo prev_info, EquipmentItemInfo curr_info)
		{
			this.prev_property_ui_.SetName(prev_info.propertyLevelTableData.name);
			this.prev_property_ui_.SetLevel(prev_info.propertyLevel);
			this.prev_property_ui_.SetDescription(prev_info.propertyLevelTableData.description);
			
			this.curr_property_ui_.SetName(curr_info.propertyLevelTableData.name);
			this.curr_property_ui_.SetLevel(curr_info.propertyLevel);
			this.curr_property_ui_.SetDescription(curr_info.propertyLevelTableData.description);
		}
		
		#endregion
	}
}
