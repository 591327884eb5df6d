/*
 * Fills one mode entry of the play-option list from the dungeon group of its inspector-set dungeon
 * type and reports a click on it. Init looks the group up in the account's DungeonInfoManager and
 * passes its name and description to the two setters; a click sends that type to the owning page's
 * listener.
 */
using UnityEngine;
using Common;
using OutGame.FSM;
using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// プレイオプション選択モードリストアイテムUI
    /// </summary>
	[System.Serializable]
    public class SelectPlayOption_SelectModeListItemUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public void Init()
        {
            DungeonInfoGroup group = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupByType(dungeon_type_);
            SetName(group.name);
            SetDescription(group.description);
        }

        /// <summary>
        /// 後処理
        /// </summary>
        public void UnInit()
        {
        }

        /// <summary>
        /// 更新処理
        /// </summary>
        public void Refresh()
        {
        }

        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public void MoveFrame()
        {
        }

        /// <summary>
        /// UI要素セット処理(名前)
        /// </summary>
        /// <param name="name">名前</param>
        public void SetName(string name)
        {
            // A null or empty name hides the label instead of showing a blank one; the text is
            // still written.
            main_label_.SetActive(!string.IsNullOrEmpty(name));
            main_label_.text = name;
        }

        /// <summary>
        /// UI要素セット処理(説明文)
        /// </summary>
        /// <param name="description">説明文</param>
        public void SetDescription(string description)
        {
            sub_label_.SetActive(!string.IsNullOrEmpty(description));
            sub_label_.text = description;
        }

        /// <summary>
        /// モード選択クリック時コールバック
        /// </summary>
        public void OnSelectModeClick()
        {
            // The listener comes from the owning page's Active call, so a click before that, or
            // with a listener of another type, finds it null.
            owner_.listener.OnSelecPlayMode(dungeon_type_);
        }
        #endregion

        #region member variables
        [SerializeField]
        SelectPlayOptionPageUI owner_ = null;
		[SerializeField]
		public UITexture icon_texture_;
        [SerializeField]
        UILabel main_label_ = null;
        [SerializeField]
        UILabel sub_label_ = null;
        [SerializeField]
        DungeonType dungeon_type_ = DungeonType.Unknown;
        #endregion
    }
}
