/*
 * Runs the shop screen: it shows the shop page at a category and subcategory, handles purchases
 * paid by cash, ads, in-game currency or nothing, and refreshes the page when account events
 * arrive. Other states may preset shopCategory and subCategory before switching here. StateEnter
 * turns an Unknown category into Box, and StateLeave resets both values. Each purchase path, once
 * payment succeeds, ends in GainRewardByShopInfo, which saves user data to the server and shows
 * rewards only on a reply with no error. Account event handlers are added in StateEnter and
 * removed in StateLeave, so they only run while the shop is active.
 */
using UnityEngine;
using System.Collections.Generic;
using Utility;
using OutGame.UI;
using Common.UI;
using Common;
using Net.Packets;

namespace OutGame.FSM
{
    public class ShopState : State<ShopState>, ShopPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
    {
        private ShopPageUI     page_ui_        = null;
        private static IAPAgent.OnFail             on_iap_fail_ = null;

        /// <summary>
        /// Stays Unknown until StateEnter defaults it to Box or another state presets it.
        /// </summary>
        private ShopCategory   shop_categoty_  = ShopCategory.Unknown;
        /// <summary>
        /// Other states put a currency type's name here so the page can open at that subpage.
        /// </summary>
        private string         sub_category_   = string.Empty;

        // property
        public override int  Type             { get { return (int)OutGameFSMType.Shop; } }

        public ShopCategory  shopCategory     { get { return shop_categoty_; } set { shop_categoty_ = value; } }
        public string        subCategory      { get { return sub_category_; } set { sub_category_ = value; } }

        // override method
        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            // call event
            AccountInfo<QuestInfoManager>.instance.onLockQuestGroup    += OnLockQuestGroupReceive;
            // Each subscription is paired with a removal in StateLeave. The handlers use page_ui_,
            // which only exists between enter and leave.
            AccountInfo<QuestInfoManager>.instance.onUnlockQuestGroup  += OnUnlockQuestGroupReceive;
            AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup += OnBuyShopItemInGroupReceive;
            AccountInfo<ShopInfoManager>.instance.onRestorePurchase    += OnRestorePurchaseReceive;
            AccountInfo<ShopInfoManager>.instance.onExpiredWaitBuyTime += OnExpiredWaitBuyTimeReceive;

            TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
            // The default is applied before the page is shown, so the page opens on Box when no
            // category was preset.
            if(shop_categoty_ == ShopCategory.Unknown) shop_categoty_ = ShopCategory.Box;

            page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<ShopPageUI>(PageUIType.Shop, this);
        }

        public override void StateLeave()
        {            
            // release event
            AccountInfo<QuestInfoManager>.instance.onLockQuestGroup    -= OnLockQuestGroupReceive;
            AccountInfo<QuestInfoManager>.instance.onUnlockQuestGroup  -= OnUnlockQuestGroupReceive;
            AccountInfo<ShopInfoManager>.instance.onBuyShopItemInGroup -= OnBuyShopItemInGroupReceive;
            AccountInfo<ShopInfoManager>.instance.onRestorePurchase    -= OnRestorePurchaseReceive;
            AccountInfo<ShopInfoManager>.instance.onExpiredWaitBuyTime -= OnExpiredWaitBuyTimeReceive;

            // With these cleared, a later entry without presets opens on Box with an empty
            // subcategory.
            page_ui_       = null;
            shop_categoty_ = ShopCategory.Unknown;
            sub_category_  = string.Empty;
        }

        public override void StateMoveFrame()
        {
            if(Input.GetKeyDown(KeyCode.Escape) == true) {
                OnBack();
            }
        }

        /// <summary>
        /// The currency top bar button switches the open page to that currency's box tab without
        /// leaving or re-entering the state.
        /// </summary>
        public void OnChargeCurrency(CurrencyType currency_type)
        {
            MoveToShopPage(ShopCategory.Box, currency_type.ToString());
        }

        public void OnBack()
        {
            OutGame.UI.PopupUIManager.Instance.ClosePopupUIAll();
            // Back closes all popups and returns to the lobby as a previous-state move, while
            // OnHome makes a forward move.
            OutGameFSM.instance.SetPrevState(OutGameFSMType.Lobby, true);
        }

        public void OnHome()
        {
            OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
        }

        public void OnChangePageByCategory(ShopCategory category)
        {
            // Reselecting the current category does nothing; picking a different category clears
            // the subcategory.
            if(category == shop_categoty_) return;

            MoveToShopPage(category, string.Empty);
        }

        public void OnChangePageBySubCategory(string sub_category)
        {
            MoveToShopPage(shop_categoty_, sub_category);
        }

        public void OnGainRewardByQuestInfo(QuestInfo info)
        {
            // Missing quests are skipped, and so are quests whose reward was already taken or that
            // are not complete.
            if(info == null || info.isGainedReward == true || info.isComplete == false) return;

            // The reward list is fetched by quest group and quest id. The page is then refreshed,
            // the result popup opened and the account saved locally.
            List<RewardInfo> reward_info_list = AccountInfo<QuestInfoManager>.instance.GetQuestRewardListByQuestID(info.questGroupID, info.questID);

            page_ui_.Refresh();

            OutGame.UI.PopupUIManager.Instance.OpenPopupUI(OutGame.UI.PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));

            AccountInfoManager.instance.SaveToLocal();
        }

        public void OnPurchaseByShopInfo(ShopInfo info)
        {
            // Unknown prices cannot be bought; any price type not named here is treated as an
            // in-game currency.
            switch(info.priceType) {
                case PriceType.Unknown: return;
                case PriceType.Cash:    PurchaseByIAP(info);        break;
                case PriceType.AD:      PurchaseByAD(info);         break;
                case PriceType.Free:    PurchaseByFree(info);       break;
                default:                PurchaseByCurrency(info);   break;
            }
        }

        // private method
        private void PurchaseByIAP(ShopInfo info)
        {
            // A wait overlay stays up until the store reports back, and both once-handlers hide
            // it.
            WaitRequestUI.Instance.Show(true);
            IAPAgent.instance.onSuccessOnce += delegate(IAPReceiptData receipt_data) {
                                                          WaitRequestUI.Instance.Show(false);
                                                          // A null receipt only hides the overlay. With a
                                                          // receipt, the transaction is marked complete before
                                                          // rewards are granted.
                                                          if(receipt_data != null) {
                                                              IAPReceiptDataManagerImpl.instance.CompletePurchase(receipt_data.transactionID);

                                                              GainRewardByShopInfo(info, delegate() {});
                                                          }
                                                      };

            IAPAgent.instance.onFailOnce    += delegate(string description) {
                                                          WaitRequestUI.Instance.Show(false);
                                                      };

            IAPAgent.instance.PurchaseByProductID(info.shopTableData.productID);
        }

        private void PurchaseByAD(ShopInfo info)
        {
            // The ad is shown only after the player confirms. A failed ad hides the overlay and
            // shows a single-button message.
            MessageBoxUI.instance.onOKOnce += delegate() {                                                          
                                                          WaitRequestUI.Instance.Show(true);
                                                          AdvertisementManager.instance.onSuccessOnce += delegate() {
                                                                                                                      WaitRequestUI.Instance.Show(false);
                                                                                                                      GainRewardByShopInfo(info, delegate() {});
                                                                                                                 };

                                                          AdvertisementManager.instance.onFailOnce    += delegate() {
                                                                                                                      WaitRequestUI.Instance.Show(false);
                                                                                                                      MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_9"), MessageBoxType.Ok, "default");
                                                                                                                 };

                                                          AdvertisementManager.instance.Show(ADType.All);
                                              };

            MessageBoxUI.instance.Show(StringTable.Get("KEY_COMMON_8"), MessageBoxType.Ok_Cancel, "default");
        }

        private void PurchaseByFree(ShopInfo info)
        {
            GainRewardByShopInfo(info, delegate() {
                                           // Free items also register a push event, but only after
                                           // the reward step has succeeded.
                                           PushEventAgent.instance.RegistPushEventFromFreeType(info);
                                       });
        }

        private void PurchaseByCurrency(ShopInfo info)
        {
            CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                    GainRewardByShopInfo(info, delegate() {});
                                                                };

            CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                   if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                       MoveToShopPage(ShopCategory.Box, currency_type.ToString());
                                                                   }
                                                               };

            // The price type is mapped to a currency and the price string converted to an int
            // before being queued for the consume agent.
            CurrencyConsumeAgent.instance.AddPriceData(info.priceType.ToCurrencyType(), info.price.ToInt());
            CurrencyConsumeAgent.instance.Consume();
        }

        private void GainRewardByShopInfo(ShopInfo info, System.Action on_result)
        {
            WaitRequestUI.Instance.Show(true);
            // Rewards are read and shown only when the server save returns no error. On an error
            // the overlay is hidden and on_result is not run.
            NetworkAgent.instance.SendSaveUserDataReq(false, delegate(SaveUserDataAck ack) {
                                                                 WaitRequestUI.Instance.Show(false);
                                                                 if (ack.errorType == SaveUserDataAck.ErrorType.None)
                                                                 {
                                                                     List<RewardInfo> reward_info_list = AccountInfo<ShopInfoManager>.instance.GetShopRewardListByShopID(info.shopID);

                                                                     page_ui_.Refresh();

                                                                     // Annuity items refresh the page but open no reward
                                                                     // popup.
                                                                     if (info.category != ShopCategory.Annuity)
                                                                     {
                                                                         OutGame.UI.PopupUIManager.Instance.OpenPopupUI(OutGame.UI.PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));
                                                                     }

                                                                     if (on_result != null)
                                                                         on_result();
                                                                 }
                                                             });
        }

        private void OnLockQuestGroupReceive(QuestInfoGroup group)
        {
        }

        private void OnUnlockQuestGroupReceive(QuestInfoGroup group)
        {
            page_ui_.Refresh();
        }

        private void OnBuyShopItemInGroupReceive(ShopInfoGroup group, ShopInfo info)
        {
        }

        private void OnRestorePurchaseReceive(ShopInfoGroup group, ShopInfo info)
        {
            page_ui_.Refresh();
        }

        private void OnExpiredWaitBuyTimeReceive(ShopInfoGroup group, ShopInfo info)
        {
            page_ui_.Refresh();
        }

        private void MoveToShopPage(ShopCategory category, string sub_category)
        {
            // The page is changed in place: the fields are updated first, and then the page checks
            // which tab to select from them.
            shop_categoty_ = category;
            sub_category_  = sub_category;

            page_ui_.CheckSelectedTab();
        }
    }
}
