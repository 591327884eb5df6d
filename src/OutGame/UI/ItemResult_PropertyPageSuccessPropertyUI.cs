/*
 * Holds the name, level and description labels of one property panel.
 * ItemResult_PropertyPageSuccessUI uses two of these, one for the previous state and one for the
 * current state.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Utility;
	
	/// <summary>
	/// ItemResult 속성
	/// </summary>
	public class ItemResult_PropertyPageSuccessPropertyUI : MonoObject
	{
		#region member fields
		
		[SerializeField] public UILabel name_label_;
		[SerializeField] public UILabel level_label_;
		[SerializeField] public UILabel description_label_;
		
		#endregion
		
		#region unity messages
		
		public ItemResult_PropertyPageSuccessPropertyUI()
		{
		}
		
		#endregion
		
		#region public methods
		
		public void SetName(string name)
		{
			this.name_label_.text = name;
		}
		
		public void SetLevel(int level)
		{
			// Level 3 is shown as Lv.3, with no digit grouping.
			this.level_label_.text = string.Format("Lv.{0}", level);
		}
		
		public void SetDescription(string descriptoin)
		{
			this.description_label_.text = descriptoin;
		}
		
		#endregion
	}
}
