/*
 * Forwards calls to every tab of the item-upgrade screen. Init updates both the highlight and the
 * mark, Refresh updates only the marks, and CheckSelectedTab updates only the highlight, while
 * UnInit and MoveFrame do nothing. In the editor, outside play mode, setting auto_setting_ refills
 * the tab list from child components.
 */
namespace OutGame.UI
{
	using System.Collections.Generic;
	using Utility;
	// ==============================================================.
	// Link Object.
	// ==============================================================.

	/// <summary>
	/// アイテム強化 - タブパネルの管理クラス.
	/// </summary>
	public class UpgradeItem_TabListUI : Utility.MonoObject
	{
	    // ==============================================================.
	    // Variable.
		// ==============================================================.

		/// <summary>
		/// 自動設定を有効にするフラグ.
		/// </summary>
		[UnityEngine.SerializeField]
		private bool								auto_setting_	= false;

		// ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// アイテム強化ページタブのリスト.
		/// </summary>
		[UnityEngine.SerializeField]
		private List<UpgradeItem_TabListItemUI>		item_ui_list_	= null;

		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		// ==============================================================.
		// function.
		// ==============================================================.

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Init()
		{
			// The two steps are independent, since each reads SmeltEquipmentItemState on its own.
			foreach(var wUI in item_ui_list_)
			{
				wUI.CheckSelectedTab();
				wUI.RefreshNotification();
			}
		}

		/// <summary>
		/// 終了.
		/// </summary>
		public void UnInit()
		{
		}

		/// <summary>
		/// データのみのリフレッシュ.
		/// </summary>
		public void Refresh() 
		{
			// Leaves the highlights as they are; a change of page needs CheckSelectedTab instead.
			foreach(var wUI in item_ui_list_)
			{
				wUI.RefreshNotification();
			}
		}

		/// <summary>
		/// フレームごとに呼ばれる.
		/// </summary>
		public void MoveFrame() 
		{
		}

		/// <summary>
		/// 現在選択されているタブを表示しているタブパネルを切り替える
		/// </summary>
		public void CheckSelectedTab()
		{
			foreach(var wUI in item_ui_list_)
			{
				wUI.CheckSelectedTab();
			}
		}

		// ==============================================================.
		// Event function.
		// ==============================================================.

		/// <summary>
		/// Drawing Gizmos by the Editor.
		/// </summary>
		private void OnDrawGizmos()
		{
			//runtime実行中の場合はバックする.
			if(UnityEngine.Application.isPlaying)
				return;

			if(auto_setting_)
			{
				// Clearing before refilling keeps repeated runs from adding the same tabs twice,
				// and passing true also collects tabs on inactive children.
				item_ui_list_.Clear();
				item_ui_list_.AddRange(GetComponentsInChildren<UpgradeItem_TabListItemUI>(true));

				// Resetting the flag makes the refill happen once per tick in the inspector
				// instead of on every gizmo draw.
				auto_setting_ = false;
			}
		}
	}
}
