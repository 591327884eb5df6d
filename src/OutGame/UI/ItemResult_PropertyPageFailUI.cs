/*
 * Fills the fail page by passing the propertyBonusProb of the previous and the current equipment
 * info to the bonus probability child, which writes each into its own label.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// ItemResult 속성 fail
	/// </summary>
	public class ItemResult_PropertyPageFailUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private ItemResult_PropertyPageFailBonusProbUI bonus_prob_ui_;
		
		#endregion
		
		#region unity messages
		
		public ItemResult_PropertyPageFailUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void Init(EquipmentItemInfo prev_info, EquipmentItemInfo curr_info)
		{
			this.bonus_prob_ui_.SetPrevBonusProb(prev_info.propertyBonusProb);
			this.bonus_prob_ui_.SetCurrBonusProb(curr_info.propertyBonusProb);
		}
		
		#endregion
	}
}
