/*
 * Contract for the category-specific views in the purchase popup. category selects the view, Init
 * fills it from a ShopInfo, and UnInit releases it.
 */
namespace OutGame.UI
{
	using UnityEngine;
	using Utility;
	
	/// <summary>
	/// 구매 알림 ItemInfo 정보
	/// </summary>
	public abstract class PurchaseNotification_ShopInfoUI : MonoObject
	{
		#region public properties
		
		public abstract Common.ShopCategory category { get; }
		
		#endregion
		
		#region public methods
		
		public abstract void Init(Common.ShopInfo info);
		
		public abstract void UnInit();
		
		#endregion
	}
}
