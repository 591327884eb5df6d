using Utility;

namespace OutGame.UI
{
    /// <summary>
    /// プレイオプション選択リストUIの基底クラス
    /// </summary>
    public abstract class SelectPlayOption_SelectPlayOptionListUI : MonoObject
    {
        #region member methods
        /// <summary>
        /// 初期化
        /// </summary>
        public abstract void Init();

        /// <summary>
        /// 後処理
        /// </summary>
        public abstract void UnInit();

        /// <summary>
        /// 更新処理
        /// </summary>
        public abstract void Refresh();

        /// <summary>
        /// ゲーム中更新処理
        /// </summary>
        public abstract void MoveFrame();
        
        /// <summary>
        /// 深さ有効取得処理
        /// </summary>
        /// <returns>深さ有効</returns>
        public abstract bool IsValidDepth();
        #endregion
    }
}
