/*
 * Root page of the quest screen: a PlayMaker FSM plays its open and close sequences, and it owns a
 * tab list and a page list that both follow one selected quest info group. Init must run first so
 * the FSM knows which object to animate. Active picks the default group and initializes both
 * lists, MoveFrame and Refresh forward to them, and Deactive tears them down. Tabs call
 * SelectQuestInfoGroup to switch groups, and a null group stands for the avatar achievement level
 * page.
 */
namespace OutGame.UI {
    public class QuestPageUI : PageUI {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] PlayMakerFSM       fsm_    = null;
        [UnityEngine.SerializeField] UnityEngine.GameObject obj_ = null;
        [UnityEngine.SerializeField] Quest_TabListUI    tab_list_ui_ = null;
        [UnityEngine.SerializeField] Quest_PageListUI   page_list_ui_ = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.QuestInfoGroup selected_group_ = null;
        QuestPageEventListener  listener_       = null;

        // ------------------------------------
        // method for PageUI
        // ------------------------------------
        public override PageUIType Type { get { return PageUIType.Quest; } }

        /// <summary>
        /// Set by Active and cleared by Deactive. It is also null when Active got a listener that
        /// is not a QuestPageEventListener, because the cast uses as.
        /// </summary>
        public QuestPageEventListener listener { get { return listener_; } }

        public override void Init() {
            // FSM
            {
                // Hands obj_ to the FSM's root_object variable so the open and close sequences act
                // on it. obj_ stays hidden until OPEN_START_SEQ is sent.
                var fsm_go = fsm_.FsmVariables.GetFsmGameObject( "root_object" );
                fsm_go.Value = obj_;

                obj_.SetActive( false );
            }
        }

        public override void UnInit() {
        }

        public override void Active( Common.UI.PageEventListener listener ) {
            // デフォルトの表示を切り替え
            {
                fsm_.SendEvent( "OPEN_START_SEQ" );
            }

            // 初期化
            listener_ = listener as QuestPageEventListener;
            {
                // デフォルトを切り替え
                ResetDefaultInfoGroup();

                // 情報を反映
                tab_list_ui_.Init( selected_group_ );
                page_list_ui_.Init( selected_group_ );
            }
        }

        public override void Deactive() {
            // 後始末
            {
                tab_list_ui_.UnInit();
                page_list_ui_.UnInit();

                selected_group_ = null;
                listener_ = null;
            }

            // 表示終了
            {
                fsm_.SendEvent( "CLOSE_START_SEQ" );
            }
        }

        public override void MoveFrame() {
            tab_list_ui_.MoveFrame();
            page_list_ui_.MoveFrame();
        }

        public override void Refresh() {
            tab_list_ui_.Refresh();
            page_list_ui_.Refresh();
        }

        // ------------------------------------
        // method
        // ------------------------------------
        public void SelectQuestInfoGroup( Common.QuestInfoGroup group ) {
            // Both lists must be told: the tab list moves its toggles, and the page list swaps
            // between the quest page and the avatar page.
            tab_list_ui_.CheckSelectedTab( group );
            page_list_ui_.CheckSelectedPage( group );
        }

        private void ResetDefaultInfoGroup() {
            selected_group_ = null;
            // Defaults to the first always-unlocked quest group. With no such groups the selection
            // stays null, so the avatar achievement level tab and page are selected.
            if( 0 < Common.AccountInfo< Common.QuestInfoManager >.instance.GetCountOfAlwaysUnlockQuestInfoGroup() ) { selected_group_ = Common.AccountInfo< Common.QuestInfoManager >.instance.GetAlwaysUnlockQuestInfoGroupByIndex( 0 ); }
        }
    }
}
