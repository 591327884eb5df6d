/*
 * Runs the quest screen. On entry it hides the actor, shows the back-button/currency top bar and
 * the quest page, and listens for quest completion to refresh the page while the state is active.
 * Claiming a reward fetches it from the quest manager, refreshes the page, shows the reward popup
 * and saves locally.
 */
using Common;
using Common.UI;
using OutGame.UI;
using Utility;

namespace OutGame.FSM
{
	public class QuestState : State<QuestState>, QuestPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
	{
		private QuestPageUI page_ui_ = null;

		public override int Type
		{
			get
			{
				return (int)OutGameFSMType.Quest;
			}
		}
		
		public override void StateActive()
		{
		}
		
		public override void StateEnter()
		{
      		ActorObject.instance.Show(false);
      		ActorObject.instance.ClearRoation(); // 회전한 상태에서 시작할 수 없으니..;
			// Removed again in StateLeave before page_ui_ is cleared, since the handler refreshes
			// that page.
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest += OnCompleteQuestReceive;
			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<QuestPageUI>(PageUIType.Quest, this) as QuestPageUI;
		}
		
		public override void StateLeave()
		{
			AccountInfo<QuestInfoManager>.instance.onCompleteQuest -= OnCompleteQuestReceive;
      		this.page_ui_ = null;
		}
		
		public override void StateMoveFrame()
		{
			if (UnityEngine.Input.GetKeyDown(UnityEngine.KeyCode.Escape))
			{
				OnBack();
			}
		}

		public void OnChargeCurrency(CurrencyType type)
		{
			this.MoveToShop(type);
		}
		
		public void OnBack()
		{
			// Closes all popups first, which OnHome does not do.
			PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}

		public void OnHome()
		{
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}
		
		public void OnGainReward(QuestInfo info)
		{
			// A null quest, or one whose reward was already taken, does nothing.
			if (null == info || info.isGainedReward)
			{
				return;
			}
			
			var reward_info_list = AccountInfo<QuestInfoManager>.instance.GetQuestRewardListByQuestID(info.questGroupID, info.questID);
			// A null or empty reward list returns before the page refresh, popup or save.
			if (null == reward_info_list || 0 >= reward_info_list.Count)
			{
				return;
			}

			this.page_ui_.Refresh();
			PopupUIManager<PopupUIType, PopupUI>.Instance.OpenPopupUI(PopupUIType.RewardGainResult, new Params(new ParamsData("reward_info_list", reward_info_list)));
			AccountInfoManager.instance.SaveToLocal();
		}

		private void OnCompleteQuestReceive(QuestInfoGroup group, QuestInfo info)
		{
			this.page_ui_.Refresh();
		}
		
		private void MoveToShop(CurrencyType currency_type)
		{
			State<ShopState>.Instance.shopCategory = ShopCategory.Box;
			State<ShopState>.Instance.subCategory = currency_type.ToString();	
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop);
		}
	}
}
