/*
 * Mode list level of the play-option page: it forwards Init and UnInit to each mode item and does
 * no per-frame work. It counts as the valid level only while SelectPlayOptionState.dungeonType is
 * still Unknown, so the page shows it only in that state.
 */
using System.Collections.Generic;
using UnityEngine;
using Common;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
	/// <summary>
	/// プレイオプション選択モードリストUI
	/// </summary>
	[System.Serializable]
	public class SelectPlayOption_SelectModeListUI : SelectPlayOption_SelectPlayOptionListUI
	{
		#region member methods
		/// <summary>
		/// 初期化
		/// </summary>
		public override void Init()
		{
			// Each item re-reads its dungeon group here, so names follow the current account data.
			foreach(SelectPlayOption_SelectModeListItemUI c_ui in item_ui_list_)
			{
				c_ui.Init();
			}
		}

		/// <summary>
		/// 後処理
		/// </summary>
		public override void UnInit()
		{
			foreach(SelectPlayOption_SelectModeListItemUI c_ui in item_ui_list_)
			{
				c_ui.UnInit();
			}
		}

		/// <summary>
		/// 更新処理
		/// </summary>
		public override void Refresh()
		{
		}
		
		/// <summary>
		/// ゲーム中更新処理
		/// </summary>
		public override void MoveFrame()
		{
		}

		/// <summary>
		/// 深さ有効取得処理
		/// </summary>
		/// <returns>深さ有効</returns>
		public override bool IsValidDepth()
		{
			return DungeonType.Unknown == SelectPlayOptionState.Instance.dungeonType;
		}

		#endregion
	
		#region member variables
		[SerializeField]
		List<SelectPlayOption_SelectModeListItemUI> item_ui_list_ = null;
		[SerializeField]
		bool auto_setting_ = false;
		#endregion
	}
}
