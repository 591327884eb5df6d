/*
 * Runs the elixir page for the selected avatar. On entry it caches that avatar, shows the actor,
 * and opens the top bar and the elixir page. Elixir level-up first checks every required material,
 * then charges the price through CurrencyConsumeAgent. Like limit-break level-up, it applies the
 * upgrade only in the success handler. A MoveToShop failure or a charge request from the top bar
 * opens the shop, and Back and Home return to the lobby.
 */
using UnityEngine;
using Utility;
using Common;
using Common.UI;
using OutGame;
using OutGame.UI;

namespace OutGame.FSM
{
	public class ElixirState : State<ElixirState>, ElixirPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
	{
		public override int Type { get { return (int)OutGameFSMType.Elixir; } }

		private AvatarInfo							avatar_info_;
		private ElixirPageUI						page_ui_;

		public override void StateActive()
		{
		}

		public override void StateEnter()
		{
			avatar_info_ = AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo;
			
			ActorObject.instance.Show(true);
			ActorObject.instance.ClearRoation();

			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
			
			page_ui_ = PageUIManager<OutGame.UI.PageUIType, OutGame.UI.PageUI>.instance.ShowPage<ElixirPageUI>(UI.PageUIType.Elixir, this);
		}

		public override void StateLeave()
		{
			// The limit-break handlers read avatar_info_ when they run, so it is only valid
			// between enter and leave.
			avatar_info_ = null;
			page_ui_ = null;
		}

		public override void StateMoveFrame()
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				OnBack();
			}
		}


		public void OnChargeCurrency(Common.CurrencyType type)
		{
			MoveToShop(type);
		}

		public void OnBack()
		{
			PopupUIManager<OutGame.UI.PopupUIType, UI.PopupUI>.Instance.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
		}

		public void OnHome()
		{
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
		}

		public void OnLevelUp(ElixirInfo info)
		{
			ElixirLevelTableData current_elixir_level_table_data = info.levelTableData;

			// Each material pairs an item ID (Item1) with a required count (Item2). The first
			// material that is missing or short shows a toast and stops the method before any
			// price is added or charged.
			int length = current_elixir_level_table_data.GetCountOfMaterialItem();
			for(int i = 0; i < length; i++)
			{
				Tuple<int, int> material_data = current_elixir_level_table_data.GetMaterialItemDataByIndex(i);
				ItemOverlapBinder binder = AccountInfo<ItemInfoManager>.instance.GetItemOverlapBinderByItemID(material_data.Item1);
				if(null == binder || false == binder.IsConsumable(material_data.Item2))
				{
					ToastPopupUI.instance.Show(StringTable.Get("KEY_ELIXIR_8"));
					return;
				}
			}

			CurrencyConsumeAgent.instance.onSuccess += () =>
			{
				
				// The level-up runs only after the charge succeeds. The notice shows only if
				// LevelUpElixir reports success.
				if(AccountInfo<ElixirInfoManager>.instance.LevelUpElixir(info.uniqueID))
				{
					page_ui_.Refresh();

					ElixirLevelUpNoticeUI.instance.Show(info);
				}
			};
			
			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type) => 
			{
				if(ConsumeFailType.MoveToShop == fail_type)
				{
					MoveToShop(currency_type);
				}
			};

			CurrencyConsumeAgent.instance.AddPriceData(info.levelTableData.priceType, info.levelTableData.price);
			CurrencyConsumeAgent.instance.Consume();
			
			// The save runs right away, while the charge and the level-up happen later in the
			// consume coroutine.
			AccountInfoManager.instance.SaveToLocal();
		}


		public void OnLimitbreakLevelUp()
		{
			CurrencyConsumeAgent.instance.onSuccess += () =>
			{
				// The level is captured before the upgrade so the popup can show both values; for
				// example, a prev_level of 2 and a curr_level of 3.
				int current_limitbreak_level = avatar_info_.elixirSlot.limitbreakLevel;
				if (AccountInfo<ElixirInfoManager>.instance.LimitbreakLevelUpElixirSlot(avatar_info_.elixirSlot.uniqueID))
				{
					page_ui_.Refresh();
					PopupUIManager<UI.PopupUIType, UI.PopupUI>.Instance.OpenPopupUI(UI.PopupUIType.ElixirLimitbreakLevelUp, new Params(new ParamsData("prev_level", (object)current_limitbreak_level), new ParamsData("curr_level", (object)avatar_info_.elixirSlot.limitbreakLevel)));
				}

			};

			CurrencyConsumeAgent.instance.onFail += (CurrencyType currency_type, ConsumeFailType fail_type) => 
			{
					if(ConsumeFailType.MoveToShop == fail_type)
					{
						MoveToShop(currency_type);
					}
			};

			// The price comes from the next limit-break level's data, not the current one.
			CurrencyConsumeAgent.instance.AddPriceData(avatar_info_.elixirSlot.nextLimitbreakLevelData.priceType, avatar_info_.elixirSlot.nextLimitbreakLevelData.price);
			CurrencyConsumeAgent.instance.Consume();

			AccountInfoManager.instance.SaveToLocal();
		}
		


		private void MoveToShop(CurrencyType currency_type)
		{
			ShopState.Instance.shopCategory = ShopCategory.Box;
			ShopState.Instance.subCategory = currency_type.ToString();
			
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop, true);
		}
	}
}
