/*
 * Schedules a local push notification for the moment a free shop product can be claimed again. The
 * shop id serves as the event id and the product's remaining wait time as the delay.
 */
using UnityEngine;


namespace OutGame
{
	public class PushEventAgent : MonoBehaviour
	{
		public static PushEventAgent instance;

		/*====================================================================*/
		/*  パブリックメソッド                                                    */
		/*====================================================================*/

		/* 初期化 */
		public void Init() 
		{

		}

		/* 終了化 */
		public void UnInit()
		{

		}
			
		/* 無料ボタンの購入が可能になったらプッシュイベントを定義 */
		public void RegistPushEventFromFreeType(Common.ShopInfo info)
		{
			// Only Free-priced products qualify, and only while the player has push enabled.
			if (info.priceType != Common.PriceType.Free)
			{
				return;
			}

			if (!Common.GameOption.instance.enablePush)
			{
				return;
			}

			// The text comes from the KEY_PUSH_EVENT_PurchaseFreeTypeProduct string with the
			// product name formatted in.
			RegistPushEvent(info.shopID, Common.StringTable.Format(GetStringKeyByPushEventEvent(PushEventType.PurchaseFreeTypeProduct), info.shopTableData.name), info.remainingWaitBuyTime.TotalSeconds);
		}

		/*====================================================================*/
		/*  プライベートメソッド                                                    */
		/*====================================================================*/

		//プッシュイベントの登録
		private void RegistPushEvent(int id, string message, double seconds)
		{
			// Cancelling the same id first keeps one scheduled event per shop when this is called
			// again.
			Common.IGAWorksManager.instance.CancelPushEvent(id);
			// Fractional seconds are dropped by the cast.
			Common.IGAWorksManager.instance.NotifySimplePushEventAOS((long)seconds, message, id, false);
		}

		//指定したイベントタイプの文言IDを返す
		private string GetStringKeyByPushEventEvent(PushEventType type)
		{
			return string.Format("KEY_PUSH_EVENT_{0}", type.ToString());
		}

		/* 生成時 */
		private void Awake() 
		{
			instance = this;
		}
	}
}
