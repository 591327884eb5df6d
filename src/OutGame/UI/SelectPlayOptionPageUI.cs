/*
 * Runs the play-option selection page: a PlayMaker FSM plays its open and close sequences, and the
 * page shows one list UI at a time out of an inspector-filled list. Init hands the root object to
 * the FSM and hides it. Active starts the open sequence, keeps the listener and picks the list to
 * show. MoveFrame, Refresh and Deactive forward to that current list. The choice rests on each
 * list's IsValidDepth, which reads the shared play-option state, so RefreshPlayOption must run
 * again after that state changes for another list to appear.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using Common;
using Common.UI;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// プレイオプション選択ページUI
    /// </summary>
    [System.Serializable]
    public class SelectPlayOptionPageUI : PageUI
    {
        #region Overridables
        /// <summary>
        /// 初期化
        /// </summary>
        public override void Init()
        {
            // The FSM reaches the page root through its "root_object" variable, so it is set here
            // before any sequence event is sent; the root starts out hidden.
            FsmGameObject fsm_gameobject = fsm_.FsmVariables.GetFsmGameObject("root_object");
            fsm_gameobject.Value = obj_;

            obj_.SetActive(false);
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public override void UnInit()
        {
        }

        /// <summary>
        /// 有効化
        /// </summary>
        /// <param name="listener">イベントリスナー</param>
        public override void Active(Common.UI.PageEventListener listener)
        {
            fsm_.SendEvent("OPEN_START_SEQ");

            // The as cast gives null when the listener is of another type, and items reading
            // owner.listener then get null.
            listener_ = listener as SelectPlayOptionPageEvenetListener;

            RefreshPlayOption();
        }

        /// <summary>
        /// 無効化
        /// </summary>
        public override void Deactive()
        {
            // current_ui_ is kept after UnInit, so the next RefreshPlayOption calls UnInit on it
            // once more before choosing again.
            if(null != current_ui_)
            {
                current_ui_.UnInit();
            }

            fsm_.SendEvent("CLOSE_START_SEQ");
        }
        
        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public override void MoveFrame()
        {
            if(null != current_ui_)
            {
                current_ui_.MoveFrame();
            }
        }
        /// <summary>
        /// 更新処理
        /// </summary>
        public override void Refresh()
        {
            if(null != current_ui_)
            {
                current_ui_.Refresh();
            }
        }
        #endregion
        #region member methods
        /// <summary>
        /// プレイオプションの更新処理
        /// </summary>
        public void RefreshPlayOption()
        {
            //すでに初期化済みの表示UIがあれば後処理
            if(null != current_ui_)
            {
                current_ui_.UnInit();
                current_ui_ = null;
            }

            // Every list is hidden first; when several report a valid depth, each match overwrites
            // the last, so the last one in the list wins.
            foreach(SelectPlayOption_SelectPlayOptionListUI c_ui in select_playoption_ui_)
            {
                c_ui.SetActive(false);

                //表示UIより1段階表示が深いものだった場合
                if(true == c_ui.IsValidDepth())
                {
                    //現在の表示UIとして記録しておく
                    current_ui_ = c_ui;
                }
            }

            if(null != current_ui_)
            {
                current_ui_.SetActive(true);
                //選択されているプレイオプションに合わせてUI初期化
                current_ui_.Init();
            }
        }
        #endregion
        #region serialize members
        [SerializeField]
        List<SelectPlayOption_SelectPlayOptionListUI> select_playoption_ui_ = new List<SelectPlayOption_SelectPlayOptionListUI>();
        #endregion
        #region inspector members
        [SerializeField]
        PlayMakerFSM fsm_ = null;
        [SerializeField]
        GameObject obj_ = null;
        [SerializeField]
        private bool auto_setting_ = false;
        #endregion
        #region member variables
        SelectPlayOption_SelectPlayOptionListUI current_ui_ = null;
        SelectPlayOptionPageEvenetListener listener_ = null;
        #endregion

        #region property
        /// <summary>
        /// PageUI種別取得
        /// </summary>
        public override PageUIType Type{ get{ return PageUIType.SelectPlayOption; } }

        /// <summary>
        /// ページイベントリスナー取得
        /// </summary>
        public SelectPlayOptionPageEvenetListener listener{ get{ return listener_; } }

        /// <summary>
        /// 最初の深さ取得
        /// </summary>
        public bool isFirstDepth
        {
            get
            {
                // True when no list is shown or the shown list sits at index 0; e.g. if the mode
                // list is at index 0, this is true while it is the shown list.
                return
                    (null == current_ui_)
                    || (0 == select_playoption_ui_.IndexOf(current_ui_))
                ;
            }
        }
        #endregion
    }
}
