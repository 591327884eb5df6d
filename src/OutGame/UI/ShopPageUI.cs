#region Header
// スクリプト仕様 : ショップページ  [ShopPageUI]
// 

//============================================================================
//
/*! @file ShopPageUI.cs
    @brief ショップページの実装を行う			 			 
    @date 2014/12/03
*/
//
//============================================================================
#endregion Header



using Common;
using Common.UI;
using HutongGames.PlayMaker;


namespace OutGame.UI
{
	//****************************************************************************
	// ShopPageUIクラス.
	//****************************************************************************
	public class ShopPageUI : PageUI
	{

		//============================================================================
		/*!
			@brief	ページタイプ
		*/
		//----------------------------------------------------------------------------
		public override PageUIType Type { get { return PageUIType.Shop; } }


		// 外から見えるように
		public ShopPageEventListener listener { get { return listener_; } }

		//============================================================================
		/*!
			@brief	初期化
		*/
		//----------------------------------------------------------------------------
		public override void Init()
		{
			// ルートオブジェクト設定
			FsmGameObject fg = fsm_.FsmVariables.GetFsmGameObject("root_object");
			// Hands the page's root object to the PlayMaker FSM through its "root_object"
			// variable, so the FSM's open and close sequences act on this object.
			fg.Value = obj_;

			// 非表示
			obj_.SetActive(false);
		}

		//============================================================================
		/*!
			@brief	解放
		*/
		//----------------------------------------------------------------------------
		public override void UnInit()
		{

		}

		//============================================================================
		/*!
			@brief	アクティブ
		
			@param[in]	listener          
		*/
		//----------------------------------------------------------------------------
		public override void Active(PageEventListener listener)
		{
			// Starts the FSM's open sequence before the child lists are built. The FSM and the
			// lists are separate, so the lists are filled in this same call.
			fsm_.SendEvent("OPEN_START_SEQ");
				
			// The `as` cast leaves listener_ null when the listener passed in is not a
			// ShopPageEventListener. Children that go through the public listener property would
			// then get null.
			listener_ = listener as ShopPageEventListener;

			// The category tabs are initialised before the page list, the same order used for
			// refresh and per-frame updates.
			tab_list_ui_.Init();
			page_list_ui_.Init();
		}

		//============================================================================
		/*!
			@brief	非アクティブ
		*/
		//----------------------------------------------------------------------------
		public override void Deactive()
		{
			// Teardown tears down the child lists first, then drops the listener, and only then
			// starts the FSM close sequence. Handlers that fire during the child UnInit calls can
			// still reach the listener.
			tab_list_ui_.UnInit();
			page_list_ui_.UnInit();

			// Clearing the reference means a click that arrives after deactivation finds no
			// listener through the public property.
			listener_ = null;
			
			// Closing mirrors Active: the FSM event is sent last here, where it was sent first on
			// open.
			fsm_.SendEvent("CLOSE_START_SEQ");
		}

		//============================================================================
		/*!
			@brief	フレーム移動
		*/
		//----------------------------------------------------------------------------
		public override void MoveFrame()
		{
			// Per-frame work is only forwarded to the two child lists; the page keeps no per-frame
			// state of its own.
			tab_list_ui_.MoveFrame();
			page_list_ui_.MoveFrame();
		}

		//============================================================================
		/*!
			@brief	リフレッシュ
		*/
		//----------------------------------------------------------------------------
		public override void Refresh()
		{
			// Refresh is forwarded to both lists so the tabs and the page contents are redrawn
			// together.
			tab_list_ui_.Refresh();
			page_list_ui_.Refresh();
		}

		//============================================================================
		/*!
			@brief	タブの状態を確認
		*/
		//----------------------------------------------------------------------------
		public void CheckSelectedTab()
		{
			// Re-evaluates the selected tab in both the tab strip and the page list, so their
			// highlights follow the current shop state.
			tab_list_ui_.CheckSelectedTab();
			page_list_ui_.CheckSelectedTab();
		}

		// メンバ変数
		[UnityEngine.SerializeField] PlayMakerFSM			fsm_;
		/// <summary>
		/// Root object of the page, written into the FSM by Init and hidden there until the open
		/// sequence runs.
		/// </summary>
		[UnityEngine.SerializeField] UnityEngine.GameObject	obj_;
		[UnityEngine.SerializeField] Shop_CategoryTabListUI			tab_list_ui_;				// カテゴリタブ
		[UnityEngine.SerializeField] Shop_CategoryPageListUI			page_list_ui_;				// ページリスト

		/// <summary>
		/// Listener supplied by the most recent Active call. It is null before the first Active and
		/// after Deactive.
		/// </summary>
		private ShopPageEventListener						listener_;
	};
};
