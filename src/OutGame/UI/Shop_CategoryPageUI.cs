using Utility;
using OutGame;
using Common;

namespace OutGame.UI
{
    /// <summary>
    ///  ショップカテゴリーページUIの親クラス
    /// </summary>
    public abstract class Shop_CategoryPageUI : MonoObject
    {
        #region Overridables
        /// <summary>
        /// カテゴリー種別取得
        /// </summary>
        public abstract ShopCategory categoryType{ get; }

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
        #endregion
        #region member methods
        /// <summary>
        /// Does nothing by default. It is called when the page for the already-shown category is
        /// selected again.
        /// </summary>
        public virtual void CheckSelectedTab()
		{
		}
        #endregion
    }
}
