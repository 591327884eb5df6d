/*
 * One tab of the item-upgrade screen, bound in the inspector to a single page type. It highlights
 * itself when the current page type in the shared SmeltEquipmentItemState equals its own. It shows
 * a mark when the selected item can be worked on for that page, and when pressed it asks the
 * owning page's listener to switch to its page type. It only reads state; the switch itself is
 * left to the listener.
 */
namespace OutGame.UI
{
	using Common;
	using Utility;

	// ==============================================================.
	// Link Object.
	// ==============================================================.

	/// <summary>
	/// アイテム強化 - タブパネルの1タブを管理するクラス.
	/// </summary>
	public class UpgradeItem_TabListItemUI : Utility.MonoObject
	{
	    // ==============================================================.
	    // Variable.
		// ==============================================================.

		/// <summary>
		/// 表示するページタイプ.
		/// </summary>
		[UnityEngine.SerializeField]
		private SmeltEquipmentItemPageType	page_type_		= SmeltEquipmentItemPageType.Unknown;

		// ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// アイテム強化 - タブパネルの管理クラス.
		/// </summary>
		[UnityEngine.SerializeField]
		private UpgradeItemPageUI			    owner_		    = null;
		/// <summary>
		/// タブの表示を切り替えを行うためのUI.
		/// </summary>
		[UnityEngine.SerializeField]
		private Common.UI.UIToggleObjects		toggle_object_	= null;

		/// <summary>
		/// 通知マークオブジェクト.
		/// </summary>
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject	notification_obj_   = null;

		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		/// <summary>
		/// 現在選択されているタブを更新する.
		/// </summary>
		public void CheckSelectedTab()
		{
			// The toggle is on only for the tab whose type matches the current one; every other
			// tab is set off.
			toggle_object_.Set(OutGame.FSM.SmeltEquipmentItemState.
				Instance.currentSmeltPageType == page_type_);
		}

		/// <summary>
		/// 強化可能通知マーク.
		/// </summary>
		public void RefreshNotification()
		{
			var wInfo = OutGame.FSM.SmeltEquipmentItemState.Instance.selectedInfo;
			// Turning the mark off first keeps it off when no item is selected or when the page
			// type matches no case, such as Unknown.
			notification_obj_.SetActive(false);
			if(null == wInfo)
			{
				return;
			}

			switch(page_type_)
			{
				// Each case runs a different check on the same item's uniqueID; all of them ask
				// the smelter except Gem, which asks the equiper whether a gem can be equipped.
				case SmeltEquipmentItemPageType.Level:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsExpUpable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Enhance:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsEnhanceUpable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Elevation:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsElevationable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Combine:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsCombineable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Property:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsPropertyable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Gem:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.equiper.IsGemItemEquipable(wInfo.uniqueID));
					break;
				case SmeltEquipmentItemPageType.Limitbreak:
					notification_obj_.SetActive(AccountInfo<ItemInfoManager>.
						instance.smelter.IsLimitbreakable(wInfo.uniqueID));
					break;
			}
		}

		/// <summary>
		/// ボタンを押したタブのページを表示する.
		/// </summary>
		public void OnOpenPage()
		{
			// The owner sets its listener only in Active, with an as-cast, so this button must
			// only be used while the page is active and was given a
			// SmeltEquipmentItemPageEventListener.
			this.owner_.listener.OnChangePageType(this.page_type_);
		}
	}
}
