/*
 * Runs the skill screen, where the player levels up skills by spending currencies. OnSkillLevelUp
 * first checks the next level's unlock against the selected avatar's level and checks skill
 * points, then queues every price entry on CurrencyConsumeAgent and consumes them together. Back
 * and home return to the lobby, and a lack of currency sends the player to the shop's box page for
 * that currency.
 */
using UnityEngine;
using Utility;
using OutGame.UI;
using Common.UI;
using Common;

namespace OutGame.FSM
{
    public class SkillState : State<SkillState>, SkillPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
    {
        private SkillPageUI page_ui_ = null;

        // property
        public override int Type { get { return (int)OutGameFSMType.Skill; } }

        // override method
        public override void StateActive()
        {
        }

        public override void StateEnter()
        {
            ActorObject.instance.Show(false);
            ActorObject.instance.ClearRoation();

            OutGame.UI.TopBarUIManager.instance.ShowTopBarUI(OutGame.UI.TopBarFlags.BackButton_Currency, this);

            page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<SkillPageUI>(PageUIType.Skill, this);
        }

        public override void StateLeave()
        {
            page_ui_ = null;
        }

        public override void StateMoveFrame()
        {
            if(Input.GetKeyDown(KeyCode.Escape) == true) {
                OnBack();
            }
        }

        public void OnChargeCurrency(CurrencyType currency_type)
        {
            MoveToShop(currency_type);
        }

        public void OnBack()
        {
            OutGame.UI.PopupUIManager.Instance.ClosePopupUIAll();
            OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
        }

        public void OnHome()
        {
            OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby, true);
        }

        public void OnSkillLevelUp(SkillInfo info)
        {
            SkillLevelTableData skill_level_data = info.GetNextSkillLevelData();
            // The next skill level's unlock condition is tested against the selected avatar's
            // level; failing it shows a toast, and nothing is spent.
            if(skill_level_data.IsUnLock(AccountInfo<AvatarInfoManager>.instance.selectedAvatarInfo.level) == false) {
                ToastPopupUI.instance.Show(StringTable.Get("KEY_SKILL_10"));
                return;
            }

            System.Collections.Generic.List<Tuple<CurrencyType, int>> price_data_list = new System.Collections.Generic.List<Tuple<CurrencyType, int>>();
            for (int i = 0; i < skill_level_data.GetCountOfPriceData(); i++) {
                Tuple<CurrencyType, int> price_data = skill_level_data.GetPriceDataByIndex(i);

                // Only skill-point prices are checked up front, and a shortfall aborts with a
                // toast before any handler is registered. Other currencies are left to the consume
                // agent, whose lack-of-currency failure opens the shop.
                if (price_data.Item1 == CurrencyType.SkillPoint &&
                     AccountInfo<CurrencyInfoManager>.instance.IsConsumable(price_data.Item1, price_data.Item2) == false)
                {
                    ToastPopupUI.instance.Show(StringTable.Get("KEY_SKILL_11"));

                    price_data_list.Clear();
                    return;
                }

                price_data_list.Add(price_data);
            }

            CurrencyConsumeAgent.instance.onSuccess += delegate() {
                                                                // The page refresh and the upgrade notice happen
                                                                // only when the skill manager reports that the
                                                                // level-up succeeded.
                                                                if(AccountInfo<SkillInfoManager>.instance.LevelUpSkillBySkillID(info.skillID) == true) {
                                                                    page_ui_.Refresh();
                                                                    SkillUpgradeNoticeUI.instance.Show(info);
                                                                }
                                                            };

            CurrencyConsumeAgent.instance.onFail    += delegate(CurrencyType currency_type, ConsumeFailType fail_type) {
                                                                   if(fail_type == ConsumeFailType.LackOfCurrency) {
                                                                       MoveToShop(currency_type);
                                                                   }
                                                               };

            // All price entries are queued together, so one Consume call charges them as a single
            // purchase.
            for(int i = 0; i < price_data_list.Count; ++i) {
                CurrencyConsumeAgent.instance.AddPriceData(price_data_list[i]);
            }
                        
            CurrencyConsumeAgent.instance.Consume();

            // The account is saved locally once Consume returns.
            AccountInfoManager.instance.SaveToLocal();
        }

        // private method
        private void MoveToShop(CurrencyType currency_type)
        {
            // Presets the shop to open on Box with the currency's name as the subcategory, before
            // switching states.
            State<ShopState>.Instance.shopCategory = ShopCategory.Box;
            State<ShopState>.Instance.subCategory  = currency_type.ToString();

            OutGameFSM.instance.SetNextState(OutGameFSMType.Shop, true);
        }
    }
}
