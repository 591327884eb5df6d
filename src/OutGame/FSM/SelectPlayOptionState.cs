/*
 * Drives the out-game screen where the player picks a dungeon mode and then plays or sweep-clears
 * a dungeon of that mode. The page UI reports the player's choices back through the public
 * listener methods. dungeon_type_ holds the chosen mode and routes both OnPlayDungeon and
 * OnClearDungeon to a handler for that mode. Handlers that need a paid ticket first show a price
 * message box. Only inside its OK callback do they register success and failure handlers on
 * CurrencyConsumeAgent, queue the price and call Consume. A successful play ends in PlayGame,
 * which selects the dungeon and asks the FSM to leave for the in-game scene; a lack of currency
 * sends the player to the shop state.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Utility;
using OutGame.UI;
using Common.UI;
using Common;

namespace OutGame.FSM
{
    /// <summary>
    /// Acts as the listener for the play-option page and for the back-button and currency top bars,
    /// which call back into the public On… methods while this state is entered.
    /// </summary>
    public class SelectPlayOptionState : State<SelectPlayOptionState>, SelectPlayOptionPageEvenetListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
    {
        /// <summary>
        /// Signature for handlers notified after an infinity sweep clear that yielded at least one
        /// reward.
        /// </summary>
        public delegate void OnSweepClear(int dungeon_id, List<RewardInfo> reward_info_list);

        /// <summary>
        /// Set in StateEnter and cleared in StateLeave; every method that dereferences it assumes
        /// the state is currently entered.
        /// </summary>
        private SelectPlayOptionPageUI    page_ui_          = null;
        /// <summary>
        /// Backing field of the onSweepClear event. StateLeave sets it to null, so subscribers must
        /// register again after each entry.
        /// </summary>
        private OnSweepClear              on_sweep_clear_   = null;
        /// <summary>
        /// Unknown means no mode is chosen yet. In that case the top bar shows only the back
        /// button, and OnPlayDungeon and OnClearDungeon match no case and do nothing.
        /// </summary>
        private DungeonType               dungeon_type_     = DungeonType.Unknown;

        // property
        public override int Type               { get { return (int)OutGameFSMType.SelectPlayOption; } }
        /// <summary>
        /// May be set by another state before this one is entered, because StateEnter reads it to
        /// pick the top bar; StateLeave resets it to Unknown.
        /// </summary>
        public DungeonType  dungeonType        { get { return dungeon_type_; } set { dungeon_type_ = value; } }

        // event
        public event OnSweepClear onSweepClear { add { on_sweep_clear_ += value; } remove { on_sweep_clear_ -= value; } }

        // override method
        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            // Hides the actor object and clears its rotation while this page is shown.
            ActorObject.instance.Show(false);   
            ActorObject.instance.ClearRoation();

            // The top bar must match any mode preset before entry, so it is chosen before the page
            // is shown.
            ShowTopBarUI(dungeon_type_);

            // The page gets this state as its listener; the returned page is kept so later
            // callbacks can query its depth and refresh it.
            page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<SelectPlayOptionPageUI>(PageUIType.SelectPlayOption, this);
        }

        public override void StateLeave()
        {
            // Stops any elite clear coroutine still polling for a ticket, so it cannot reach
            // page_ui_ after the reference is cleared below.
            StopAllCoroutines();

            page_ui_         = null;
            dungeon_type_    = DungeonType.Unknown;
            // Drops every sweep-clear subscriber along with the mode.
            on_sweep_clear_  = null;
        }

        public override void StateMoveFrame()
        {
            // The Escape key, which is also the Android back key in Unity, behaves like the top
            // bar back button.
            if(Input.GetKeyDown(KeyCode.Escape) == true) {
                OnBack();
            }
        }

        public void OnBack()
        {
            // When the page reports it is at its first depth, back closes all popups and returns
            // to the lobby. Otherwise back clears the mode, restores the plain back-button top bar
            // and lets the page redraw, which steps the page back one level.
            if(page_ui_.isFirstDepth == true) {
                OutGame.UI.PopupUIManager.Instance.ClosePopupUIAll();
                OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
            }
            else {
                dungeonType = DungeonType.Unknown;
                ShowTopBarUI(dungeon_type_);

                page_ui_.RefreshPlayOption();
            }
        }

        public void OnHome()
        {
            OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
        }

        public void OnChargeCurrency(CurrencyType type)
        {
            MoveToShop(type);
        }

        public void OnSelecPlayMode(DungeonType dungeon_type)
        {
            // Stores the mode and shows its top bar in one step, then lets the page redraw its
            // options for that mode.
            ShowTopBarUI(dungeon_type_ = dungeon_type);

            page_ui_.RefreshPlayOption();
        }

        public void OnPlayDungeon(int dungeon_id)
        {
            // Ids that the dungeon table rejects are dropped before any mode-specific handling.
            if(GameTable<DungeonTableDataManager>.instance.IsInvalidDungeonID(dungeon_id) == true) {
                return;
            }

            // Each mode receives its own info group from the account's dungeon info manager;
            // Unknown matches no case.
            switch(dungeon_type_) {
                case DungeonType.Normal:    PlayNormalDungeon(AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup, dungeon_id);      break;
                case DungeonType.Daily:     PlayDailyDungeon(AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup, dungeon_id);        break;
                case DungeonType.Elite:     PlayEliteDungeon(AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup, dungeon_id);        break;
                case DungeonType.Infinity:  PlayInfinityDungeon(AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup, dungeon_id);  break;
            }
        }

        public void OnClearDungeon(int dungeon_id)
        {
            if(GameTable<DungeonTableDataManager>.instance.IsInvalidDungeonID(dungeon_id) == true) {
                return;
            }

            // Uses the same validation and per-mode dispatch as OnPlayDungeon, but for sweep
            // clearing.
            switch(dungeon_type_) {
                case DungeonType.Normal:    ClearNormalDungeon(AccountInfo<DungeonInfoManager>.instance.normalDungeonInfoGroup, dungeon_id);    break;
                case DungeonType.Daily:     ClearDailyDungeon(AccountInfo<DungeonInfoManager>.instance.dailyDungeonInfoGroup, dungeon_id);      break;
                // Elite clearing runs as a coroutine because it may have to wait for a ticket
                // purchase. Stopping all coroutines first drops any earlier request that is still
                // waiting.
                case DungeonType.Elite:     StopAllCoroutines(); 
                                            StartCoroutine(ClearEliteDungeon(AccountInfo<DungeonInfoManager>.instance.eliteDungeonInfoGroup, dungeon_id));  break;
                case DungeonType.Infinity:  ClearInfinityDungeon(AccountInfo<DungeonInfoManager>.instance.infinityDungeonInfoGroup, dungeon_id);  break;
            }
        }

        // private method
        private void PlayNormalDungeon(NormalDungeonInfoGroup group, int dungeon_id)
        {
            // Normal dungeons need no ticket or price check, so they go straight to PlayGame.
            PlayGame(dungeon_id);
        }

        private void PlayDailyDungeon(DailyDungeonInfoGroup group, int dungeon_id)
        {
            DailyDungeonInfoDailyGroup daily_group = group.GetDailyDungeonInfoDailyGroupByDungeonID(dungeon_id);
            // Play is refused with a single-button message when the daily group can neither be
            // charged nor has a ticket to consume.
            if(daily_group.IsChargable() == false && daily_group.IsConsumableTicket() == false) {
                MessageBoxUI.instance.Show(StringTable.Get("KEY_SELECTPLAYOPTION_26"), MessageBoxType.Ok, "default");
                return;
            }

            // An available ticket goes straight to play; charging is only offered when no ticket
            // is left.
            if(daily_group.IsConsumableTicket() == true) {
                PlayGame(dungeon_id);
                return;
            }

            // The charge price and its currency come from the daily group and are shown on the OK
            // button of the confirmation box.
            CurrencyType price_type = daily_group.GetChargePriceType();
            int          price      = daily_group.GetChargePrice();

            MessageBoxUI.instance.okPriceType = price_type.ToPriceType();
            MessageBoxUI.instance.okText      = price.ToString();

            // Nothing is spent until the player presses OK, and Cancel registers nothing. On
            // success a ticket is charged for the group's daily type and the game starts.
            MessageBoxUI.instance.onOKOnce += delegate() {
                CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                        group.ChargeTicket(daily_group.dailyType);
                                                                        PlayGame(dungeon_id);
                                                                   };

                // Only a lack of currency leads on, to the shop's box page for the missing
                // currency; any other failure type is ignored here.
                CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                       if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                           MoveToShop(currency_type);
                                                                       }
                                                                   };

                CurrencyConsumeAgent.instance.AddPriceData(price_type, price);
                CurrencyConsumeAgent.instance.Consume();
            };

            // The message has two lines: a fixed text, then the remaining and maximum charge
            // counts.
            MessageBoxUI.instance.Show(string.Format("{0}\n{1}", StringTable.Get("KEY_SELECTPLAYOPTION_24")
                                                               , StringTable.Format("KEY_SELECTPLAYOPTION_25", daily_group.remainChargeCount, daily_group.maxChargeCount)),
                                                                 MessageBoxType.Ok_Cancel, "default");
        }

        /// <summary>
        /// Follows the same flow as the daily case, except that the price is looked up with the
        /// dungeon's chargeCount, so it can differ from one charge to the next.
        /// </summary>
        private void PlayEliteDungeon(EliteDungeonInfoGroup group, int dungeon_id)
        {
            EliteDungeonInfo info = group.GetEliteDungeonInfoByID(dungeon_id);
            if(info.IsConsumableTicket() == true) {
                PlayGame(dungeon_id);
                return;
            }

            CurrencyType price_type = info.eliteDungeonData.GetChargePriceType();
            int          price      = info.eliteDungeonData.GetChargePrice(info.chargeCount);
            
            MessageBoxUI.instance.okPriceType = price_type.ToPriceType();
            MessageBoxUI.instance.okText      = price.ToString();

            MessageBoxUI.instance.onOKOnce += delegate() {
                CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                        info.ChargeTicket();
                                                                        PlayGame(dungeon_id);
                                                                   };

                CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                       if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                           MoveToShop(currency_type);
                                                                       }
                                                                   };

                CurrencyConsumeAgent.instance.AddPriceData(price_type, price);
                CurrencyConsumeAgent.instance.Consume();
            };

            MessageBoxUI.instance.Show(StringTable.Format("KEY_SELECTPLAYOPTION_27", info.name, StringTable.Get("KEY_SELECTPLAYOPTION_28")
                                                                                              , StringTable.Get("KEY_SELECTPLAYOPTION_28")),
                                                                                                MessageBoxType.Ok_Cancel, "default");
        }

        private void PlayInfinityDungeon(InfinityDungeonInfoGroup group, int dungeon_id)
        {
            InfinityDungeonInfo info = group.GetInfinityDungeonInfoByID(dungeon_id);
            // Locked infinity dungeons are ignored without a message, and so are dungeons already
            // cleared.
            if(info.IsUnlock() == false || info.isClear == true) {
                return;
            }

            PlayGame(dungeon_id);
        }

        private void ClearNormalDungeon(NormalDungeonInfoGroup group, int dungeon_id)
        {
        }

        private void ClearDailyDungeon(DailyDungeonInfoGroup group, int dungeon_id)
        {
        }

        private IEnumerator ClearEliteDungeon(EliteDungeonInfoGroup group, int dungeon_id)
        {
            // Without a ticket, this first offers to buy one through the same price box used for
            // play. A successful purchase charges the ticket and refreshes the page instead of
            // starting the game, which lets the loop below proceed.
            EliteDungeonInfo info = group.GetEliteDungeonInfoByID(dungeon_id);
            if(info.IsConsumableTicket() == false) {
                CurrencyType price_type = info.eliteDungeonData.GetChargePriceType();
                int          price      = info.eliteDungeonData.GetChargePrice(info.chargeCount);

                MessageBoxUI.instance.okPriceType = price_type.ToPriceType();
                MessageBoxUI.instance.okText      = price.ToString();

                MessageBoxUI.instance.onOKOnce += delegate() {
                    CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                          info.ChargeTicket();
                                                                          page_ui_.Refresh();
                                                                     };

                    CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                         if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                             MoveToShop(currency_type);
                                                                         }
                                                                     };

                    CurrencyConsumeAgent.instance.AddPriceData(price_type, price);
                    CurrencyConsumeAgent.instance.Consume();
                };

                MessageBoxUI.instance.Show(StringTable.Format("KEY_SELECTPLAYOPTION_27", info.name, StringTable.Get("KEY_SELECTPLAYOPTION_29")
                                                                                                                , StringTable.Get("KEY_SELECTPLAYOPTION_29")),  
                                                                                                         MessageBoxType.Ok_Cancel, "default");
            }

            // Polls each frame until a ticket exists; if the player cancels or the purchase fails
            // this never ends until StopAllCoroutines on the next clear request or on leaving the state.
            while(info.IsConsumableTicket() == false) { 
                yield return null; 
            }

            // One more frame passes after the ticket appears before the sweep is paid for.
            yield return null;

            // Having a ticket is not enough on its own, because the sweep itself carries a
            // separate price.
            SweepClearOfEliteDungeon(info);
        }

        private void SweepClearOfEliteDungeon(EliteDungeonInfo info)
        {
            // The sweep costs the elite data's clearPrice in clearPriceType. On success a ticket
            // is consumed and the page refreshed, and any rewards from SweepClear open the elite
            // clear popup. An empty reward list opens no popup.
            CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                info.ConsumeTicket();
                                                                page_ui_.Refresh();

                                                                List<RewardInfo> reward_info_list = info.SweepClear();
                                                                if(0 < reward_info_list.Count) {
                                                                    // The popup receives the dungeon info and the reward
                                                                    // list as named parameters.
                                                                    ParamsData[] prarams =
                                                                    {
                                                                        new ParamsData("info", info),
                                                                        new ParamsData("reward_info_list", reward_info_list)
                                                                    };

                                                                    OutGame.UI.PopupUIManager.Instance.OpenPopupUI(OutGame.UI.PopupUIType.EliteDungeonClear, new Params(prarams));
                                                                }
                                                            };

            CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                   if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                       MoveToShop(currency_type);
                                                                   }
                                                               };

            CurrencyConsumeAgent.instance.AddPriceData(info.eliteDungeonData.clearPriceType, info.eliteDungeonData.clearPrice);
            CurrencyConsumeAgent.instance.Consume();
        }

        private void ClearInfinityDungeon(InfinityDungeonInfoGroup group, int dungeon_id)
        {
            // Infinity sweeps cost no currency and run only when the group allows it. The
            // group-wide SweepClearAll is called, and dungeon_id is only passed on to subscribers.
            if(group.isSweepClearable == false) {
                return;
            }

            // The sweep allowance is consumed and the page refreshed before the rewards are taken.
            group.ConsumeSweepClear();
            page_ui_.Refresh();

            List<RewardInfo> reward_info_list = group.SweepClearAll();
            // With no rewards, subscribers are not notified.
            if(0 >= reward_info_list.Count) {
                return;
            }

            if(on_sweep_clear_ != null) {
                on_sweep_clear_(dungeon_id, reward_info_list);
            }
        }

        private void PlayGame(int dungeon_id)
        {
            // First selects the current mode in the account's dungeon manager, then the dungeon
            // inside that mode's group, then its first stage. The FSM is asked to leave only if
            // both selections succeed; for example, if SelectDungeonByID returns false, the state
            // stays where it is.
            if(AccountInfo<DungeonInfoManager>.instance.SelectDungeonType(dungeon_type_) == false) {
                return;
            }

            DungeonInfoGroup selected_group = AccountInfo<DungeonInfoManager>.instance.GetDungeonInfoGroupBySelectedType();
            if(selected_group.SelectDungeonByID(dungeon_id) == true) {
                selected_group.selectedDungeonInfo.SelectFirstStage();

                // The leave state is given its target scene before the transition is requested.
                State<LeaveState>.Instance.sceneType = SceneType.InGame;
                OutGameFSM.instance.SetNextState(OutGameFSMType.Leave, true);
            }
        }

        private void ShowTopBarUI(DungeonType dungeon_type)
        {
            // Elite, daily and infinity modes spend currency, so they get the currency bar beside
            // the back button; Normal and Unknown get the back button alone.
            switch(dungeon_type) {
                case DungeonType.Elite:     OutGame.UI.TopBarUIManager.instance.ShowTopBarUI(OutGame.UI.TopBarFlags.BackButton_Currency, this);   break;
                case DungeonType.Daily:     OutGame.UI.TopBarUIManager.instance.ShowTopBarUI(OutGame.UI.TopBarFlags.BackButton_Currency, this);   break;
                case DungeonType.Infinity:  OutGame.UI.TopBarUIManager.instance.ShowTopBarUI(OutGame.UI.TopBarFlags.BackButton_Currency, this);   break;
                default:                    OutGame.UI.TopBarUIManager.instance.ShowTopBarUI(OutGame.UI.TopBarFlags.BackButton, this);          break;
            }
        }

        private void MoveToShop(CurrencyType currency_type)
        {
            // The shop state reads these presets when it is entered; the subcategory is the
            // currency enum's name.
            State<ShopState>.Instance.shopCategory = ShopCategory.Box;
            State<ShopState>.Instance.subCategory  = currency_type.ToString();

            OutGameFSM.instance.SetNextState(OutGameFSMType.Shop, true);
        }
    }
}
