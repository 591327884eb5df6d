/*
 * Shows the selected avatar. Init keeps the AvatarInfo, gives its equip slot to the slot list,
 * sets up the model camera and fills the status labels. Refresh redraws the slot list and the
 * labels from the same info, and UnInit drops it.
 */
using UnityEngine;
using Common;
using Utility;

namespace OutGame
{
	namespace UI
	{
		public class Avatar_AvatarUI : MonoObject
		{
			[SerializeField] 
			Avatar_AvatarEquipSlotListUI		equip_slot_list_ui_		= null;

			[SerializeField] 
			Avatar_AvatarStatusUI				stats_ui_				= null;

			[SerializeField] 
			Avatar_AvatarModelControllerUI		model_controller_ui_	= null;

			/// <summary>
			/// Must be non-null between Init and UnInit, because FillUI reads it on every Refresh.
			/// </summary>
			AvatarInfo							info_					= null;

			public void Init( AvatarInfo info )
			{
				this.info_ = info;

				this.equip_slot_list_ui_.Init( this.info_.itemEquipSlot );
				this.model_controller_ui_.Init();

				FillUI();
			}

			public void UnInit()
			{
				this.info_ = null;

				this.equip_slot_list_ui_.UnInit();
				this.model_controller_ui_.UnInit();
			}

			public void Refresh()
			{
				this.equip_slot_list_ui_.Refresh();

				FillUI();
			}

			public void MoveFrame()
			{
				this.equip_slot_list_ui_.MoveFrame();
			}

			#region Private Interface

			private void FillUI()
			{
				this.stats_ui_.SetLevel( this.info_.level );
				// The name comes from the account, not from the avatar info.
				this.stats_ui_.SetName( MonoSingleton<AccountInfoManager>.instance.userName );
				this.stats_ui_.SetBattlePower( this.info_.GetBattlePower() );
			}

			#endregion
		} // class Avatar_AvatarUI
	} // namespace UI
} // namespace OutGame
