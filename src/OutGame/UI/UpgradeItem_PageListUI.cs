/*
 * Keeps at most one item-upgrade page open, chosen by SmeltEquipmentItemState's current page type
 * cast to an index into the inspector-ordered page list. The open page is remembered in
 * current_item_ui_. Refresh, MoveFrame and the two rebuild calls are forwarded only to that page
 * and do nothing when none is open. UnInit closes it and forgets it.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using Common;
	using Utility;
	// ==============================================================.
	// 【定型文】.
	// ==============================================================.

	/// <summary>
	/// アイテム強化 - ページの管理を行うクラス.
	/// </summary>
	public class UpgradeItem_PageListUI : Utility.MonoObject
	{
		// ==============================================================.
		// Variable.
		// ==============================================================.

		/// <summary>
		/// 自動設定を有効にするフラグ.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool                        auto_setting_       = false;

		// ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// アイテム強化ページのリスト.
		/// </summary>
		[UnityEngine.SerializeField]
		private List<UpgradeItem_PageListItemUI>	item_ui_list_	= new List<UpgradeItem_PageListItemUI>();

		// ==============================================================.
		// Local Object.
		// ==============================================================.

		/// <summary>
		/// このクラスが現在保持しているアイテム強化ページ.
		/// </summary>
		private UpgradeItem_PageListItemUI	current_item_ui_		= null;

		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		// ==============================================================.
		// function.
		// ==============================================================.

		/// <summary>
		/// 初期化.
		/// </summary>
		public void     Init()
		{
			// Has no logic of its own, so a page opens only if the state's page type was set
			// before Init is called.
			CheckSelectedPage();
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public void UnInit()
		{
			if(null != current_item_ui_)
			{
				current_item_ui_.UnInit();
				current_item_ui_.SetActive(false);
			}
			// Clearing the reference keeps later forwarded calls from reaching a page that was
			// closed.
			current_item_ui_ = null;
		}

		/// <summary>
		/// データのみのリフレッシュ.
		/// </summary>
		public void     Refresh() 
		{
			if(null != current_item_ui_)
			{
				current_item_ui_.Refresh();
			}
		}

		/// <summary>
		/// フレームごとに呼ばれる.
		/// </summary>
		public void     MoveFrame() 
		{
			if(null != current_item_ui_)
			{
				current_item_ui_.MoveFrame();
			}
		}

		public void RefreshMaterialView()
		{
			if(null != current_item_ui_)
			{
				current_item_ui_.RefreshMaterialView();
			}
		}

		public void RefreshChangeResult()
		{
			if(null != current_item_ui_)
			{
				current_item_ui_.RefreshChangeResult();
			}
		}

		/// <summary>
		/// 選択されているページを表示する.
		/// </summary>
		public void CheckSelectedPage()
		{
			// ページタイプが未設定のため対象外.
			if(OutGame.FSM.SmeltEquipmentItemState.Instance.currentSmeltPageType == SmeltEquipmentItemPageType.Unknown)
			{
				// Returning here leaves any page that is already open as it is.
				return;
			}
			if(null != current_item_ui_)
			{
				// ページを OFF.
				current_item_ui_.UnInit();
				current_item_ui_.SetActive(false);
			}
			// The enum value is used as a list position, so the list order must match the enum;
			// for example, a type whose value is 2 opens the third page.
			int wIndex = (int)OutGame.FSM.SmeltEquipmentItemState.Instance.currentSmeltPageType;
			if(wIndex < item_ui_list_.Count)
			{
				// 選択されたページを ON.
				current_item_ui_ = item_ui_list_[wIndex];
				current_item_ui_.SetActive(true);
				// The page is activated before its own Init runs, so that Init works on an active
				// object.
				current_item_ui_.Init();
			}
		}
	}
}
