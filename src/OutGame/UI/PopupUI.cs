/*
 * Base popup type for this namespace. It fixes the generic Common.UI.PopupUI to PopupUIType, and
 * the other popups here derive from it and override Type and the lifecycle methods.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Common;
	using Common.UI;
	using Utility;
	
	public class PopupUI : Common.UI.PopupUI<PopupUIType>
	{
		#region member fields
		
		[SerializeField] private bool clear_slot_ui_;
		[SerializeField] private bool refresh_slot_ui_;
		
		#endregion
		
		#region unity messages
		
		public PopupUI()
		{
		}
		
		#endregion
		
		#region public properties
		
		public override PopupUIType Type
		{
			get
			{
				// Reports AutoEquip unless a subclass overrides Type, as each popup subclass here
				// does.
				return PopupUIType.AutoEquip;
			}
		}
		
		#endregion
		
		#region public methods
		
		public override void Init()
		{
			
		}
		
		public override void UnInit()
		{
			
		}
		
		public override void Active(Params param)
		{
			
		}
		
		public override void Deactive()
		{
			
		}
		
		public override void MoveFrame()
		{
		}
		
		public override void Refresh()
		{
		}
		
		#endregion
	}
}
