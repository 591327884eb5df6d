/*
 * PlayMaker action that shows or hides both the skill slot UI and the potion slot UI of the game
 * page, using a single flag. It then finishes immediately.
 */
#region

using UnityEngine;

#endregion

namespace HutongGames.PlayMaker.Actions
{
    using InGame.UI;

    /// <summary>
    ///     인게임 스킬 UI를 보여줄 지를 설정
    /// </summary>
    [ActionCategory("EldeTec.UI")]
    [Tooltip("인게임 스킬 UI를 보여줄 지를 설정")]
    public class ShowSkillUI : FsmStateAction
    {
        GamePageUI page_ui_;

        /// <summary>
        ///     Skill UI를 보여줄지 여부
        /// </summary>
        [Tooltip("Skill UI를 보여줄지 여부")] public FsmBool showUI = false;

        #region implemented members

        public override void OnEnter()
        {
            // The game page is fetched from the page UI manager on each entry, and the cached
            // reference is dropped again in OnExit.
            page_ui_ = Common.UI.PageUIManager<PageUIType, PageUI>.instance.GetPageUIByType<GamePageUI>(PageUIType.Game);

            page_ui_.ShowSkillSlotUI(showUI.Value);
            // Potion slots follow the same flag as skill slots.
            page_ui_.ShowPotionSlotUI(showUI.Value);

            Finish();
        }

        public override void OnExit()
        {
            page_ui_ = null;
        }

        #endregion
    }
}
