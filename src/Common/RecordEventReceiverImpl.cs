/*
 * Turns gameplay events into running statistics. It subscribes to stage clears in four dungeon
 * groups, to item enhancement and elevation on the smelter, to currency consumption and supply,
 * and to successful ad views. Each handler makes an Accumulate call on the record manager, adding
 * either a fixed 1 or the amount carried by the event. Init needs all those managers to be
 * available. UnInit skips any account manager whose IsInvalid is true, and skips the advertisement
 * manager when its instance tests false.
 */
using UnityEngine;

namespace Common
{
	public class RecordEventReceiverImpl : RecordEventReceiver
	{
		//====================================================
		//コンストラクタ
		//====================================================
		public RecordEventReceiverImpl()
		{
		}

		//====================================================
		//仮想関数
		//====================================================
		public void Init()
		{
			// The same handler is attached to all four dungeon groups, so a clear in any of them
			// adds to a single play-time record.
			AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearStage			+= OnClearStageReceive;
			AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearStage				+= OnClearStageReceive;
			AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearStage				+= OnClearStageReceive;
			AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearStage			+= OnClearStageReceive;

			// Attempts, successes and failures go into three separate records, each incremented by
			// 1 per event.
			AccountInfo<ItemInfoManager>.instance.smelter.onTryEnhanceUp+= OnTryEnhanceUpReceive;
			AccountInfo<ItemInfoManager>.instance.smelter.onSuccessEnhanceUp+= OnSuccessEnhanceUpReceive;
			AccountInfo<ItemInfoManager>.instance.smelter.onFailEnhanceUp+= OnFailEnhanceUpReceive;
			AccountInfo<ItemInfoManager>.instance.smelter.onElevation+= OnElevationReceive;

			AccountInfo<CurrencyInfoManager>.instance.onConsume						+= OnConsumeCurrencyReceive;
			AccountInfo<CurrencyInfoManager>.instance.onSupply						+= OnSupplyCurrencyReceive;

			Utility.MonoSingleton<AdvertisementManager>.instance.onSuccess			+= OnAdViewReceive;
		}
		public void UnInit()
		{
			if(false == AccountInfo<DungeonInfoManager>.IsInvalid)
			{
				AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup.onClearStage		-= OnClearStageReceive;
				AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup.onClearStage			-= OnClearStageReceive;
				AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup.onClearStage			-= OnClearStageReceive;
				AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup.onClearStage		-= OnClearStageReceive;
			}
			if(false == AccountInfo<ItemInfoManager>.IsInvalid)
			{
				AccountInfo<ItemInfoManager>.instance.smelter.onTryEnhanceUp-= OnTryEnhanceUpReceive;
				AccountInfo<ItemInfoManager>.instance.smelter.onSuccessEnhanceUp-= OnSuccessEnhanceUpReceive;
				AccountInfo<ItemInfoManager>.instance.smelter.onFailEnhanceUp-= OnFailEnhanceUpReceive;
				AccountInfo<ItemInfoManager>.instance.smelter.onElevation-= OnElevationReceive;
			}
			if(false == AccountInfo<CurrencyInfoManager>.IsInvalid)
			{
				AccountInfo<CurrencyInfoManager>.instance.onConsume						-= OnConsumeCurrencyReceive;
				AccountInfo<CurrencyInfoManager>.instance.onSupply						-= OnSupplyCurrencyReceive;
			}
			// The advertisement manager is a Unity object, and its bool conversion is false once
			// it is missing or destroyed. The unsubscribe is skipped in that case.
			if(Utility.MonoSingleton<AdvertisementManager>.instance)
			{
				Utility.MonoSingleton<AdvertisementManager>.instance.onSuccess			-= OnAdViewReceive;
			}
		}

		//====================================================
		//ステージクリアレシーバー
		//====================================================
		private void OnClearStageReceive( DungeonInfo dungeon_info, StageInfo stage_info )
		{
			// Adds the cleared stage's playTime.Seconds value to the running DungeonPlayTime
			// total.
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.DungeonPlayTime, stage_info.playTime.Seconds, RecordingOption.Accumulate );
		}

		//====================================================
		//アイテム強化レシーバー
		//====================================================
		private void OnTryEnhanceUpReceive( ItemInfo info, int protect_count )
		{
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.ItemEnhanceCount, 1, RecordingOption.Accumulate );
		}

		private void OnSuccessEnhanceUpReceive( ItemInfo info, int prev_level )
		{
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.ItemSuccessEnhanceCount, 1, RecordingOption.Accumulate );
		}		

		private void OnFailEnhanceUpReceive( ItemInfo info, int prev_level )
		{
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.ItemFailureEnhanceCount, 1, RecordingOption.Accumulate );
		}

		private void OnElevationReceive( ItemInfo info, int prev )
		{
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.ItemElevationCount, 1, RecordingOption.Accumulate );
		}

		//====================================================
		//通貨レシーバー
		//====================================================
		private void OnConsumeCurrencyReceive( CurrencyInfo info, int count )
		{
			// Only Gold, RedCash and BlueCash are tracked, and any other currency type is ignored.
			// The event's count is added, so consuming 300 gold adds 300 to CoinConsumption.
			if(CurrencyType.Gold == info.type )
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.CoinConsumption, count, RecordingOption.Accumulate );
			}
			else if(CurrencyType.RedCash == info.type)
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.RedCashConsumption, count, RecordingOption.Accumulate );
			}
			else if(CurrencyType.BlueCash == info.type)
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.BlueCashConsumption, count, RecordingOption.Accumulate );
			}
		}

		private void OnSupplyCurrencyReceive( CurrencyInfo info, int count )
		{
			// Supplies are added up separately from consumption, so these records hold totals
			// received, not balances. Receiving 50 gold adds 50 to CoinAmount.
			if(CurrencyType.Gold == info.type )
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.CoinAmount, count, RecordingOption.Accumulate );
			}
			else if(CurrencyType.RedCash == info.type)
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.RedCashAmount, count, RecordingOption.Accumulate );
			}
			else if(CurrencyType.BlueCash == info.type)
			{
				AccountInfo<RecordInfoManager>.instance.Recording( RecordType.BlueCashAmount, count, RecordingOption.Accumulate );
			}
		}

		//====================================================
		//広告レシーバー
		//====================================================
		private void OnAdViewReceive()
		{
			// Each successful ad view adds 1 to AdViewCount.
			AccountInfo<RecordInfoManager>.instance.Recording( RecordType.AdViewCount, 1, RecordingOption.Accumulate );
		}
	}
}
