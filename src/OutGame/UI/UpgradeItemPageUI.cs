namespace OutGame.UI
{
	using Common;
	using Utility;
	// ==============================================================.
	// Link Object.
	// ==============================================================.

	/// <summary>
	/// アイテム強化ページのUI.
	/// </summary>
	public class UpgradeItemPageUI : PageUI
	{
	    // ==============================================================.
	    // Variable.
		// ==============================================================.

		// ==============================================================.
		// Link Object.
		// ==============================================================.

		/// <summary>
		/// UIのシーケンスを担当するFSM.
		/// </summary>
		[UnityEngine.SerializeField]
		private PlayMakerFSM				fsm_			= null;

		/// <summary>
		/// UIの対象となるルートオブジェクト.
		/// </summary>
		[UnityEngine.SerializeField]
		private UnityEngine.GameObject		obj_			= null;

		/// <summary>
		/// タブパネルを管理するUI.
		/// </summary>
		[UnityEngine.SerializeField]
		private UpgradeItem_TabListUI	    tab_list_ui_	= null;

		/// <summary>
		/// ページを管理するUI.
		/// </summary>
		[UnityEngine.SerializeField]
		private UpgradeItem_PageListUI	    page_list_ui_	= null;

		// ==============================================================.
		// Local Object.
		// ==============================================================.

		/// <summary>
		/// リスナー型参照保持変数.
		/// </summary>
		private SmeltEquipmentItemPageEventListener	listener_	= null;
		/// <summary>
		/// リスナー取得GET_ONLY Property.
		/// </summary>
		public SmeltEquipmentItemPageEventListener listener
		{
			get
			{
				return this.listener_;
			}
		}

		// ==============================================================.
		// 【定型文】.
		// ==============================================================.

		/// <summary>
		/// アイテム強化ページのID.
		/// </summary>
		public override PageUIType Type{ get{ return PageUIType.SmeltEquipmentItem; } }

		// ==============================================================.
		// Function.
		// ==============================================================.

		/// <summary>
		/// 初期化.
		/// </summary>
		public override void Init()
		{
			// ルートオブジェクトの取得（FSM用）
			var wRootField = fsm_.FsmVariables.GetFsmGameObject("root_object");
			// The FSM must define a GameObject variable named "root_object". Its sequences show
			// and hide obj_ through it.
			wRootField.Value = obj_;

			// The root stays hidden until the FSM's open sequence runs.
			obj_.SetActive(false);
		}


		/// <summary>
		/// 終了.
		/// </summary>
		public override void UnInit()
		{
		}


		/// <summary>
		/// ページ起動.
		/// </summary>
		public override void Active( Common.UI.PageEventListener listener )
		{
			// アイテム強化ページ起動.
			fsm_.SendEvent("OPEN_START_SEQ");

			// A listener of any other type leaves listener_ null. Tabs read it through the
			// listener property when clicked.
			listener_ = listener as SmeltEquipmentItemPageEventListener;

			// タブパネルを表示する
			tab_list_ui_.Init();
			// 選択されているページを表示する
			page_list_ui_.Init();
		}

		/// <summary>
		/// ページ終了.
		/// </summary>
		public override void Deactive()
		{
			// タブパネルの終了
			tab_list_ui_.UnInit();
			// ページの終了
			page_list_ui_.UnInit();

			// アイテム強化ページ終了.
			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		/// <summary>
		/// フレームごとに呼ばれる.
		/// </summary>
		public override void MoveFrame()
		{
			// The selected page is updated before the tabs.
			page_list_ui_.MoveFrame();
			tab_list_ui_.MoveFrame();
		}

		/// <summary>
		/// データのみのリフレッシュ.
		/// </summary>
		public override void Refresh()
		{
			// Page data refreshes first, then the tab marks are recalculated.
			page_list_ui_.Refresh();
			tab_list_ui_.Refresh();
		}

		/// <summary>
		/// 素材アイテム情報の表示を再構築.
		/// </summary>
		public void RefreshMaterialView()
		{
			// Only the selected page is rebuilt; tabs are left untouched.
			page_list_ui_.RefreshMaterialView();
		}

		/// <summary>
		/// 処理結果の表示を再構築.
		/// </summary>
		public void RefreshChangeResult()
		{
			page_list_ui_.RefreshChangeResult();
		}

		/// <summary>
		/// 現在選択されているページの情報を更新する.
		/// </summary>
		public void CheckSelectedPageType()
		{
			// Call after the selected page type changes. Tabs re-highlight first, then the old
			// page is torn down and the new one is shown.
			tab_list_ui_.CheckSelectedTab();
			page_list_ui_.CheckSelectedPage();
		}
	}
}
