/*
 * Tab page that shows the selected avatar's achievement level, its relative experience rate and a
 * list of per-level info. Init reads the avatar info from the account-wide avatar manager and
 * fills all three parts. OnRefreshInfo and OnUpdate only reach the list, so the level and rate
 * displays keep the values set in Init until the next Init.
 */
namespace OutGame.UI {
    public class Quest_AvatarAchievementLevelPageUI : Common.UI.UITabPage {
        // ------------------------------------
        // member fields
        // ------------------------------------
        [UnityEngine.SerializeField] Quest_AvatarAchievementLevelPageLevelUI level_ui_ = null;
        [UnityEngine.SerializeField] Quest_AvatarAchievementLevelPageExpUI   exp_ui_   = null;

        [UnityEngine.SerializeField] Quest_AvatarAchievementLevelPageLevelInfoListUI level_info_list_ui_ = null;

        // ------------------------------------
        // member fields
        // ------------------------------------
        Common.AvatarInfo info_ = null;

        // ------------------------------------
        // method for Common.UI.UITabPage
        // ------------------------------------
        public override void Init() {
            // アバター情報取得
            info_ = Common.AccountInfo< Common.AvatarInfoManager >.instance.selectedAvatarInfo;

            // アバター情報初期化
            level_ui_.SetLevel( info_.achievementLevel );
            exp_ui_.SetExpRate( info_.achievementRelativeExpRate );

            // リスト初期化
            level_info_list_ui_.Init( info_ );
        }

        public override void UnInit() {
            // Releases the list before dropping info_, since the list was initialized with it.
            level_info_list_ui_.UnInit();
            info_ = null;
        }

        public override void OnRefreshInfo() {
            level_info_list_ui_.Refresh();
        }

        public override void OnUpdate() {
            level_info_list_ui_.MoveFrame();
        }
    }
}
