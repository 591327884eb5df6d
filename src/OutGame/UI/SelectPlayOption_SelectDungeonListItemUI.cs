namespace OutGame.UI
{
    using UnityEngine;
    using Common;
    using Utility;

    /// <summary>
    /// ダンジョンリスト下部UI
    /// </summary>
    public abstract class SelectPlayOption_SelectDungeonListItemUI : MonoObject
    {
        /// <summary>
        /// ダンジョンタイプ
        /// </summary>
        public abstract DungeonType dungeonType { get; }

        /// <summary>
        /// 初期化
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 解放
        /// </summary>
        public abstract void UnInit();

        /// <summary>
        /// 再設定
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// 動作
        /// </summary>
        public abstract void MoveFrame();
    }
}
