/*
 * Shows two bonus probability values, the previous one and the current one. Both go through the
 * same string table key so the two labels read alike. ItemResult_PropertyPageFailUI supplies the
 * values.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// ItemResult 속성 fail 보너스 확률
	/// </summary>
	public class ItemResult_PropertyPageFailBonusProbUI : MonoObject
	{
		#region member fields
		
		[SerializeField] private UILabel prev_bonus_prob_label_;
		[SerializeField] private UILabel curr_bonus_prob_label_;
		
		#endregion
		
		#region unity messages
		
		public ItemResult_PropertyPageFailBonusProbUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void SetPrevBonusProb(float prob)
		{
			this.prev_bonus_prob_label_.text = StringTable.Format("KEY_ITEMRESULT_1", prob);
		}
		
		public void SetCurrBonusProb(float prob)
		{
			this.curr_bonus_prob_label_.text = StringTable.Format("KEY_ITEMRESULT_1", prob);
		}
		
		#endregion
	}
}
