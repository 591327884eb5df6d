/*
 * Runs the ranking screen, showing its page and top bar on entry. Selecting a ranking tab
 * downloads that ranking list from the server at most once every five minutes per ranking type.
 * The timing is tracked in a list of next-refresh times indexed by the ranking type's integer
 * value, and a successful download refreshes the page.
 */
using Net;
using Net.Packets;
using System;
using System.Collections.Generic;
using Common;
using Common.UI;
using Utility;
using OutGame.UI;

namespace OutGame.FSM
{
	public class RankingState : State<RankingState>, RankingPageEventListener, BackButtonTopbarEvenetListener, CurrencyTopbarEventListener
	{
        private readonly int REFRESH_MINUTE = 5;
		/// <summary>
		/// Grows lazily; an index with no entry, or with a MinValue entry, counts as never
		/// downloaded. It is kept across StateLeave.
		/// </summary>
		private List<DateTime> refresh_time_list_ = new List<DateTime>();
		private RankingPageUI page_ui_ = null;

		public override int Type
		{
			get
			{
				return (int)OutGameFSMType.Ranking;
			}
		}
		
		public override void StateActive()
		{
		}
		
		public override void StateEnter()
		{
      		ActorObject.instance.Show(false);
      		ActorObject.instance.ClearRoation(); // 회전한 상태에서 시작할 수 없으니..;
			TopBarUIManager.instance.ShowTopBarUI(TopBarFlags.BackButton_Currency, this);
			this.page_ui_ = PageUIManager<PageUIType, PageUI>.instance.ShowPage<RankingPageUI>(PageUIType.Ranking, this) as RankingPageUI;
		}
		
		public override void StateLeave()
		{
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
			PopupUIManager<PopupUIType, PopupUI>.Instance.ClosePopupUIAll();
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}

		public void OnHome()
		{
			OutGameFSM.instance.SetNextState(OutGameFSMType.Lobby);
		}

        /// <summary>
		/// 갱신이 필요하면 해당 랭킹 목록을 서버에서 받아온다
        /// </summary>
        /// <param name="ranking_type">Ranking type.</param>
		public void OnSelectRankingPageByRankingType(RankingType ranking_type)
		{
			if (false == IsRefreshable(ranking_type))
			{
				return;
			}

			WaitRequestUI.Instance.Show(true);
			NetworkAgent.instance.SendDownloadRankingListReq(ranking_type, delegate(DownloadRankingListAck ack){
				WaitRequestUI.Instance.Show(false);
				
				if (ack.errorType == Net.ServerErrorType.None)
				{
					// The refresh time advances only on a successful ack, so a failed download can
					// be retried at once.
					RefreshTime(ranking_type);
					this.page_ui_.Refresh();
				}
			});
		}

		private bool IsRefreshable(RankingType ranking_type)
		{
			var ranking_index = (int)ranking_type;
			// A type whose index lies past the end of the list has never been refreshed, so a
			// download is allowed.
			if (ranking_index >= this.refresh_time_list_.Count)
			{
				return true;
			}
			return (DateTime.MinValue == this.refresh_time_list_[ranking_index]) || (ServerDateTime.UtcNow >= this.refresh_time_list_[ranking_index]);
		}

		private void RefreshTime(RankingType ranking_type)
		{
			var ranking_index = (int)ranking_type;
			if (ranking_index >= this.refresh_time_list_.Count)
			{
				// Pads with MinValue up to the index. Example: with an empty list and a type whose
				// value is 2, three entries are added, then index 2 becomes server time plus five
				// minutes while 0 and 1 stay refreshable.
				for (int i = this.refresh_time_list_.Count; i <= ranking_index; ++i)
				{
					this.refresh_time_list_.Add(DateTime.MinValue);
				}
			}
			this.refresh_time_list_[ranking_index] = ServerDateTime.UtcNow.AddMinutes(this.REFRESH_MINUTE);
		}

		private void MoveToShop(CurrencyType currency_type)
		{
			State<ShopState>.Instance.shopCategory = ShopCategory.Box;
			State<ShopState>.Instance.subCategory = currency_type.ToString();	
			OutGameFSM.instance.SetNextState(OutGameFSMType.Shop);
		}
	}
}
